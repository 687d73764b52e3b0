using System;

/// <summary>
/// Object path for a field, read by ComponentsBase.AttributeCheckComponents: "this", "./X/Y" (scene-wide)
/// or a child path. CheckComponent fills the field only while it is null; SetComponent always overwrites.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class CheckComponentAttribute : Attribute
{
    public string path;

    public CheckComponentAttribute(string path)
    {
        this.path = path;
    }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class SetComponentAttribute : Attribute
{
    public string path;

    public SetComponentAttribute(string path)
    {
        this.path = path;
    }
}
