using System;

[Serializable]
public class avgViewSelectData
{
    public int    id;
    public bool   enable;
    public string jumplabel;
    public string text;

    public avgViewSelectData()
    {
        this.id        = 0;
        // A choice without an enable attribute is shown.
        this.enable    = true;
        this.jumplabel = string.Empty;
        this.text      = string.Empty;
    }
}
