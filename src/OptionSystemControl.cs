/*
 * Sub-panel for system options: full screen, quality level and five confirmation-dialog flags held
 * in the DefaultDataSet from gameDatas. Widgets report changes through OnSetParam(name, value),
 * which writes either to Unity's Screen and QualitySettings or to the data set. SetOptionViewValue
 * pushes current values back into the widgets when the panel opens and after a reset.
 * CoreModalControl drives OnOpen and OnClose, and key input is forwarded to the parent
 * OptionControl.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionSystemControl : ControlBase, IOptionHandler {
    [SerializeField] OptionControl m_OptionControl;

	[CheckComponent("Panel")]
	[SerializeField]
	GameObject m_Panel;

	[CheckComponent("Panel/FullScreen")]
	[SerializeField]
	 SideSelector m_FullScreen;

    [CheckComponent("Panel/Confirmation")]
    [SerializeField]
     ToggleSelector m_Toggle;

    [CheckComponent("Panel/Qsetting")]
    [SerializeField]
     SideSelector m_Qsetting;

     DefaultDataSet m_defaultOption;

	/// <summary>
	/// The data set is fetched from gameDatas on the first read and cached. Every later read
	/// returns that same reference.
	/// </summary>
	public DefaultDataSet defaultOption {
	get {
		if(m_defaultOption == null) {
			m_defaultOption = gameDatas.Instance.optoinData.defaultOption;
		}
		return m_defaultOption;
		}
	}
	void Start(){
	 	m_Panel.SetActive(false);
		CoreModalControl.Instance.addModal(this.gameObject);
	}

	void Update(){
	}
	//------------------------
	//デフォルトに戻す
	//------------------------
	public void ResetOptionValue(){
      defaultOption.ResetValue();
      SetOptionViewValue();
	  SetOptionValueSet();
	}
	//------------------------
	//値を見る
	//------------------------
	public void OnSetParam(string s, float value)
	{
		switch(s){
			case "FullScreen":
			    Screen.fullScreen = value > 0 ? true : false;
			    break;
			case "Qsetting":
			    QualitySettings.SetQualityLevel((int)value, true);
			    break;
			case "Confirmation_0":
			    defaultOption.quickLoadDialog = value>0 ? true : false;
			    break;
			case "Confirmation_1":
			    defaultOption.quickSaveDialog = value>0 ? true : false;
			    break;
			case "Confirmation_2":
			    defaultOption.quitDialog = value>0 ? true : false;
			    break;
			case "Confirmation_3":
			    defaultOption.sleepDialog = value>0 ? true : false;
			    break;
			case "Confirmation_4":
			    defaultOption.battleStartDialog = value>0 ? true : false;
			    break;
		}
	}
	//------------------------
	//設定値をもとに表示
	//------------------------
	public void SetOptionViewValue(){
		// These two lines read the live Screen and QualitySettings state rather than saved data.
		m_FullScreen.SetSelect(Screen.fullScreen);
		m_Qsetting.SetSelect(QualitySettings.GetQualityLevel());
		// Toggle index i here matches "Confirmation_i" in OnSetParam.
		m_Toggle.SetSelect(0, defaultOption.quickLoadDialog);
		m_Toggle.SetSelect(1, defaultOption.quickSaveDialog);
		m_Toggle.SetSelect(2, defaultOption.quitDialog);
		m_Toggle.SetSelect(3, defaultOption.sleepDialog);
		m_Toggle.SetSelect(4, defaultOption.battleStartDialog);
	}
	public void SetOptionValueSet(){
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

 	IEnumerator HideMotion()
    {
	 isShow = false;
	m_Panel.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
	m_Panel.GetComponent<RectTransform>().DOAnchorPosX(640, 1).SetEase(Ease.OutCubic);

      yield return new WaitForSeconds(1);
	m_Panel.SetActive(false);
	EndModelEvent();
		yield break;
	}

	/// <summary>
	/// The panel opens without animation: values are refreshed, the panel is shown, and
	/// EndModelEvent is called at once.
	/// </summary>
	public override void OnOpen()
	{
		isShow   = true;
    SetOptionViewValue();
    m_Panel.SetActive(true);
		OnUnlockInputFirst();
	  EndModelEvent();
	}
	public override void OnClose()
	{
		isShow = false;
    m_Panel.SetActive(false);
	EndModelEvent();
	}

    /// <summary>
    /// Forwarding lets the parent screen's shortcuts work while this sub-panel has focus.
    /// </summary>
    public override void OnKeyUpdate() {
	  m_OptionControl.OnKeyUpdate();
	}

  /// <summary>
  /// A right click acts as a click on this panel's return button.
  /// </summary>
  public override void OnRightClick(){
		ExecuteEvents.Execute (
			transform.Find ("Panel/ButtonPanels/ReturnButton").gameObject,
			new PointerEventData (EventSystem.current),
			ExecuteEvents.pointerClickHandler
		);
	}

}
