using UnityEngine;

/// <summary>
/// Scenario player options.
/// </summary>
[System.Serializable]
public class AvgOptionDataSet : IOptionDataSetBase
{
	public float autoModeTime;			// seconds an auto page waits
	public float windowAlpha;
	public float textSpeeds;			// 0 shows the text at once
	public bool skipModeColor;
	public bool VoiceCutEnable;
	public bool backVoiceEnable;
	public bool MoveActionEnable;
	public bool skipModeSelect;
	public bool skipModeType;			// true skips unread text too
	public bool skipModeScene;
	public bool skipSwap;
	public int sceneSkipS;				// 0 = off
	public int sceneSkipH;				// 0 = off
	public string savedImageDir;
	public string loadDataDir;

	public AvgOptionDataSet()
	{
		ResetValue();
	}

	public void ResetValue()
	{
		autoModeTime		= 2.0f;
		windowAlpha			= 0.8f;
		textSpeeds			= 5.0f;
		skipModeColor		= true;
		VoiceCutEnable		= true;
		backVoiceEnable		= true;
		MoveActionEnable	= true;
		skipModeSelect		= true;
		skipModeType		= false;
		skipModeScene		= false;
		skipSwap			= false;
		sceneSkipS			= 0;
		sceneSkipH			= 0;
		// Backgrounds from this folder are logged for the CG gallery, which shows "advEvents/"+name.
		savedImageDir		= "advEvents";
		loadDataDir			= "scenario";
	}
}
