/*
 * Serializable state of one image slot: image name, on/off flag, transform, colour, pivot, extra
 * image names and a list of moves. The copy constructor is deep: it gives new transform, colour,
 * pivot, array and move entries. avgViewControlDataLoad relies on this to copy a cut without
 * touching its source.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class avgViewImageData
{
    public int      id;
    public string   image;
    public bool     enable;
    public TransformSerializer transform;
    public ColorSerializer    color;
    public bool     bill;
    public string[] addimage;
    public bool     abs;
    public Vector2Serializer  pivot;
    public bool     flip;
    public List<avgViewImageMoveData> moveData;

    public avgViewImageData()
    {
        this.id        = 0;
        this.image     = string.Empty;
        this.enable    = false;
        this.transform = new TransformSerializer();
        this.color     = new ColorSerializer();
        this.bill      = false;
        // addimage starts as two empty strings, not as an empty array.
        this.addimage  = new string[] { string.Empty, string.Empty };
        this.abs       = false;
        // Pivot defaults to the centre (0.5, 0.5); the colour defaults to opaque white.
        this.pivot     = new Vector2Serializer( 0.5f, 0.5f );
        this.flip      = false;
        this.moveData  = new List<avgViewImageMoveData>();
    }

    public avgViewImageData( avgViewImageData d )
    {
        this.id        = d.id;
        this.image     = d.image;
        this.enable    = d.enable;
        this.transform = new TransformSerializer( d.transform );
        this.color     = new ColorSerializer( d.color );
        this.bill      = d.bill;
        // Clone makes a new array, and its strings are immutable, so this is a full copy.
        this.addimage  = (string[])d.addimage.Clone();
        this.abs       = d.abs;
        this.pivot     = new Vector2Serializer( d.pivot );
        this.flip      = d.flip;
        this.moveData  = d.moveData.ConvertAll( a => new avgViewImageMoveData( a ) );
    }
}
