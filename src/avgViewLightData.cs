/*
 * Serializable lighting state for one view step, with four lights: direct, point, and a left and
 * right spot pair. Each light's ValueData holds an enable flag, intensity, range, angle, position,
 * rotation and color, plus an optional MoveData with target values and timing. The default
 * constructor builds each light by adjusting a cleared template and passing it through the copy
 * constructor. Copy constructors rebuild every nested object with new, so instances share none of
 * them.
 */
using System;
using UnityEngine;

[Serializable]
public class avgViewLightData
{
    [Serializable]
    public class ValueData
    {
        public bool    enable;
        public float   intensity;
        public float   range;
        public float   angle;
        public Vector3Serializer    position;
        public Vector3Serializer    rotation;
        public ColorSerializer    color;
        public MoveData  move;

        public ValueData()
        {
            this.Clear();
        }

        /// <summary>
        /// Creates a disabled light with the given intensity, range 100, angle 50, a default color
        /// and no MoveData; position and rotation are built from v and r.
        /// </summary>
        public ValueData( float i, Vector3Serializer v,Vector3Serializer r )
        {
            this.enable    = false;
            this.intensity = i;
            this.range     = 100.0f;
            this.angle     = 50.0f;
            this.position  = new Vector3Serializer( v );
            this.rotation  = new Vector3Serializer( r );
            this.color     = new ColorSerializer();
            this.move      = null;
        }

        public ValueData( ValueData d )
        {
            this.enable    = d.enable;
            this.intensity = d.intensity;
            this.range     = d.range;
            this.angle     = d.angle;
            this.position  = new Vector3Serializer( d.position );
            this.rotation  = new Vector3Serializer( d.rotation );
            this.color     = new ColorSerializer( d.color );
            // A null source move becomes a default MoveData, so a copied light always has one even
            // though a cleared light has none.
            this.move      = new MoveData( ( d.move == null )? new MoveData(): d.move );
        }

        public void Clear()
        {
            this.enable    = false;
            // Cleared lights are disabled, with intensity 5, range 100, angle 50 and no MoveData.
            this.intensity = 5.0f;
            this.range     = 100.0f;
            this.angle     = 50.0f;
            this.position  = new Vector3Serializer();
            this.rotation  = new Vector3Serializer();
            this.color     = new ColorSerializer();
            this.move      = null;
        }
    }

    [Serializable]
    public class MoveData
    {
        public Vector3Serializer    position;
        public Vector3Serializer    rotation;
        public ColorSerializer    color;
        public float   intensity;
        public float   range;
        public float   angle;
        public int     moveMode;
        public float   moveTime;
        public float   moveDelay;
        public int     moveLoop;
        public bool    moveNext;

        public MoveData()
        {
            this.Clear();
        }

        public MoveData( MoveData d )
        {
            this.position  = new Vector3Serializer( d.position );
            this.rotation  = new Vector3Serializer( d.rotation );
            this.color     = new ColorSerializer( d.color );
            this.intensity = d.intensity;
            this.range     = d.range;
            this.angle     = d.angle;
            this.moveMode  = d.moveMode;
            this.moveTime  = d.moveTime;
            this.moveDelay = d.moveDelay;
            this.moveLoop  = d.moveLoop;
            this.moveNext  = d.moveNext;
        }

        public void Clear()
        {
            this.position  = new Vector3Serializer();
            this.rotation  = new Vector3Serializer();
            this.color     = new ColorSerializer();
            // A cleared MoveData has zero intensity, time, delay and loop, range 100, angle 50,
            // mode 0 and moveNext false.
            this.intensity = 0.0f;
            this.range     = 100.0f;
            this.angle     = 50.0f;
            this.moveMode  = 0;
            this.moveTime  = 0.0f;
            this.moveDelay = 0.0f;
            this.moveLoop  = 0;
            this.moveNext  = false;
        }
    }

    public ValueData direct;
    public ValueData point;
    public ValueData spotL;
    public ValueData spotR;

    public avgViewLightData()
    {
        ValueData data = null;

        data = new ValueData();
        data.intensity = 0.35f;
        // Going through the copy constructor gives each of the four lights a default MoveData, and
        // all four start disabled.
        this.direct = new ValueData( data );

        data = new ValueData();
        data.intensity = 0.5f;
        data.range     = 50.0f;
        this.point = new ValueData( data );

        data = new ValueData();
        data.intensity = 0.5f;
        data.range     = 100.0f;
        data.angle     = 40.0f;
        // The spots mirror each other across x, with positions (-5, 4, 0) and (5, 4, 0) and
        // rotations (2.3, 2.9, 0) and (2.3, -2.9, 0). Both use intensity 0.5, range 100 and angle
        // 40.
        data.position  = new Vector3Serializer( -5.0f, 4.0f, 0.0f );
        data.rotation  = new Vector3Serializer( 2.3f, 2.9f, 0.0f );
        this.spotL = new ValueData( data );

        data = new ValueData();
        data.intensity = 0.5f;
        data.range     = 100.0f;
        data.angle     = 40.0f;
        data.position  = new Vector3Serializer( 5.0f, 4.0f, 0.0f );
        data.rotation  = new Vector3Serializer( 2.3f, -2.9f, 0.0f );
        this.spotR = new ValueData( data );
    }

    public avgViewLightData( avgViewLightData d )
    {
        // All four source lights must be non-null.
        this.direct = new ValueData( d.direct );
        this.point  = new ValueData( d.point );
        this.spotL  = new ValueData( d.spotL );
        this.spotR  = new ValueData( d.spotR );
    }
}
