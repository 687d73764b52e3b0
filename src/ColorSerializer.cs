/*
 * Holds an RGBA colour as four public floats so Unity's serializer can store it, and toColor turns
 * it back into a UnityEngine.Color.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorSerializer
{
    public float r;
    public float g;
    public float b;
    public float a;

    /// <summary>
    /// Opaque white, the default text and name colour.
    /// </summary>
    public ColorSerializer()
    {
        this.r = 1.0f;
        this.g = 1.0f;
        this.b = 1.0f;
        this.a = 1.0f;
    }

    /// <summary>
    /// Copies the four channels, so the new colour can change without affecting d.
    /// </summary>
    public ColorSerializer( ColorSerializer d )
    {
        this.r = d.r;
        this.g = d.g;
        this.b = d.b;
        this.a = d.a;
    }

    public Color toColor()
    {
        return new Color( r, g, b, a );
    }
}
