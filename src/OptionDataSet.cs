/*
 * Serializable option settings in five sections, all created by the OptionDataSet constructor. The
 * four section classes defined here call ResetValue from their constructors, so new instances
 * start at defaults and ResetValue can later restore a single section.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OptionDataSet
{
	public DefaultDataSet	defaultOption;
	public AvgOptionDataSet avgOption;
	public AudioDataSet		audioOption;
	public BattleOptionDataSet battleOption;
	public DungeonOptionDataSet dungeonOption;

    public OptionDataSet()
	{
		defaultOption	= new DefaultDataSet();
		avgOption		= new AvgOptionDataSet();
		audioOption		= new AudioDataSet();
		battleOption	= new BattleOptionDataSet();
		dungeonOption	= new DungeonOptionDataSet();
	}
}

[System.Serializable]
public class DefaultDataSet : IOptionDataSetBase
{
	public bool quitDialog;
	public bool quickSaveDialog;
	public bool quickLoadDialog;
	public bool sleepDialog;
	public bool battleStartDialog;

	public DefaultDataSet()
	{
		ResetValue();
	}

	public void ResetValue()
	{
		// All five confirmation dialogs default to enabled.
		quitDialog			= true;
		quickSaveDialog		= true;
		quickLoadDialog		= true;
		sleepDialog			= true;
		battleStartDialog	= true;
	}
}

[System.Serializable]
public class AudioDataSet : IOptionDataSetBase
{
	public float MasterVolume;
	public float BgmVolume;
	public float SystemVolume;
	public float FxVolume;
	public float VoiceVolume;
    
	public bool MasterVolumeMute;
	public bool BgmVolumeMute;
	public bool SystemVolumeMute;
	public bool FxVolumeMute;
	public bool VoiceVolumeMute;

	/// <summary>
	/// Fixed at 20 entries; ResetValue writes exactly indices 0 to 19, so the loop bound must
	/// change if the array size does.
	/// </summary>
	public float[] subVoiceVolume = new float[20];

    public AudioDataSet()
	{
		ResetValue();
	}

	public void ResetValue()
	{
		// ResetValue sets only the volumes; the mute flags keep whatever values they had, which is
		// false on a new instance.
		MasterVolume		= 0.7f;
		BgmVolume			= 1.0f;
		SystemVolume		= 0.7f;
		FxVolume			= 0.7f;
		VoiceVolume			= 1.0f;

		for(int i = 0; i < 20; i++){
			subVoiceVolume[i] = 1.0f;
		}
	}
}

[System.Serializable]
public class BattleOptionDataSet : IOptionDataSetBase
{

	public bool clickWait;
	public float batttleSpeed;			// 1.5
	public int  cutIn;
	public int effectLevel;				// 0
	public int autoSkill;				// 0
	public bool voice;                  // true/false

    public BattleOptionDataSet()
	{
		ResetValue();

	}

	public void ResetValue()
	{
		clickWait   = false;
		// Defaults match the trailing comments on the fields: speed 1.5, cut-in, effect level and
		// auto skill 0, and voice on.
		batttleSpeed   = 1.5f;
		cutIn           = 0;
		effectLevel     = 0;
		autoSkill       = 0;
		voice		 	= true;
	}
}

[System.Serializable]
public class DungeonOptionDataSet : IOptionDataSetBase
{

	public bool moveSpeed;
	public bool RootSearch;

    public DungeonOptionDataSet()
	{
		ResetValue();
	}

	public void ResetValue()
	{
		// Both dungeon options default to true.
		moveSpeed = true;
		RootSearch = true;
	}
}
