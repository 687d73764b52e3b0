/*
 * Serializable container for one script file's cuts, with a label table that maps a label name to
 * the number given to setLabel.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One compiled script file: its cuts in play order.
/// </summary>
[Serializable]
public class avgViewControlRoot
{
    public List<avgViewControlData> cuts;
    public int      count;
    public string   fileName;
    public string   fileEvent;
    public Dictionary<string, int> labels;

    public avgViewControlRoot()
    {
        this.cuts      = new List<avgViewControlData>();
        this.count     = 0;
        this.fileName  = string.Empty;
        this.fileEvent = string.Empty;
        this.labels    = new Dictionary<string, int>();
    }

    public void setLabel( int n, string l )
    {
        // The indexer overwrites, so a repeated label keeps the last number set instead of
        // throwing as Add would.
        this.labels[l] = n;
    }
}
