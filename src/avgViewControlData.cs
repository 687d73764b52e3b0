/*
 * Data for one cut: jump strings, control flags and waits, and its parts (text window, audio,
 * animation, effects, lights, pre event, selections, and the image entries and lists). The default
 * constructor creates every part and list, so none is null. The copy constructor copies the plain
 * values but shares every part with its source. avgViewControlDataLoad deep-copies the parts in
 * its own constructor, and its Optimization calls the copy constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One played cut.
/// </summary>
[Serializable]
public class avgViewControlData
{
    public string   labelname;
    public string   jumplabel;
    public string   jumpfile;
    public string   jumpOtption;
    public string   fileTag;
    public string   subTitle;

    public bool     controlCut;
    public int      controlCall;
    public bool     select_enable;
    public bool     window_enable;
    public bool     followCamera;
    /// <summary>
    /// Both waits start at 0.
    /// </summary>
    public float    preWait;
    public float    postWait;

    public avgViewTextData          window;
    public avgViewAudioData         audio;
    public avgViewAnimeData         anime;
    public avgViewEffectsData       effect;
    public avgViewLightData         lights;
    public avgViewCallbackEventData preEvent;
    public List<avgViewSelectData>  select;

    public avgViewImageData         bg3dimage;
    public List<avgViewImageData>   bgimage;
    public List<avgViewImageData>   mainimage;
    public List<avgViewImageData>   subimage;
    public avgViewImageData         camrrapos;

    /// <summary>
    /// Every part and list is created here, so a new cut can be filled without null checks.
    /// </summary>
    public avgViewControlData()
    {
        this.labelname   = string.Empty;
        this.jumplabel   = string.Empty;
        this.jumpfile    = string.Empty;
        this.jumpOtption = string.Empty;
        this.fileTag     = string.Empty;
        this.subTitle    = string.Empty;

        this.controlCut    = false;
        this.controlCall   = 0;
        this.select_enable = false;
        this.window_enable = false;
        this.followCamera  = false;
        this.preWait       = 0.0f;
        this.postWait      = 0.0f;

        this.window   = new avgViewTextData();
        this.audio    = new avgViewAudioData();
        this.anime    = new avgViewAnimeData();
        this.effect   = new avgViewEffectsData();
        this.lights   = new avgViewLightData();
        this.preEvent = new avgViewCallbackEventData();
        this.select   = new List<avgViewSelectData>();

        // bg3dimage and camrrapos are single image entries; bgimage, mainimage and subimage are
        // lists that start empty.
        this.bg3dimage = new avgViewImageData();
        this.bgimage   = new List<avgViewImageData>();
        this.mainimage = new List<avgViewImageData>();
        this.subimage  = new List<avgViewImageData>();
        this.camrrapos = new avgViewImageData();
    }

    /// <summary>
    /// Copies the values and shares the parts (window, images, events...) with d.
    /// </summary>
    public avgViewControlData( avgViewControlData d )
    {
        // Strings are immutable, so sharing them here works the same as copying them.
        this.labelname   = d.labelname;
        this.jumplabel   = d.jumplabel;
        this.jumpfile    = d.jumpfile;
        this.jumpOtption = d.jumpOtption;
        this.fileTag     = d.fileTag;
        this.subTitle    = d.subTitle;

        this.controlCut    = d.controlCut;
        this.controlCall   = d.controlCall;
        this.select_enable = d.select_enable;
        this.window_enable = d.window_enable;
        this.followCamera  = d.followCamera;
        this.preWait       = d.preWait;
        this.postWait      = d.postWait;

        // Reference assignments: after this, editing d.window or adding to d.mainimage also shows
        // in the new cut, and the reverse.
        this.window   = d.window;
        this.audio    = d.audio;
        this.anime    = d.anime;
        this.effect   = d.effect;
        this.lights   = d.lights;
        this.preEvent = d.preEvent;
        this.select   = d.select;

        this.bg3dimage = d.bg3dimage;
        this.bgimage   = d.bgimage;
        this.mainimage = d.mainimage;
        this.subimage  = d.subimage;
        this.camrrapos = d.camrrapos;
    }
}
