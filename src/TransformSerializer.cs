/*
 * Serializable transform snapshot made of three Vector3Serializer values, built empty, as a copy
 * of another snapshot, or from a live Transform. Image and move entries embed it.
 */
using System;
using UnityEngine;

/// <summary>
/// Local position, euler rotation and scale of a transform.
/// </summary>
[Serializable]
public class TransformSerializer
{
    public Vector3Serializer position;
    public Vector3Serializer rotation;
    public Vector3Serializer scale;

    public TransformSerializer()
    {
        this.position = new Vector3Serializer();
        this.rotation = new Vector3Serializer();
        // Scale starts at 1 on each axis so an untouched entry keeps its size; position and
        // rotation start at zero.
        this.scale    = new Vector3Serializer( 1.0f, 1.0f, 1.0f );
    }

    public TransformSerializer( TransformSerializer d )
    {
        // Each vector gets its own copy, so the new snapshot shares nothing with d.
        this.position = new Vector3Serializer( d.position );
        this.rotation = new Vector3Serializer( d.rotation );
        this.scale    = new Vector3Serializer( d.scale );
    }

    public TransformSerializer( Transform d )
    {
        this.position = new Vector3Serializer( d.localPosition );
        // Reads localEulerAngles, which Unity reports in degrees.
        this.rotation = new Vector3Serializer( d.localEulerAngles );
        this.scale    = new Vector3Serializer( d.localScale );
    }
}
