/*
 * Serializable move step for an image: a transform and colour, moveTime, moveDelay, moveLoop,
 * moveNext and a mode number. avgViewImageData copies its move list one entry at a time through
 * the copy constructor.
 */
using System;

[Serializable]
public class avgViewImageMoveData
{
    public int     moveMode;
    public TransformSerializer transform;
    public ColorSerializer    color;
    public float   moveTime;
    public float   moveDelay;
    public int     moveLoop;
    public bool    moveNext;

    /// <summary>
    /// Defaults: unit-scale transform, opaque white and zero times.
    /// </summary>
    public avgViewImageMoveData()
    {
        this.moveMode  = 0;
        this.transform = new TransformSerializer();
        this.color     = new ColorSerializer();
        this.moveTime  = 0.0f;
        this.moveDelay = 0.0f;
        this.moveLoop  = 0;
        this.moveNext  = false;
    }

    public avgViewImageMoveData( avgViewImageMoveData d )
    {
        this.moveMode  = d.moveMode;
        // New transform and colour objects, so the copy shares nothing with d.
        this.transform = new TransformSerializer( d.transform );
        this.color     = new ColorSerializer( d.color );
        this.moveTime  = d.moveTime;
        this.moveDelay = d.moveDelay;
        this.moveLoop  = d.moveLoop;
        this.moveNext  = d.moveNext;
    }
}
