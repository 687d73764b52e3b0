/*
 * Serializable two-float form of a Vector2, built from raw values, another instance or a Vector2,
 * and turned back with toVector2.
 */
using System;
using UnityEngine;

[Serializable]
public class Vector2Serializer
{
    public float x;
    public float y;

    public Vector2Serializer( float x, float y )
    {
        this.x = x;
        this.y = y;
    }

    public Vector2Serializer( Vector2Serializer d )
    {
        this.x = d.x;
        this.y = d.y;
    }

    public Vector2Serializer( Vector2 d )
    {
        this.x = d.x;
        this.y = d.y;
    }

    public Vector2 toVector2()
    {
        return new Vector2( x, y );
    }
}
