using System;

/// <summary>
/// Object path for a field, read by ComponentsBase.AttributeCheckComponents: "this", "./X/Y" (scene-wide)
/// or a child path. CheckComponent fills a null field (any field when called with true); SetComponent overwrites when its path resolves.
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
