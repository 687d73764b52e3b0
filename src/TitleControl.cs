/*
 * Drives the title screen: each button handler locks input, may play a cue on the TitleView, then
 * sets the shared recollection flag or save-node id before loading the next scene or starting the
 * load process. OnOpen plays the opening cue only on the first show, tracked by isShow, which
 * OnClose clears. OnAddModal prepares the option and save/load modals and the view before
 * activating this object as a modal.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using AvgSystem;

public class TitleControl : ControlBase
{
	[SerializeField]
	private TitleView m_titleView;

	#region コントロールベースメソッド
	/// <summary>
	/// 再設定を行うトリガー
	/// </summary>
	public override void ResetControlComponents()
	{
		SetControlComponents();
	}

	public override void SetControlComponents()
	{
	}
	#endregion

	#region Unity Methods
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	/// <summary>
	/// スタートが押された。
	/// </summary>
	public void onInitStart()
	{
		OnlockInput();

		// The cue list is reset before adding tags; the "start" cue fades the view to black, and
		// its callback leaves recollection mode and hands off to the load process.
		m_titleView.ResetCue();
		m_titleView.AddCue(new string[] { "start", "wait", "stop" });
		m_titleView.ExecCue(delegate{
			Debug.Log("start.root");
			AvgSystem.AvgDataControl.sceneRecollectionMode = false;
			gameDatas.Instance.loadProcessStart();

		});

	}
	/// <summary>
	/// Ons the debug start.
	/// </summary>
	public void onDebugStart()
	{
		// Skips any cue and loads at once, after writing node id 3 into the save's current node.
		OnlockInput();
		Debug.Log("start.root");
		AvgSystem.AvgDataControl.sceneRecollectionMode = false;
		
		gameDatas.Instance.rootManagerSave.currentNode.id=3;
		SceneManager.LoadScene("RootManagerStart");



	}
	/// <summary>
	/// シーン 編集
	/// </summary>
	public void onDebugEdit()
	{
		OnlockInput();
		Debug.Log("debug.root");    
		AvgSystem.AvgDataControl.sceneRecollectionMode = false;
		
		SceneManager.LoadScene("DebugScene");


	}
	/// <summary>
	/// シーン回想にいくかもしれないやね。
	/// </summary>
	public void onSceneRecollection()
	{
		OnlockInput();
		m_titleView.ResetCue();
		m_titleView.AddCue(new string[] { "close", "wait", "stop" });
		m_titleView.ExecCue(delegate{
			Debug.Log("start.root");
			// Opens the extras scene in CG mode on page 0 with recollection mode on; every other
			// handler here sets the flag to false.
			ExtraControl.modes = ExtraControl.EM_CG.CG;
			ExtraControl.pages = 0;
			AvgSystem.AvgDataControl.sceneRecollectionMode = true;
			SceneManager.LoadScene("ExtraScene");

		});



	}
	/// <summary>
	/// シーン チュートリアルにいくかもしれないやね。
	/// </summary>
	public void onSceneTutorial()
	{
		OnlockInput();
		m_titleView.ResetCue();
		m_titleView.AddCue(new string[] { "close", "wait", "stop" });
		m_titleView.ExecCue(delegate{
			Debug.Log("start.root");

			AvgSystem.AvgDataControl.sceneRecollectionMode = false;
			// Same scene load as the debug start, but behind the "close" cue and with node id
			// 1500.
			gameDatas.Instance.rootManagerSave.currentNode.id = 1500;
			SceneManager.LoadScene("RootManagerStart");

		});



	}

	/// <summary>
	/// 終了
	/// </summary>
	public void onQuit()
	{
		Application.Quit();
	}



	/// <summary>
	/// ビューを始まる
	/// </summary>
	public void Show()
	{


	}
	/// <summary>
	/// 終了
	/// </summary>
	protected void ShowEnd()
	{

	}

	/// <summary>
	/// ビューを閉じる
	/// </summary>
	public void Hide()
	{

	}
	/// <summary>
	/// 終了
	/// </summary>
	protected void HideEnd()
	{

	}
	/// <summary>
	/// タイトル初期化のセーブ
	/// </summary>
	public void OnInitSaveSave()
	{
		Debug.Log("init Save...startuser");
		// User data is reset first so the save stores the reset values.
		gameDatas.Instance.userData.OnDataReset();
		gameDatas.Instance.saveInitUserDatas();


	}
	#endregion



	public override void OnOpen()
	{
		// Already shown: no cue is replayed and input is unlocked at once.
		if (isShow == true)
		{


			OnUnlockInput();
			EndModelEvent();
		}
		else
		{
			// isShow is set before the cue so a repeat OnOpen takes the other branch; input stays
			// locked until the cue callback runs.
			isShow = true;
			m_titleView.ResetCue();
			m_titleView.AddCue(new string[] { "open", "wait" });
			m_titleView.ExecCue(delegate
			{
				// ここまで来たら
				OnUnlockInputFirst();
				EndModelEvent();
			});
		}
	}


	public override void OnClose()
	{
		// Clearing isShow makes the next OnOpen play the opening cue again.
		isShow = false;
		EndModelEvent();

	}


	/// <summary>
	/// キー操作
	/// </summary>
	public override void OnKeyUpdate()
	{
	}

	/// <summary>
	/// 右クリックメソッド
	/// </summary>
	public override void OnRightClick()
	{
	}

	/// <summary>
	/// ビューを使った起動時のクリックイベント
	/// </summary>
	public override void OnClick()
	{

	}

	public override void OnAddModal()
	{


		AvgSystem.AvgDataControl.sceneRecollectionMode = false;
		GameObject modal = CoreModalControl.Instance.GetModal("OptionScene");
		if (modal != null)
		{

			// Turns off the home button on both modals while opened from the title; a modal that
			// is not found is skipped.
			modal.GetComponent<OptionControl>().SetHomeButton(false);

		}
		modal = CoreModalControl.Instance.GetModal("SaveLoad");
		if (modal != null)
		{

			modal.GetComponent<SaveLoadControl>().SetHomeButton(false);
		}



		// Fills the version labels and starts the title music before activation.
		m_titleView.SetInitialize(null);
		CoreModalControl.Instance.activeModal(this.gameObject);

	}

	public void OnLoadShow(CoreSystem.coreButtonEventData ev) 
	{
		// Switches the save/load modal to Load mode and shows it; nothing happens if it is not
		// found.
		GameObject modal = CoreModalControl.Instance.GetModal("SaveLoad");
		if (modal != null)
		{

			modal.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Load);
			CoreModalControl.Instance.activeModal(modal);
		}
	}



}
