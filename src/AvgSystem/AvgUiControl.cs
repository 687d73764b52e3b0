/*
 * Drives the on-screen side of the adventure playback: it shows and hides the message window and
 * UI, switches the UI wait mode and the continue mark, and turns clicks, keys and the mouse wheel
 * into calls on avgDataModel. Skip and auto are requested by setting the static flags
 * AvgDataControl.skipModeControls or autoModeControls, which Update polls every frame before
 * handing them to avgDataModel. Input is gated on AvgDataControl.stageStatus: shortcuts act only
 * in clickWaits with no skip or auto running, while other input reaches onExecClick. onExecClick
 * advances, calls onSkipText, or stops the running mode. Save, load and options open as modals
 * through CoreModalControl, with m_PageButton passed along.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using LitJson;
using DG.Tweening;
using CoreSystem;
namespace AvgSystem{
	//表示等を担う
	public class AvgUiControl  : ControlBase {
		[SetComponent("WindowHandler")][SerializeField]private AvgWindowHandler m_CanvasWindow;//tex表示窓
		[SetComponent("FixImage")][SerializeField]private Image m_CanvasFixImage;//効果画像
		[SetComponent("FixEffect")][SerializeField]private RawImage m_CanvasFixEffect;//エフェクト
		[SetComponent("CanvasUIHandler")][SerializeField]private AvgCanvasUIHandler m_CanvasUi;//ui全体要素
		[SetComponent("./avgPrefab/CanvasLogControl")][SerializeField]private AvgCanvasLogControl m_AvgCanvasLogHandler;//ログ全体要素
		[SetComponent("AutoBar")][SerializeField]private Image m_autoBar;//オート時の進行ゲージ画像
		[SetComponent("./avgPrefab/SelectHandler")][SerializeField]private AvgCanvasSelectHandler m_CanvasSelect;//選択窓
		[SetComponent("./avgPrefab/avgPlayer")] public AvgDataModel avgDataModel; 
		[SetComponent("./avgPrefab")] public AvgDataControl avgDataControl; 
		[SerializeField][SetComponent("CanvasUIHandler/SystemButton/PageButton")]private GameObject m_PageButton;//メインメニュー(移設)
		[SerializeField][SetComponent("WindowOnButton")]private GameObject m_WindowOnButton;//メインメニュー(移設)
		[SetComponent("SkipImage")]public GameObject sceneSkipPanel;
		[SetComponent("SkipImage/TextInfo")]public Text sceneSkipInfo;
		private bool openSystem;
		//全体設定
		public AvgWindowHandler CanvasWindow{
			get{
				return m_CanvasWindow;
			}
		}
		public Image CanvasFixImage{
			get{
				return m_CanvasFixImage;
			}
		}
		public RawImage CanvasFixEffect{
			get{
				return m_CanvasFixEffect;
			}
		}
		public AvgCanvasUIHandler CanvasUi{
			get{
				return m_CanvasUi;
			}
		}
		public AvgCanvasLogControl AvgCanvasLogHandler{
			get{
				return m_AvgCanvasLogHandler;
			}
		}
		/// <summary>
		/// Reads 0 while the bar image is disabled, and a write while it is disabled keeps the old
		/// fill, so the gauge only moves while it is shown.
		/// </summary>
		public float autoBarFillAmount{
			get{
				return m_autoBar.enabled? m_autoBar.fillAmount : 0.0f; 
			}
			set{
				m_autoBar.fillAmount = m_autoBar.enabled? value : m_autoBar.fillAmount; 
			}
		}
		public AvgCanvasSelectHandler CanvasSelect{
			get{
				return m_CanvasSelect;
			}
		}
		public AvgOptionDataSet options{
			get{
				return gameDatas.Instance.optoinData.avgOption;
			}
		}
		void Start () {
		}
		/// <summary>
		/// Auto takes priority over skip: with autoModeControls set and the skip state in standby,
		/// onAutoMode runs and the skip branch is not checked that frame. The flags are not cleared
		/// here; resetAutoSkip clears them.
		/// </summary>
		void Update () {
			//skipMode関連
			m_CanvasUi.SkipImage.SetActive(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.skiping));
			m_CanvasUi.AutoImage.SetActive(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.auting));
			if( AvgDataControl.autoModeControls && AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby)){
				Debug.Log("AvgDataControl.skipModeControlStatus.onAutoMode");
				avgDataModel.onAutoMode();
			}else if(AvgDataControl.skipModeControls || OnSkipModeKey() ){
				Debug.Log("AvgDataControl.skipModeControlStatus.onSkipMode");
				avgDataModel.onSkipMode();
			}
		}
		//全体リセット
		public override void ResetControlComponents(){
			m_CanvasFixImage = null;
			m_CanvasWindow = null;
			SetControlComponents();
		}
		public override void SetControlComponents(){//初期化処理
			//表示窓
			m_CanvasFixImage = this.CheckComponents<Image>(m_CanvasFixImage,"FixImage");
			m_CanvasWindow = this.CheckComponents<AvgWindowHandler>(m_CanvasWindow,"WindowHandler");

		}
		/// <summary>
		/// The window and the UI are shown together, and WindowOnButton always takes the opposite
		/// state, so the button for bringing the window back is visible only while it is hidden.
		/// </summary>
		public void windowShow(){
			m_CanvasWindow.gameObject.SetActive(true);
			m_CanvasUi.gameObject.SetActive(true);
			m_WindowOnButton.SetActive(false);
		}
		public void windowHide(){
			m_CanvasWindow.gameObject.SetActive(false);
			m_CanvasUi.gameObject.SetActive(false);
			m_WindowOnButton.SetActive(true);
		}
		/// <summary>
		/// Showing or hiding is allowed only in clickWaits, so the window cannot be toggled while
		/// text is being shown or a selection is open.
		/// </summary>
		public void OnWindowShow(){
			if(AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits){return;}
			windowShow();
		}
		public void OnWindowHide(){
			if(AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits){return;}
			windowHide();
		}
		/// <summary>
		/// Guarded by isShow so an already open log is not activated again; OnLogShowSelect uses
		/// the same logic for another button.
		/// </summary>
		public void OnLogShow(coreButtonEventData ev){
			if(AvgCanvasLogHandler.isShow){return;}
			CoreModalControl.Instance.activeModal(AvgCanvasLogHandler.gameObject);
		}
		public void OnLogShowSelect(coreButtonEventData ev){
			if(AvgCanvasLogHandler.isShow){return;}
			CoreModalControl.Instance.activeModal(AvgCanvasLogHandler.gameObject);
		}
		/// <summary>
		/// Toggles by sending a click to the matching button through CoreModalControl instead of
		/// calling windowShow or windowHide directly.
		/// </summary>
		public void windowShowHide(){
			if(AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits){return;}
			if(!m_CanvasWindow.isActiveAndEnabled){
				CoreModalControl.ExecuteEventClick("WindowOnButton");
			}else{
				CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/WindowOffButton");
			}
		}
		public void SetWindowAlpha(float al){
			m_CanvasWindow.SetWindowAlpha(al);
		}
		/// <summary>
		/// Wait and Select show the continue mark; Skip, Auto, None and Text hide it.
		/// </summary>
		public void onClickWait(){
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Wait);
			m_CanvasWindow.SetMark(true);
		}
		public void onClickSelectWait(){
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Select);
			m_CanvasWindow.SetMark(true);
		}
		public void onClickSkipWait(){
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Skip);
			m_CanvasWindow.SetMark(false);
		}
		public void onClickAutoWait(){
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Auto);
			m_CanvasWindow.SetMark(false);
		}
		public void NoneWaits(){
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.None);
			m_CanvasWindow.SetMark(false);
		}
		public void onClickTextWait(){//文章待ち
			m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Text);
			m_CanvasWindow.SetMark(false);
		}
		/// <summary>
		/// These three entry points share one rule: in ModeType.None a click is ignored, otherwise
		/// it goes to onExecClick.
		/// </summary>
		public void OnClickButton(){
			Debug.Log("onClick");
			if((m_CanvasUi.mode) != AvgCanvasUIHandler.ModeType.None){
				onExecClick();
			}
		}
		public void onClick(coreButtonEventData ev){
			Debug.Log("onClick");
			if((m_CanvasUi.mode) != AvgCanvasUIHandler.ModeType.None){
				onExecClick();
			}
		}
		public void onClickInput(){
			Debug.Log("onClick");
			if((m_CanvasUi.mode) != AvgCanvasUIHandler.ModeType.None){
				onExecClick();
			}
		}
		/// <summary>
		/// Only sets the request flag; Update passes it to avgDataModel on a later frame. Nothing
		/// happens during a selector or when the model already reports skip.
		/// </summary>
		public void OnSkipMode(){
			if(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby)
			 && AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector
			 && !avgDataModel.TestSkipMode()
			){
				AvgDataControl.skipModeControls = true;
			}
		}
		public bool OnSkipModeKey(){
			return AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby)
			 && AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector
			 && !avgDataModel.TestSkipMode()
			 && Input.GetButton("AvgSkip");
		}
		/// <summary>
		/// Unlike skip, there is no check on the model's state here.
		/// </summary>
		public void OnAutoMode(){
			if(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby)
			 && AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector
			){
				AvgDataControl.autoModeControls = true;
			}
		}
		/// <summary>
		/// Clears both requests and hides both indicators; Update sets the indicators again from
		/// TestSkipModes on the next frame.
		/// </summary>
		public void resetAutoSkip(){
			m_CanvasUi.SkipImage.SetActive(false);
			m_CanvasUi.AutoImage.SetActive(false);
			AvgDataControl.autoModeControls = false;
			AvgDataControl.skipModeControls = false;	
		}
		/// <summary>
		/// Zeroes both scene skip option values before hiding the panel.
		/// </summary>
		public void OnSceneJumpStop(){
			options.sceneSkipS = 0;
			options.sceneSkipH = 0;
			sceneSkipPanel.SetActive(false);
		}		
		public void ShowSceneJump(bool b,string s){
			sceneSkipInfo.text = s;
			sceneSkipPanel.SetActive(b);
		}		
		/// <summary>
		/// Returns the fix image and the effect to disabled, with no sprite or texture and an
		/// identity transform, then clears the window text and the selection.
		/// </summary>
		public void SetClear(){
			m_CanvasFixImage.enabled = false;
			m_CanvasFixImage.sprite = null;
			m_CanvasFixImage.transform.localPosition = Vector3.zero;
			m_CanvasFixImage.transform.localScale = Vector3.one;
			m_CanvasFixImage.transform.localEulerAngles = Vector3.zero;
			m_CanvasFixEffect.enabled = false;
			m_CanvasFixEffect.texture = null;
			m_CanvasFixEffect.transform.localPosition = Vector3.zero;
			m_CanvasFixEffect.transform.localScale = Vector3.one;
			m_CanvasFixEffect.transform.localEulerAngles = Vector3.zero;
			m_CanvasWindow.SetClear();
			m_CanvasSelect.selectReset();
		}
		/// <summary>
		/// The first open starts playback through StartAvg and OnUnlockInputFirst; later opens only
		/// unlock input. OnClose resets isShow, so the next open starts playback again.
		/// </summary>
		public override void OnOpen(){
			if(!isShow){
				isShow = true;
				avgDataControl.StartAvg();
				OnUnlockInputFirst();
			}else{
				OnUnlockInput();
			}
			EndModelEvent();
		}
		public override void OnClose(){
			isShow = false;
			EndModelEvent();
		}

		/// <summary>
		/// skipSwap is set on every call. In the idle branch the else-if chain lets one shortcut
		/// fire per call, while the wheel is tested separately and can fire in the same call.
		/// </summary>
		public override void OnKeyUpdate(){
			avgDataModel.options.skipSwap = true;
			if(!AvgDataControl.isSkipModes && !AvgDataControl.isAutoModes && AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits){
				if( Input.GetButtonDown("AvgAuto") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/ControlButton/AutoToggle");
				}else if( Input.GetButtonDown("AvgLog") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/LogButton");
				}else if( Input.GetButtonDown("SaveMode") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/SaveButton");
				}else if( Input.GetButtonDown("LoadMode") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/LoadButton");
				}else if( Input.GetButtonDown("QuickSaveMode") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/QSaveButton");
				}else if( Input.GetButtonDown("QuickLoadMode") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/QLoadButton");
				}else if( Input.GetButtonDown("ConfigMode") ){
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/OptionButton");
				}else if( Input.GetKeyDown(KeyCode.Space) ){
					windowShowHide();
				}
				// Wheel back sends a click to PageButton and wheel forward opens the log.
				if (Input.GetAxisRaw("Mouse ScrollWheel") < 0) { // back
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/PageButton");
				}else if (Input.GetAxisRaw("Mouse ScrollWheel") > 0) { // forward
					CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/LogButton");
				}
			}else{
				// The else branch covers both a running skip or auto and every stage other than
				// clickWaits; during a selector all of these keys are ignored.
				if(AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector){
				}else{
					// In skip or auto, any of these inputs reaches onStopMode through onExecClick;
					// during text display they reach onSkipText.
					if(Input.GetButtonDown("PageSubmit")||Input.GetButtonDown("AvgAuto")||Input.GetButtonDown("AvgLog")||Input.GetButtonDown("Cancel")||Input.GetAxisRaw("Mouse ScrollWheel") < 0){
						onExecClick();		
						return;
					}
				}
			} 
		}
		/// <summary>
		/// Toggles the window only while m_PageButton is the selected item in CoreModalControl.
		/// </summary>
		public override void OnRightClick(){
			if(CoreModalControl.Instance.GetSelect(m_PageButton)){
				windowShowHide();
			}
		}
		/// <summary>
		/// Does nothing in clickWaits or during a selector, so advancing from a click wait comes
		/// through the button handlers or OnKeyUpdate.
		/// </summary>
		public override void OnClick(){
			   if(AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector 
			   && AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits){
					onExecClick();
		   }
		}
		/// <summary>
		/// Example: with no skip or auto and stage execViewTxt, onSkipText is called; in clickWaits
		/// the UI is switched to Wait first and then onNexts is called; in any other stage nothing
		/// happens. If skip or auto is running, onStopMode is called whatever the stage.
		/// </summary>
		public void onExecClick(){
		   if(!AvgDataControl.isSkipModes && !AvgDataControl.isAutoModes){
			   if(AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewTxt){
				   avgDataModel.onSkipText();
			   }else if(AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits){
				   onClickWait();
				   avgDataModel.onNexts();
			   }
		   }else{
				avgDataModel.onStopMode();
		   }   
		}
		public override void OnAddModal(){
			CoreModalControl.Instance.activeModal(gameObject);
		}
		/// <summary>
		/// The SaveLoad modal is looked up by name and nothing happens if it is missing. The mode
		/// is set before activation, so the modal opens in save mode.
		/// </summary>
		public void OnSaveShow(coreButtonEventData ev){
			GameObject md = CoreModalControl.Instance.GetModal("SaveLoad");
			if(md != null){
				md.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Save);
				CoreModalControl.Instance.activeModal(md,m_PageButton);
			}
		}
		public void OnLoadShow(coreButtonEventData ev){
			GameObject md = CoreModalControl.Instance.GetModal("SaveLoad");
			if(md != null){
				md.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Load);
				CoreModalControl.Instance.activeModal(md,m_PageButton);
			}
		}
		/// <summary>
		/// Quick save and quick load call the SaveLoad control directly without activating its
		/// modal here.
		/// </summary>
		public void OnQuickSave(coreButtonEventData ev){
			GameObject md = CoreModalControl.Instance.GetModal("SaveLoad");
			if(md != null){
				md.GetComponent<SaveLoadControl>().OnQuickSaveCall(m_PageButton);
			}
		}
		public void OnQuickLoad(coreButtonEventData ev){
			GameObject md = CoreModalControl.Instance.GetModal("SaveLoad");
			if(md != null){
				md.GetComponent<SaveLoadControl>().OnQuickLoadCall(m_PageButton);
			}
		}
		/// <summary>
		/// Blocked while the log is open.
		/// </summary>
		public void OnOptionShow(coreButtonEventData ev){
			if(AvgCanvasLogHandler.isShow){return;}
			CoreModalControl.Instance.activeModal("OptionScene",m_PageButton);
		}
	}
}
