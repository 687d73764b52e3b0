/*
 * Audio options sub-panel. Its sliders write linear volumes into the AudioDataSet from gameDatas,
 * and these are pushed to the exposed AudioMixer parameters as decibels through par2db. While the
 * panel is open, inOptionValueSet holds the FX, voice and per-voice parameters at -80, and
 * OptionTestPlay previews each level through its own parameters. OnClose stops the preview and
 * reapplies every saved volume through SetOptionValueSet. Start applies the saved values once at
 * startup.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Audio;
using CoreSystem;

public class OptionVolumeControl : ControlBase, IOptionHandler {
    [SerializeField] OptionControl m_OptionControl;

	[CheckComponent("Panel")]
	[SerializeField]
	GameObject m_Panel;

    [SerializeField] AudioMixer m_AudioMaster;

	/// <summary>
	/// Slider i is looked up as "Panel/Voice01".."Panel/Voice19" and shows subVoiceVolume[i].
	/// </summary>
	[SerializeField] SliderSelector[] m_SubVoiceSlider = new SliderSelector[m_maxSlider];

	const int m_maxSlider = 19;

	[CheckComponent("Panel/MasterVolume")]
	[SerializeField]
	 SliderSelector m_MasterSlider;

	[CheckComponent("Panel/BgmVolume")]
	[SerializeField]
	 SliderSelector m_BgmSlider;

	[CheckComponent("Panel/SystemVolume")]
	[SerializeField]
	 SliderSelector m_SystemSlider;

    [CheckComponent("Panel/VoiceVolume")]
    [SerializeField]
     SliderSelector m_VoiceSlider;

    [CheckComponent("Panel/FxVolume")]
    [SerializeField]
     SliderSelector m_FxSlider;
	AudioDataSet m_audioData;

	public AudioDataSet audioData {
	get {
		if(m_audioData == null) {
			m_audioData = gameDatas.Instance.optoinData.audioOption;
		}
		return m_audioData;
		}
	}
	/// <summary>
	/// The mixer reference is cleared so that the lookup in SetControlComponents starts from null.
	/// </summary>
	public override void ResetControlComponents()
	{
		m_AudioMaster = null;
		SetControlComponents();
	}
	public override void SetControlComponents()
	{
	    m_AudioMaster = CheckAttachAudio(m_AudioMaster,"coreAudioMixer");
		// The loop runs over the serialized array's length, not m_maxSlider.
		for(int i=0;i<m_SubVoiceSlider.Length;i++){
		m_SubVoiceSlider[i] = this.CheckComponents<SliderSelector>(m_SubVoiceSlider[i], "Panel/Voice" + (i+1).ToString("00"));
		}
	}
	void Start(){
	 	m_Panel.SetActive(false);
	  SetOptionValueSet();
		CoreModalControl.Instance.addModal(this.gameObject);
	}

	void Update(){
	}
	//------------------------
	//デフォルトに戻す
	//------------------------
	public void ResetOptionValue(){
      // This does not call SetOptionValueSet. The mixer gets the stored values when OnClose runs.
      audioData.ResetValue();
      SetOptionViewValue();
	}

	//------------------------
	//値を見る
	//------------------------
	public void OnSetParam(string s, float value)
	{
		switch(s){
			case "MasterVolume":
			    audioData.MasterVolume = value;
				m_AudioMaster.SetFloat("MasterVolume", par2db(audioData.MasterVolume));
			    break;
			case "BgmVolume":
			    audioData.BgmVolume = value;
				m_AudioMaster.SetFloat("BgmVolume", par2db(audioData.BgmVolume));
			    break;
			case "SystemVolume":
			    audioData.SystemVolume = value;
				m_AudioMaster.SetFloat("SystemVolume", par2db(audioData.SystemVolume));
			    break;
			case "FxVolume":
			    audioData.FxVolume = value;
			    break;
			case "VoiceVolume":
			    audioData.VoiceVolume = value;
			    break;
			case "Voice01":
				audioData.subVoiceVolume[0] = value;
				break;
			case "Voice02":
				audioData.subVoiceVolume[1] = value;
				break;
			case "Voice03":
				audioData.subVoiceVolume[2] = value;
				break;
			case "Voice04":
				audioData.subVoiceVolume[3] = value;
				break;
			case "Voice05":
				audioData.subVoiceVolume[4] = value;
				break;
			case "Voice06":
				audioData.subVoiceVolume[5] = value;
				break;
			case "Voice07":
				audioData.subVoiceVolume[6] = value;
				break;
			case "Voice08":
				audioData.subVoiceVolume[7] = value;
				break;
			case "Voice09":
			    audioData.subVoiceVolume[8] = value;
				break;
			case "Voice10":
				audioData.subVoiceVolume[9] = value;
				break;
			case "Voice11":
				audioData.subVoiceVolume[10] = value;
				break;
			case "Voice12":
				audioData.subVoiceVolume[11] = value;
				break;
			case "Voice13":
				audioData.subVoiceVolume[12] = value;
				break;
			case "Voice14":
				audioData.subVoiceVolume[13] = value;
				break;
			case "Voice15":
				audioData.subVoiceVolume[14] = value;
				break;
			case "Voice16":
				audioData.subVoiceVolume[15] = value;
				break;
			case "Voice17":
				audioData.subVoiceVolume[16] = value;
				break;
			case "Voice18":
				audioData.subVoiceVolume[17] = value;
				break;
			case "Voice19":
				audioData.subVoiceVolume[18] = value;
				break;
			case "Voice20":
				audioData.subVoiceVolume[19] = value;
				break;
		}
	}

	/// <summary>
	/// Same curve as OptionTestPlay.par2db, so a preview and the level applied at close convert the
	/// same way: 0 gives -80 and 1 gives 0 dB.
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
	//------------------------
	//設定値をもとに表示
	//------------------------
    public void SetOptionViewValue(){
		m_MasterSlider.SetSelect(audioData.MasterVolume);
		m_BgmSlider.SetSelect(audioData.BgmVolume);
		m_SystemSlider.SetSelect(audioData.SystemVolume);
		 m_FxSlider.SetSelect(audioData.FxVolume);
		m_VoiceSlider.SetSelect(audioData.VoiceVolume);
		for(int i=0;i<m_SubVoiceSlider.Length;i++){
		     m_SubVoiceSlider[i].SetSelect(audioData.subVoiceVolume[i]);
		}
	}
	//------------------------
	//最小値に戻す
	//------------------------
	public void inOptionValueSet(){
		m_AudioMaster.SetFloat("FxVolume", -80);
		m_AudioMaster.SetFloat("VoiceVolume", -80);
	  for(int i=0; i<m_maxSlider; i++ )
	  {
	    string flt = string.Format("v{0:00}Volume",(i+1));
		 m_AudioMaster.SetFloat(flt, -80);
	  }
		SetOptionViewValue();
	}

	/// <summary>
	/// Every stored volume is applied. The loop reads subVoiceVolume[0] through [18], so the data
	/// set must hold at least 19 entries.
	/// </summary>
	public void SetOptionValueSet(){
		Debug.Log("SetOptionValueSet=" + soundManager);
		m_AudioMaster.SetFloat("MasterVolume", par2db(audioData.MasterVolume));
		m_AudioMaster.SetFloat("BgmVolume", par2db(audioData.BgmVolume));
		m_AudioMaster.SetFloat("SystemVolume", par2db(audioData.SystemVolume));
		m_AudioMaster.SetFloat("FxVolume", par2db(audioData.FxVolume));
		m_AudioMaster.SetFloat("VoiceVolume", par2db(audioData.VoiceVolume));
	    for(int i=0; i<m_maxSlider; i++ )
	    {
	      string flt = string.Format("v{0:00}Volume",(i+1));
		  m_AudioMaster.SetFloat(flt, par2db(audioData.subVoiceVolume[i]));
	    }
	}
 	IEnumerator ShowMotion()
    {
	  GetComponent<CanvasGroup>().alpha = 0;
	  m_Panel.SetActive(true);
	  GetComponent<CanvasGroup>().DOFade(1, 0.1f).SetEase(Ease.Linear);
      yield return new WaitForSeconds(0.1f);
      OnUnlockInputFirst();
	  EndModelEvent();
		yield break;
	}

	/// <summary>
	/// The mixer is muted before the view refresh, so the sliders show stored values while only
	/// previews are heard.
	/// </summary>
	public override void OnOpen()
	{
		isShow = true;
	  inOptionValueSet();
    SetOptionViewValue();
    m_Panel.SetActive(true);
   	OnUnlockInputFirst();
    EndModelEvent();
	}

  /// <summary>
  /// The preview is stopped first, then the saved levels replace the muted ones before the panel
  /// hides.
  /// </summary>
  public override void OnClose()
    {
      soundManager.StopTest();
	  SetOptionValueSet();
	  m_Panel.SetActive(false);
	  EndModelEvent();
	}

  public override void OnKeyUpdate() {
	  m_OptionControl.OnKeyUpdate();
  }
  public override void OnRightClick(){
		ExecuteEvents.Execute (
			transform.Find ("Panel/ButtonPanels/ReturnButton").gameObject,
			new PointerEventData (EventSystem.current),
			ExecuteEvents.pointerClickHandler
		);
	}
}
