/*
 * Serializable description of a callback: a function name with option strings, a returnType flag,
 * label strings, and testMode, which defaults to -1.
 */
using System;
using System.Collections.Generic;
using CoreSystem;

[Serializable]
public class avgViewCallbackEventData
{
    public  string  func;
    public List<string> option;
    public bool     returnType;
    public List<string> label;
    public int testMode;

    public avgViewCallbackEventData()
    {
        this.func      = string.Empty;
        this.option    = new List<string>();
        this.returnType   = false;
        this.label     = new List<string>();
        this.testMode = -1;
    }

    public avgViewCallbackEventData( avgViewCallbackEventData d )
    {
        this.func       = d.func;
        // Lists are copied into new lists, so adding to a copy's option or label leaves the
        // source's lists unchanged.
        this.option     = new List<string>( d.option );
        this.returnType = d.returnType;
        this.label      = new List<string>( d.label );
        this.testMode = d.testMode;
    }
}
