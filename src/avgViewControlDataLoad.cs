using System;
using System.Collections.Generic;

/// <summary>
/// A cut while the script is parsed; Optimization gives the avgViewControlData that is stored.
/// </summary>
[Serializable]
public class avgViewControlDataLoad : avgViewControlData
{
    public string cutTag;
    public int    cutLine;

    public avgViewControlDataLoad()
    {
        this.cutTag  = string.Empty;
        this.cutLine = 0;
    }

    /// <summary>
    /// A deep copy (the select entries are shared), so the new cut can change without touching d; a null d gives a fresh cut.
    /// </summary>
    public avgViewControlDataLoad( avgViewControlDataLoad d ) : base( d ?? new avgViewControlDataLoad() )
    {
        this.cutTag  = ( d == null )? string.Empty: d.cutTag;
        this.cutLine = ( d == null )? 0: d.cutLine;

        this.window   = new avgViewTextData( window );
        this.audio    = new avgViewAudioData( audio );
        this.anime    = new avgViewAnimeData( anime );
        this.effect   = new avgViewEffectsData( effect );
        this.lights   = new avgViewLightData( lights );
        this.preEvent = new avgViewCallbackEventData( preEvent );
        this.select   = new List<avgViewSelectData>( select );

        this.bg3dimage = new avgViewImageData( bg3dimage );
        this.bgimage   = bgimage.ConvertAll( a => new avgViewImageData( a ) );
        this.mainimage = mainimage.ConvertAll( a => new avgViewImageData( a ) );
        this.subimage  = subimage.ConvertAll( a => new avgViewImageData( a ) );
        this.camrrapos = new avgViewImageData( camrrapos );
    }

    public void clearJump()
    {
        this.labelname   = string.Empty;
        this.jumplabel   = string.Empty;
        this.jumpfile    = string.Empty;
        this.jumpOtption = string.Empty;
        this.preEvent    = new avgViewCallbackEventData();
    }

    public void clearMove()
    {
        this.bgimage.ForEach( a => a.moveData.Clear() );
        this.mainimage.ForEach( a => a.moveData.Clear() );
        this.subimage.ForEach( a => a.moveData.Clear() );
        this.camrrapos.moveData.Clear();
    }

    /// <summary>
    /// The stored cut: its values are fixed here, its parts stay shared, so an "exp" Cut still
    /// extends the cut already stored.
    /// </summary>
    public avgViewControlData Optimization()
    {
        return new avgViewControlData( this );
    }
}
