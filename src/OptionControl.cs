/*
 * Runs the option screen's outer frame and the shared key handling for its four sub-panels. It
 * registers with CoreModalControl at Start. Opening it slides and fades in the back panel and
 * activates the sub-panel chosen by the static IsMode. ShowMode2 changes that choice, so a
 * reopened screen returns to the last page. Closing it saves system data and slides the panel out.
 * The reset button asks a yes/no question and then calls ResetOptionValue on each sub-panel found
 * by name. Sub-panels forward their key input to OnKeyUpdate, which turns buttons and keys into
 * clicks on this screen's buttons.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionControl : ControlBase {
	/// <summary>
	/// This is static, so the last chosen page outlives the instance. ShowMode2 maps 0 to system, 1
	/// to adv, 2 to battle and 3 to audio, and OnOpen reads the value back to pick the sub-panel.
	/// </summary>
	public static int IsMode = 0;						 //現在のOPTION画面の位置モード

	[CheckComponent("BackPanel")]
	[SerializeField]
	RectTransform m_BackPanel;
	[CheckComponent("BackPanel/Help/HelpText")]
	[SerializeField]
	UnityEngine.UI.Text m_HelpText;
	[SerializeField] Button m_HomeButtom0;
	[SerializeField] Button m_HomeButtom1;
	[SerializeField] Button m_HomeButtom2;
	[SerializeField] Button m_HomeButtom3;
	[SerializeField] Button m_HomeButtom4;
	//================================================
	//メソッド登録
	//================================================
	public override void ResetControlComponents()
	{
		SetControlComponents();
	}
	public override void SetControlComponents()
	{
	}
	/// <summary>
	/// The panel starts hidden and isShow starts false, so the first OnOpen runs ShowMotion instead
	/// of taking the early return.
	/// </summary>
	void Awake (){
		isShow = false;
		m_BackPanel.gameObject.SetActive(false);
	}
	public override void OnAddModal()
	{    }
    /// <summary>
    /// OnTitleGobback checks only m_HomeButtom0, so passing false here also blocks the
    /// return-to-title dialog.
    /// </summary>
    public void SetHomeButton(bool b)
    {
        m_HomeButtom0.interactable = b;
        m_HomeButtom1.interactable = b;
        m_HomeButtom2.interactable = b;
        m_HomeButtom3.interactable = b;
        m_HomeButtom4.interactable = b;
    }
	void Start(){
		CoreModalControl.Instance.addModal(this.gameObject);
	}

	void Update(){
	}


	//------------------------
	//全消去ボタン
	//------------------------
	public void OnResetSetting(){
	  dialogcontrol.QueueDialog("設定を初期状態に戻しますか?",OnResetSettingCallback,DialogControl.Mode.YesNo);
	}
	/// <summary>
	/// b is true when the user answers yes. GameObject.Find returns only active objects, so a
	/// sub-panel that is absent or inactive fails the null check and is skipped.
	/// </summary>
	public void OnResetSettingCallback(bool b){
		if(b){
			GameObject obj = GameObject.Find("OptionSystem");
			 if(obj){
				 obj.GetComponent<IOptionHandler>().ResetOptionValue();
			 }
			 obj = GameObject.Find("OptionAdv");
			 if(obj){
				 obj.GetComponent<IOptionHandler>().ResetOptionValue();
			 }
			 obj = GameObject.Find("OptionBattle");
			 if(obj){
				 obj.GetComponent<IOptionHandler>().ResetOptionValue();
			 }
			 obj = GameObject.Find("OptionAudio");
			 if(obj){
				 obj.GetComponent<IOptionHandler>().ResetOptionValue();
			 }
		}
	}

	//------------------------
	//TITLEに戻る
	//------------------------
	public void OnTitleGobback() {
		if (m_HomeButtom0.interactable) {
			// The title return runs only when the user answers yes. Answering no does nothing.
			dialogcontrol.QueueDialog("タイトルに戻りますか?;保存されてないデータは破棄されます", (b) => { if (b) RootManagers.RootManager.OnReturnTitle(); }, DialogControl.Mode.YesNo);
		}
	}
	public void onQuit() {
		Application.Quit();
	}
	public void ShowMode(int md)
	{
	}
    /// <summary>
    /// Any md is stored in IsMode, but only 0 to 3 switch a panel. A value such as 5 switches
    /// nothing here, and OnOpen later activates no sub-panel either.
    /// </summary>
    public void ShowMode2(int md)
	{
		IsMode = md;
		switch(IsMode){
		case 0:
		    CoreModalControl.Instance.switchModal("OptionSystem");
			break;
		case 1:
		    CoreModalControl.Instance.switchModal("OptionAdv");
			break;
		case 2:
		    CoreModalControl.Instance.switchModal("OptionBattle");
			break;
		case 3:
		    CoreModalControl.Instance.switchModal("OptionAudio");
			break;
		}
	}
	public void Show(){
		CoreModalControl.Instance.activeModal(this.gameObject);
	}
    /// <summary>
    /// The panel starts 100 units to the left at alpha 0. It then slides in over 0.4 s and fades in
    /// over 0.2 s. pixelPerfect stays off during the tween and is turned back on after the 0.4 s
    /// wait, which matches the slide. EndModelEvent then reports to the modal controller that the
    /// transition is done.
    /// </summary>
    IEnumerator ShowMotion()
    {
      isShow = true;
		m_BackPanel.gameObject.SetActive(true);
		GetComponent<Canvas>().pixelPerfect = false;
		var rectTransform = m_BackPanel.GetComponent<RectTransform>();
	 	rectTransform.anchoredPosition = new Vector2(-100,0);
        rectTransform.localScale = Vector3.one;
        canvasGroup.alpha = 0;
		rectTransform.DOAnchorPosX(0, 0.4f).SetEase(Ease.OutCubic);
		canvasGroup.DOFade(1, 0.2f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.4f);
		GetComponent<Canvas>().pixelPerfect = true;
	  	EndModelEvent();
		yield break;
	}
	public void Hide(){
		CoreModalControl.Instance.restorModal(this.gameObject);
	}
    /// <summary>
    /// System data is saved before any animation. The panel slides 100 units right over 0.2 s, and
    /// the 0.3 s wait lets the tween finish. The panel is then parked at x 1280 and deactivated.
    /// </summary>
    IEnumerator HideMotion()
    {
        gameDatas.Instance.saveSystemDatas();
        var rectTransform = m_BackPanel.GetComponent<RectTransform>();
		rectTransform.anchoredPosition = new Vector2(0,0);
     rectTransform.localScale = Vector3.one;
	rectTransform.DOAnchorPosX(100, 0.2f).SetEase(Ease.InCubic);
	canvasGroup.DOFade(0, 0.2f).SetEase(Ease.Linear);
    yield return new WaitForSeconds(0.3f);
    m_BackPanel.anchoredPosition = new Vector2(1280, 0);
	m_BackPanel.gameObject.SetActive(false);
		 isShow = false;
		EndModelEvent();
		yield break;
	}
    /// <summary>
    /// If the screen is already shown, only EndModelEvent is called, so the modal controller is not
    /// left waiting for a transition.
    /// </summary>
    public override void OnOpen()
    {
        if(isShow){
            EndModelEvent();
            return;
        }
        m_HelpText.text =  string.Empty;
        // The coroutine runs alongside the switch below. The sub-panel is activated at once, while
        // this screen's own EndModelEvent comes 0.4 s later.
        base.StartCoroutine(ShowMotion());

		switch(IsMode){
		case 0:
		    CoreModalControl.Instance.activeModal("OptionSystem");
			break;
		case 1:
		    CoreModalControl.Instance.activeModal("OptionAdv");
			break;
		case 2:
		    CoreModalControl.Instance.activeModal("OptionBattle");
			break;
		case 3:
		    CoreModalControl.Instance.activeModal("OptionAudio");
			break;
		}
	}
  public override void OnClose()
    {
        base.StartCoroutine(HideMotion());
    }

    /// <summary>
    /// The else-if chain acts on at most one input per frame, and earlier checks take priority; for
    /// example ConfigMode wins over Cancel. ExecuteEventClick runs the same handlers a mouse click
    /// would. F5 to F8 open the four pages.
    /// </summary>
    public override void OnKeyUpdate() {
	if(Input.GetButtonDown("ConfigMode")){
		OnRightClick();
	}
  else if (Input.GetButtonDown("ResetMode")) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/ResetButton");
	} else  if (Input.GetButtonDown("HomeMode")) {
		  CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/TitleButton");
	} else  if(Input.GetKeyDown(KeyCode.F5)){
			 CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/MainButton");
	}else  if(Input.GetKeyDown(KeyCode.F6)){
			 CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/AvgButton");
	}else  if(Input.GetKeyDown(KeyCode.F7)){
			 CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/BattleButton");
	}else  if(Input.GetKeyDown(KeyCode.F8)){
			 CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/AudioButton");
	}  else if(Input.GetButtonDown("Cancel")){
			 CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/ReturnButton");
	} else if(Input.GetButtonDown("RightButton")){
			 // These clicks go to Panel children whose names are arrows rather than to the
			 // ButtonPanels group.
			 CoreModalControl.ExecuteEventClick("Panel/->>");
	} else if(Input.GetButtonDown("LeftButton")){
			 CoreModalControl.ExecuteEventClick("Panel/<<-");
	}
	}
}
