using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using RootManagers;
using DG.Tweening;

public class SaveLoadControl : ControlBase {
	public enum ModeType {
		Save,
		Load
	}
	ModeType m_mode = ModeType.Save;
	[SerializeField]	
	SaveLoadView m_ViewBase;
	int	m_targetNumber = 1;
	int	m_isProcessNumber = -1;

	// 変数
	public ModeType	mode { get { return m_mode; }}
	//============================

	gameDatas.SaveLoadAttach[]	dataList {
		get { 
			return gameDatas.Instance.savedataList;
		}
	}

	public int GetSaveNumber(int n) {
		int	ret = n;
		if(n>0) {
			ret = gameDatas.Instance.systemData.currentUserPage*10+n;
		}
		return ret;
	}

	// scene側のhome ボタンを無効にする
	[SerializeField]	
	[CheckComponent("Panel/ButtonPanel/ButtonH")]
	Button m_HomeButtom;

	public void SetHomeButton(bool b) {
		m_HomeButtom.interactable = b;
	}

	void Start () {
		CoreModalControl.Instance.addModal(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setMode(ModeType md) {
		m_mode = md;
		m_ViewBase.SetSnapEnable(true);
		m_ViewBase.SetInit(m_mode);
	}

	public void Show(ModeType md) {
		setMode(md);
		CoreModalControl.Instance.activeModal(this.gameObject);
	}
	public override void OnOpen() {
		if(isShow) {
			OnUnlockInput();
			EndModelEvent();
		}else {
			isShow = true;
			m_ViewBase.ResetCue();
			m_ViewBase.AddCue("open");
			m_ViewBase.AddCue("wait");
			m_ViewBase.ExecCue(()=>{
				if(m_targetNumber != -1) {
					OnUnlockInputFirst (m_ViewBase.pageButtons[m_targetNumber]);
				}else {
					OnUnlockInputFirst ();
				}
				EndModelEvent();
			});
		}
	}

	public void Hide() {
		CoreModalControl.Instance.restorModal();
	}

	public override void OnClose() {
		isShow = false;
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue("close");
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(()=>{
			m_ViewBase.SetPanelActive(false);
			EndModelEvent();
		});
	}

	void OnCloseEnd() {
		m_ViewBase.SetPanelActive(false);
	}

	// 消去中確認ダイアログ
	public void OnDeletSaveLoad(coreButtonEventData ev)	{
		m_isProcessNumber = m_targetNumber;
		if(!(ev.eventData.dragging)) {
		    if(ev.eventData.button == PointerEventData.InputButton.Left) {
				Debug.Log("OnDeletSaveLoad= " +ev.selectTarget.name+ " = "+m_isProcessNumber);
				dialogcontrol.QueueDialog("消去しますか?",(bool b)=>{
					if(b) {
						dialogcontrol.QueueDialog("消去しています",(bool d)=>{
							gameDatas.Instance.deleteSaveUserDatas(GetSaveNumber(m_isProcessNumber));
							gameDatas.Instance.savedataList[GetSaveNumber(m_isProcessNumber)] = null;
							m_ViewBase.DrawUpdate();
							m_ViewBase.OnPageMove(gameDatas.Instance.systemData.currentUserPage);
							m_ViewBase.SetExecButtom(GetSaveNumber(m_targetNumber),GetSaveNumber(m_targetNumber));
							m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
						});
					}
				},DialogControl.Mode.YesNo);
			}
		}
	}

	// delete callback
	public void DeletSaveCallbackExec(bool b)	{
		gameDatas.Instance.deleteSaveUserDatas(GetSaveNumber(m_isProcessNumber));
		gameDatas.Instance.savedataList[GetSaveNumber(m_isProcessNumber)] = null;
		m_ViewBase.DrawUpdate();
	}

	public void OnSelected(int n) {
		m_targetNumber = n;
		m_ViewBase.SetExecButtom(m_targetNumber,GetSaveNumber(m_targetNumber));
		m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
	}


	// セーブ確認ダイアログ
	public void OnSaveLoad(coreButtonEventData ev)	{
		m_isProcessNumber = m_targetNumber;
		Debug.Log("OnSaveLoad= "+m_targetNumber+"/"+m_isProcessNumber);
		switch(m_mode) {
		case ModeType.Save:
			if(m_isProcessNumber == 0) {
				break;
			}
			string	s = "保存しますか?";
			if(dataList[GetSaveNumber(m_isProcessNumber)] != null) {
				// 上書き時
				s = "上書きしますか?";
			}
			dialogcontrol.QueueDialog(s,(bool b)=>{
				if(b) {
					dialogcontrol.QueueDialog("セーブしています",userSaveExecCallback);
				}
			},DialogControl.Mode.YesNo);
			break;
		case ModeType.Load:
			if(dataList[GetSaveNumber(m_isProcessNumber)] == null) {
				return;
			}
			dialogcontrol.QueueDialog("読み込みますか?",(bool b)=>{
				if(b) {
					dialogcontrol.QueueDialog("ロードしています",userLoadExecCallback);
				}
			},DialogControl.Mode.YesNo);
			break;
		}
	}

	// スキップするとき用
	public void OnSaveLoadSkip(coreButtonEventData ev)	{
		m_isProcessNumber = m_targetNumber;
		Debug.Log("OnSaveLoad= "+m_targetNumber+"/"+m_isProcessNumber);
		switch(m_mode) {
		case ModeType.Save:
			if(m_isProcessNumber == 0) {
				break;
			}
			dialogcontrol.QueueDialog("セーブしています",userSaveExecCallback);
			break;
		case ModeType.Load:
			if(dataList[GetSaveNumber(m_isProcessNumber)] == null) {
				return;
			}
			dialogcontrol.QueueDialog("ロードしています",userLoadExecCallback);
			break;
		}
	}

	// 保存後始末
	public void userLoadExecCallback(bool b)	{
		// フルクリア
		SoundManager5.Instance.StopBgmFadeCut(0.5f);
		// load
		gameDatas.Instance.loadProcess(GetSaveNumber(m_isProcessNumber));
	}	
	public void userSaveExecCallback(bool b)	{
		gameDatas.Instance.saveUserDatas(GetSaveNumber(m_isProcessNumber),m_ViewBase.shot);
		gameDatas.Instance.saveloadUserCheckAdd(GetSaveNumber(m_isProcessNumber));
		gameDatas.Instance.saveSystemDatas();
		m_ViewBase.DrawUpdate();
		m_ViewBase.OnPageMove(gameDatas.Instance.systemData.currentUserPage);
		m_ViewBase.SetExecButtom(GetSaveNumber(m_targetNumber),GetSaveNumber(m_targetNumber));
		m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
	}

	// クイックセーブ実行補助
	public void OnQuickSaveCall()	{
		StartCoroutine(OnQuickSaveShow(true,null));
	}
	// クイックセーブ実行補助
	public void OnQuickSaveCall(GameObject obj)	{
		StartCoroutine(OnQuickSaveShow(true,obj));
	}

	// クイックセーブ呼び出し
	IEnumerator OnQuickSaveShow(bool sp,GameObject obj)	{
		if(sp)	yield return	StartCoroutine(m_ViewBase.snapScreen());
		// optionがオンの時
		if(gameDatas.Instance.optoinData.defaultOption.quickSaveDialog)	{
			dialogcontrol.QueueDialog("クイックセーブしますか?",(bool b)=>{
				if(b) {
					dialogcontrol.QueueDialog("セーブしています",OnQuickSaveShowCallbackExec);
				}
			},DialogControl.Mode.YesNo,obj);
		}else {
			dialogcontrol.QueueDialog("セーブしています",OnQuickSaveShowCallbackExec);
		}
	}	
	// クイックセーブコールバック
	public void OnQuickSaveShowCallbackExec(bool b)	{
		gameDatas.Instance.saveUserDatas(0,m_ViewBase.shot);
		gameDatas.Instance.saveloadUserCheckAdd(0);
		gameDatas.Instance.saveSystemDatas();
	}
	
	// クイックロード呼び出し
	public void OnQuickLoad(coreButtonEventData ev)	{
		OnQuickLoadCall();
	}
	public void OnQuickLoadCall()	{
		OnQuickLoadCall(null);
	}
	public void OnQuickLoadCall(GameObject obj)	{
		if(dataList[0] == null) {
			return;
		}
		// optionがオンの時
		if(gameDatas.Instance.optoinData.defaultOption.quickLoadDialog) {
			dialogcontrol.QueueDialog("クイックロードしますか?",(bool b)=>{
				if(b) {
					// load
					gameDatas.Instance.loadProcess(0);
				}
			},DialogControl.Mode.YesNo,obj);
		}else {
			// load
			gameDatas.Instance.loadProcess(0);
		}
	}
	
	// ページ移動
	public void OnPageMove(int n) {
		if(n < 0) {
			n = 10;
		}
		if(n > 10) {
			n = 0;
		}
		gameDatas.Instance.systemData.currentUserPage = n;
		m_ViewBase.OnPageMove(gameDatas.Instance.systemData.currentUserPage);
		m_ViewBase.SetExecButtom(GetSaveNumber(m_targetNumber),GetSaveNumber(m_targetNumber));
		m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
	}
	// ページ移動数
	public void OnPageMoveCount(int n) {
		n = gameDatas.Instance.systemData.currentUserPage+n;
		if(n < 0) {
			n = 10;
		}
		if(n > 10) {
			n = 0;
		}
		OnPageMove(n);
	}
	// タイトルに戻る
	public void OnTitleGobback() {
		dialogcontrol.QueueDialog("タイトルに戻りますか?;保存されてないデータは破棄されます",(bool b)=>{
			if(b) {
				RootManager.OnReturnTitle();
			}
		},DialogControl.Mode.YesNo);
	}

	public void onQuit() {
		#if UNITY_EDITOR
		#else
		Application.Quit();
		#endif
	}

	public override void OnKeyUpdate() {
		if(Input.GetButtonDown("PageSubmit")) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonExec");
		}else if(Input.GetButtonDown("ResetMode")) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonDel");
		}else if (Input.GetButtonDown ("Cancel")) {
			Debug.Log("------>Cancel");
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
		}else if(Input.GetButtonDown("SaveMode")) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
		}else if(Input.GetButtonDown("LoadMode")) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
		}else if(Input.GetAxisRaw("Mouse ScrollWheel")>0.0f) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/Tab/<<-");
		}else if(Input.GetAxisRaw("Mouse ScrollWheel")<0.0f) {
			CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/Tab/->>");
		}
	}
	public override void OnRightClick() {
		CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
	}
	public override void OnClick() {
	}
	public override void OnAddModal() {
		m_targetNumber = gameDatas.Instance.systemData.GetSaveTarget(10);
	}

}
