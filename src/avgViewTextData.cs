/*
 * Serializable text-window settings for one view step: message text with a three-entry str array,
 * speaker name, size, speed, colors, and face, fixed and window image names, each paired with an
 * enable flag.
 */
using System;

[Serializable]
public class avgViewTextData
{
    public string text = string.Empty;
	public string   name;
    public string[] str;
    public int      textsize;
    public float    textspeed;

    public ColorSerializer  textcolor;
    public ColorSerializer  namecolor;
    public string   faceimage;
    public string   fiximage;
    public string windowimage;

    public bool faceimage_enable;
    public bool fiximage_enable;
    public bool windowimage_enable;
    
    public avgViewTextData()
    {
        this.name = string.Empty;
        this.namecolor = new ColorSerializer();

        this.text = string.Empty;
        this.str  = new string[3];
        this.str[0] = string.Empty;
        this.str[1] = string.Empty;
        this.str[2] = string.Empty;
        // Defaults are size 24, speed 1.03, empty strings and all images off.
        this.textsize    = 24;
        this.textspeed   = 1.03f;
        this.textcolor   = new ColorSerializer();

        this.faceimage        = string.Empty;
        this.faceimage_enable = false;
        this.fiximage         = string.Empty;
        this.fiximage_enable  = false;
        this.windowimage         = string.Empty;
        this.windowimage_enable  = false;
    }

    public avgViewTextData( avgViewTextData d )
    {
        // A null source yields a copy of the defaults instead of throwing.
        if ( d == null ) d = new avgViewTextData();

        this.name       = d.name;
        // Colors are rebuilt as new ColorSerializer objects, so the copy does not share them with
        // d.
        this.namecolor  = new ColorSerializer( d.namecolor );

        this.text   = d.text;
        // Always three entries: the source str needs at least three, and any beyond the third are
        // dropped.
        this.str    = new string[3];
        this.str[0] = d.str[0];
        this.str[1] = d.str[1];
        this.str[2] = d.str[2];

        this.textsize  = d.textsize;
        this.textspeed = d.textspeed;
        this.textcolor = new ColorSerializer( d.textcolor );

        this.faceimage         = d.faceimage;
        this.faceimage_enable = d.faceimage_enable;
        this.fiximage = d.fiximage;
        this.fiximage_enable = d.fiximage_enable;
        this.windowimage = d.windowimage;
        this.windowimage_enable = d.windowimage_enable;
    }
}
