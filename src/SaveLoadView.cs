/*
 * Draws the save/load menu that SaveLoadControl drives. It fills eleven slot buttons from
 * gameDatas.savedataList, keeps the play-time label ticking, and captures the screen thumbnail
 * that the control passes to saveUserDatas. The control sets the mode with SetInit and snapshot
 * permission with SetSnapEnable, then queues "open" or "close" cues, which OnExecCue answers by
 * redrawing and starting the ShowMotion or HideMotion coroutine. Button 0 always shows quick-save
 * slot 0, while buttons 1 to 10 show slots currentUserPage*10+1 to +10, so page changes go through
 * OnPageMove, which stores the page and redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using RootManagers;
using DG.Tweening;

public class SaveLoadView : ViewBase {
	
	// 制御スクリプト用
	[SerializeField]
	SaveLoadControl	m_saveLoadControl;							
	[SerializeField]
	SaveloadInfoHandler	m_saveloadInfoHandler;
	/// <summary>
	/// Set true by SaveLoadControl.setMode; while true, ShowMotion takes a fresh thumbnail before
	/// the panel appears.
	/// </summary>
	bool	m_snapEnable;
	[SerializeField]
	GameObject[]	m_pageButtons;
	[SerializeField]
	[CheckComponent("Panel")]
	GameObject	m_Panel;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/NowPlayTimes")]
	Text	m_playTimeText;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/TitleTextImage/TitleText")]
	GameObject	m_titleText;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/LoadImage")]
	GameObject	m_LoadImage;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/SaveImage")]
	GameObject	m_SaveImage;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/Tab")]
	ToggleGroup	m_pageButton;

	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/ButtonExec")]
	GameObject	m_ExecButtom;
	[SerializeField]
	[CheckComponent("Panel/ButtonPanel/ButtonDel")]
	GameObject	m_DelButtom;

	/// <summary>
	/// The 320x180 thumbnail is created on the first snapScreen and overwritten in place by later
	/// ones; SaveLoadControl reads it through shot when writing a save.
	/// </summary>
	Texture2D			m_shot;


	SaveLoadControl.ModeType	m_mode;

	[SerializeField]
	[CheckComponent("Panel/ListPanel/selectedAw")]
	GameObject	m_selectedAw;

	gameDatas.SaveLoadAttach[]	dataList {
		get { 
			return gameDatas.Instance.savedataList;
		}
	}

	public GameObject[] pageButtons {
		get {return m_pageButtons;}
	}
	public Texture2D	shot {
		get {return m_shot;}
	}
	
	// Setup ====================================================================
	public override void ResetControlComponents(){
		SetControlComponents();
	}
	public override void SetControlComponents(){
		m_saveLoadControl	= GetComponent<SaveLoadControl>();
		// Rebuilt as eleven entries, saveload_0 to saveload_10: entry 0 is the quick-save slot,
		// and entries 1 to 10 are the current page's slots.
		m_pageButtons = new GameObject[11];
		for(int i=0;i<11;i++) {
			m_pageButtons[i]	= base.CheckComponents(m_pageButtons[i],"Panel/ListPanel/saveload_"+i.ToString());
		}
	}
	//ループ -------------
	void	Awake () {
		isShow = false;
		m_Panel.SetActive(false);
	}
	
	// Use this for initialization
	void	Start () {
		// ボタンの同時押しを回避するためにトグルの選択状態をクリア
		Toggle[]	AllTogglePutton = m_pageButton.GetComponentsInChildren<Toggle>();
		foreach(Toggle t in AllTogglePutton) {
			t.isOn = false;
		}
	}
	
	// Update is called once per frame
	// アップデート処理（ビュースクリプトは描画処理のみ実行）
	void	Update () {
		if(!(m_Panel.gameObject.activeSelf))	return;
		// Elapsed ticks since startPlayTimes plus the stored gamePlayTimes. Hours are
		// Days*24+Hours, so they do not wrap at 24; for example, 1 day 2 h 5 min 3 s shows
		// 26:05:03.
		long ns = System.DateTime.Now.Ticks - gameDatas.Instance.startPlayTimes.Ticks + gameDatas.Instance.gamePlayTimes;
		System.TimeSpan		ts = new System.TimeSpan(ns);
		m_playTimeText.text = System.String.Format("プレイ時間 {0}:{1:00}:{2:00}",ts.Days*24+ts.Hours,ts.Minutes,ts.Seconds);
	}
	
	protected override void UpdateView(){
		if(!(m_Panel.gameObject.activeSelf))	return;


		long ns = System.DateTime.Now.Ticks - gameDatas.Instance.startPlayTimes.Ticks + gameDatas.Instance.gamePlayTimes;
		System.TimeSpan		ts = new System.TimeSpan(ns);
		m_playTimeText.text = System.String.Format("プレイ時間 {0}:{1:00}:{2:00}",ts.Days*24+ts.Hours,ts.Minutes,ts.Seconds);
	}

	/// <summary>
	/// i is the slot number, with 0 meaning the quick-save slot, and n indexes dataList. Exec is
	/// enabled in Load mode only when the slot holds data, and in Save mode only for slots other
	/// than 0. Delete is enabled whenever the slot holds data, in either mode. Setting
	/// raycastTarget together with interactable also keeps a disabled button from receiving pointer
	/// hits.
	/// </summary>
	public void SetExecButtom(int i,int n) {
		bool	b = false;
		bool	b2 = false;
		if(i == 0) {
			if (m_mode == SaveLoadControl.ModeType.Load) {
				if (dataList[n] != null) {
					b = true;
				}
			}
		}else {
			if (m_mode == SaveLoadControl.ModeType.Load) {
				if (dataList[n] != null) {
					b = true;
				}
			}else if(m_mode == SaveLoadControl.ModeType.Save){
				b = true;
			}
		}

		// 削除ボタン対応
		if(dataList[n] != null) {
			b2 = true;
		}

		if(m_ExecButtom != null) {
			m_ExecButtom.GetComponent<Button>().interactable = b;
			m_ExecButtom.GetComponent<Image>().raycastTarget = b;
		}
		if(m_DelButtom != null) {
			m_DelButtom.GetComponent<Button>().interactable = b2;
			m_DelButtom.GetComponent<Image>().raycastTarget = b2;
		}
	}

	public void SetInfoPanel(int n) {
		// -1 means no slot is chosen, so the info panel shows its empty layout labelled as the
		// quick-save slot.
		if(n == -1) {
			m_saveloadInfoHandler.DataDraw(0,null,false);
		}else {
			m_saveloadInfoHandler.DataDraw(n,dataList[n],false);
		}
	}
	
	public void SetPanelActive(bool b) {
		m_Panel.SetActive(b);
	}
	
	public void SetSnapEnable(bool b) {
		m_snapEnable = b;
	}
	public void SnapScreenCall() {
		StartCoroutine(snapScreen());
	}
	
	// open 動作
	IEnumerator ShowMotion() {
		isShow = true;

		// The snapshot runs while m_Panel is still inactive, so the captured frame does not
		// include this menu.
		if(m_snapEnable) {
			yield return	StartCoroutine(snapScreen());
		}
		// 付属物 表示前にやること=====================================================
		m_Panel.SetActive(true);
		GetComponent<Canvas>().pixelPerfect = false;
		// ==================================================================
		RectTransform	p = m_Panel.GetComponent<RectTransform>();
		// The panel starts 100 units to the left and fully transparent. It slides to x=0 over 0.4
		// s while fading in over 0.2 s, and the 0.4 s wait lets the slide finish before the page
		// is drawn.
		p.anchoredPosition = new Vector2(-100.0f,0.0f);
		p.localScale = Vector3.one;
		canvasGroup.alpha = 0.0f;

		// グループ制御用 a
		p.DOAnchorPosX(0.0f, 0.4f).SetEase(Ease.OutCubic);
		canvasGroup.DOFade(1.0f,0.2f).SetEase(Ease.Linear);

		yield return	new WaitForSeconds(0.4f);

		// 付属物 演出完了時にやること=====================================================
		GetComponent<Canvas>().pixelPerfect = true;
		// ==================================================================
		OnPageMove(gameDatas.Instance.systemData.currentUserPage);
		EndSynchronized();
		yield return	null;
	}
	IEnumerator HideMotion() {
		isShow = false;

		// 付属物 アニメーション前にやること=====================================================
		GetComponent<Canvas>().pixelPerfect = false;
		// ==================================================================
		RectTransform	p = m_Panel.GetComponent<RectTransform>();
		p.anchoredPosition = new Vector2(0.0f,0.0f);

		// グループ制御用 b
		p.DOAnchorPosX(100.0f, 0.2f).SetEase(Ease.InCubic);
		// The panel slides 100 units right and fades out over 0.2 s; the 0.3 s wait covers both
		// before system data is saved and the panel is parked and hidden.
		canvasGroup.DOFade(0.0f,0.2f).SetEase(Ease.Linear);

		yield return	new WaitForSeconds(0.3f);
		// 付属物 演出完了時にやること=====================================================
		// システムセーブ
		gameDatas.Instance.saveSystemDatas();
		m_Panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1280f,0.0f);
		// 再度幅を整える
		GetComponent<Canvas>().pixelPerfect = true;
		m_Panel.SetActive(false);
		EndSynchronized();
		// ==================================================================
		yield return	null;
	}
	
	// ページ制御
	public void OnPageMove(int n) {
		// n is both the stored page and the index into the Tab toggles, so page n needs toggle n
		// to exist; SaveLoadControl keeps pages in 0..10.
		gameDatas.Instance.systemData.currentUserPage = n;

		Toggle[]	AllTogglePutton = m_pageButton.GetComponentsInChildren<Toggle>();
		AllTogglePutton[n].isOn = true;

		DrawUpdate();
	}
	
	public IEnumerator snapScreen() {
		// Waiting for the end of the frame lets ReadPixels read the fully rendered screen.
		yield return	new WaitForEndOfFrame();
		// 画面から320*180を取ってくる
		Texture2D	snap	=	new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		snap.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
		Color[] cols = snap.GetPixels();
		Destroy(snap);
		Color[] cold = new Color[320*180];
		int	n = 0;
		for(int h =0;h<180;h++) {
			for(int w =0;w<320;w++) {
				// Samples the screen evenly at 320x180, using the screen's own row stride. For
				// example, at 1280x720, h=1, w=2 reads index 4*1280+8 = 5128.
				cold[n] = cols[h*Screen.height/180*Screen.width+w*Screen.width/320];
				n++;
			}
		}
		if(m_shot == null) {
			m_shot	=	new Texture2D(320,180,TextureFormat.RGB24,false);
		}
		m_shot.SetPixels(cold);
		m_shot.Apply();
		Debug.Log("set snapImage="+m_shot);
	}

	public void SetInit(SaveLoadControl.ModeType t) {
		m_mode = t;
	}

	// web Group 制御用
	public override void OnExecCue( string[] tag ) {
		// Only the first tag is read. "open" redraws the slots, resets the info panel to the empty
		// quick-save view, sets the title and exec label by mode, then starts ShowMotion; "close"
		// starts HideMotion; any other tag does nothing.
		switch(tag[0]) {
		case "open":
			DrawUpdate();

			m_saveloadInfoHandler.DataDraw(0,null,false);

			Text	execTextLabel = m_ExecButtom.transform.Find("Text").GetComponent<Text>();
			
			switch(m_mode) {
			case SaveLoadControl.ModeType.Save:
				m_titleText.GetComponent<Text>().text = "セーブゲーム";
				if(execTextLabel != null) {
					execTextLabel.text = "セーブ";
				}

				SelectbleEventVerticalSetter(m_pageButtons,m_pageButtons[10],m_pageButtons[0]);

				m_LoadImage.SetActive(false);
				m_SaveImage.SetActive(true);
				break;
			case SaveLoadControl.ModeType.Load:
				m_titleText.GetComponent<Text>().text = "ロードゲーム";
				if(execTextLabel != null) {
					execTextLabel.text = "ロード";
				}

				SelectbleEventVerticalSetter(m_pageButtons,m_pageButtons[10],m_pageButtons[0]);

				m_LoadImage.SetActive(true);
				m_SaveImage.SetActive(false);
				break;
			default:
				break;
			}

			StartCoroutine(ShowMotion());
			break;
		case "close":
			StartCoroutine(HideMotion());
			break;
		default:
			break;
		}
	}
	
	public override void SetInitialize(object obj){}
	
	/// <summary>
	/// Button i (1..10) draws slot currentUserPage*10+i; for example, on page 2, button 3 draws
	/// slot 23. It shows the New mark only when that slot equals newUserNo, so dataList must hold
	/// at least currentUserPage*10+11 entries.
	/// </summary>
	public override void DrawUpdate(){
		Debug.Log("ckz = "+dataList.Length);
		SaveloadButtonHandler	t = m_pageButtons[0].GetComponent<SaveloadButtonHandler>();
		if(dataList[0] != null) {
			t.DataDraw(0,dataList[0],false,m_mode);
		}else {
			t.DataDraw(0,null,false,m_mode);
		}
		for(int i=1;i<11;i++) {
			int n = gameDatas.Instance.systemData.currentUserPage*10+i;
			t = m_pageButtons[i].GetComponent<SaveloadButtonHandler>();
			if(dataList[n] != null) {
				t.DataDraw(n,dataList[n],gameDatas.Instance.systemData.newUserNo == n,m_mode);
			}else {
				t.DataDraw(n,null,false,m_mode);
			}
		}
	}

}
