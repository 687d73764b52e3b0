/*
 * Summary stored with a save: a name, a formatted save time, total play time and six member slots
 * that start at -1 or empty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class userSavedataAttach
{
	public string name = "title";
	public string saveTime = "2015/01/01 01:01:01";
    public long playTime = 0;
	public int[] memberIds = { -1, -1, -1, -1, -1, -1 };
	public int[] memberLevel = { -1, -1, -1, -1, -1, -1 };
	public string[] memberImage = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	public string[] valueText = new string[10];

    public userSavedataAttach()
    {
	}

    public void setData( gameDatas gd, bool pt )
    {
        var t = DateTime.Now;
        saveTime = t.ToString("yyyy/MM/dd HH:mm:ss");
        if( pt ){
            playTime = 0;
        }else{
            // Play time in ticks, taken as time since the session start plus the stored
            // gamePlayTimes; when pt is true, 0 is recorded instead.
            playTime = t.Ticks - gd.startPlayTimes.Ticks + gd.gamePlayTimes;
        }
        name     = gd.rootManagerSave.SaveName+" "+gd.rootManagerSave.SaveSubName;
    }

}
