/*
 * Serializable three-float form of a Vector3, built as zero, from raw values, as a copy or from a
 * Vector3. Unlike Vector2Serializer it has no method that returns a Vector3.
 */
using System;
using UnityEngine;

[Serializable]
public class Vector3Serializer
{
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// All zero, the default for position and rotation in TransformSerializer.
    /// </summary>
    public Vector3Serializer()
    {
        this.x = 0.0f;
        this.y = 0.0f;
        this.z = 0.0f;
    }

    public Vector3Serializer( float x, float y, float z )
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Vector3Serializer( Vector3Serializer d )
    {
        this.x = d.x;
        this.y = d.y;
        this.z = d.z;
    }

    public Vector3Serializer( Vector3 d )
    {
        this.x = d.x;
        this.y = d.y;
        this.z = d.z;
    }
}
