/*
 * Plays a preview sound at the volume of the audio setting that its GameObject's name stands for.
 * The name picks which saved volumes go into the mixer's "Test" and "TestChild" parameters, and
 * then SoundManager5 plays the clip. Names that contain "Volume" are used as they are; any other
 * name is treated as "VoiceNN" and mapped to a subVoiceVolume index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using CoreSystem;
using DG.Tweening;

public class OptionTestPlay : ComponentsBase {
    [SerializeField] AudioMixer m_AudioMaster;
    [SerializeField] AudioClip m_AudioClip;

	AudioDataSet m_audioData;

	public AudioDataSet audioData {
	get {
		if(m_audioData == null) {
			m_audioData = gameDatas.Instance.optoinData.audioOption;
		}
		return m_audioData;
		}
	}

	void Start () {
	}
	void Update () {
	}

	/// <summary>
	/// Any earlier preview is stopped first. For "Voice03", "03" parses to 3, which gives index 2.
	/// int.Parse throws if the part left after removing "Voice" is not a number. A "Volume" name
	/// outside the three cases sets no mixer value but still plays the clip.
	/// </summary>
	public void testSoundPlay(){
		SoundManager5.Instance.StopTest();
		string sName = string.Empty;
		int voiceIndex = -1;
		string gName = gameObject.name;
		if(gName.IndexOf("Volume") != -1){
			sName = gName;
		}else {
			sName = "Voices";
			voiceIndex = int.Parse(gName.Replace("Voice","")) - 1;
		}
	    switch(sName){
		case "SystemVolume":
			m_AudioMaster.SetFloat("Test", par2db(audioData.SystemVolume));
			m_AudioMaster.SetFloat("TestChild", 0);
			break;
		case "FxVolume":
		    m_AudioMaster.SetFloat("Test", par2db(audioData.FxVolume));
			m_AudioMaster.SetFloat("TestChild", 0);
			break;
		case "VoiceVolume":
		    m_AudioMaster.SetFloat("Test", par2db(audioData.VoiceVolume));
			m_AudioMaster.SetFloat("TestChild", 0);
			break;
		case "Voices":
		    m_AudioMaster.SetFloat("Test", par2db(audioData.VoiceVolume));
			m_AudioMaster.SetFloat("TestChild", par2db(audioData.subVoiceVolume[voiceIndex]));
			Debug.Log( sName + "/" + voiceIndex + "/" + audioData.subVoiceVolume[voiceIndex]);
			break;
		}
		if(m_AudioClip != null){
			SoundManager5.Instance.PlayTest( m_AudioClip);
		}
	}

	/// <summary>
	/// Zero maps to -80, because Log10(0) would be negative infinity. Otherwise 1 gives 0 dB and
	/// 0.5 gives about -12.04 dB.
	/// </summary>
	public float par2db(float a){
		if (a == 0)
		{
			return -80f;
		}
		return 40 * Mathf.Log10(a);
	}
	public float db2par(float y){
		return Mathf.Pow(10, y/10.0f);
	}
}
