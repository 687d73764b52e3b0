/*
 * Keeps a registry of ControlBase panels, a stack of open panels and a queue of deferred open,
 * close and reopen steps, and routes mouse, touch and key input to the active panel. On start it
 * loads the listed scenes additively, calls OnAddModal on every registered panel and queues the
 * start panel. activeModal, restorModal and switchModal only enqueue coroutines, which FixedUpdate
 * starts one at a time while the state is Standby. The steps set the state to Open or Close, so
 * every later step waits until SetStandby runs. The instance set in Awake is shared through
 * Instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[AddComponentMenu("Core/CoreModalControl")]
public class CoreModalControl : MonoBehaviour {

    /// <summary>
    /// Standby is the only state in which ModalUpdater starts queued steps and Update routes input
    /// to the active panel.
    /// </summary>
    public enum State {
		Start,			//	開始
		Setting,		//  セットアップ
		Standby,		//	入力受付状態
        Open,			//  オープン中
        Close,			//  クローズ中
		OpenClose,
	}
	private State m_State = State.Start;
	public State ModalState { get { return m_State; } }
	[SerializeField]
	private EventSystem m_EventSystemTarget;                    //  取得先イベントシステム
	//
	public EventSystem EventSystemTarget { get { return m_EventSystemTarget; } }

    //	ここから
    public GameObject avtiveGameObject;                         //  現在処理中のGameObject

    /// <summary>
    /// Name of the registered panel queued for opening once loading ends; an empty string skips it.
    /// </summary>
    public string startGameObject;                              //  起動時の処理パネル

    /// <summary>
    /// Scene names loaded additively in order by LoadSceneTimeOut; a scene already loaded is not
    /// loaded again.
    /// </summary>
    public string[] addSceneList;                               //  処理パネル等のシーンを自動的に切り替える

    /// <summary>
    /// Each array property returns a new copy, so changing it leaves the internal collections
    /// untouched; the stack copies list the most recently pushed element first.
    /// </summary>
    public GameObject[] controlList {
        get {
            return m_controlList.ToArray();
        }
    }                                        //  全パネルリスト
    /// <summary>
    /// Every panel the controller knows; only members of this set can be opened or closed, or found
    /// by GetModal.
    /// </summary>
    private HashSet<GameObject> m_controlList = new HashSet<GameObject>();

    /// <summary>
    /// Raycaster of the panel most recently opened or reopened; setLock switches it together with
    /// navigation events.
    /// </summary>
    private UnityEngine.UI.GraphicRaycaster m_graphicRaycaster = null;                     //  入力フック用

    public GameObject[] modalStack {
        get {
            return m_modalStack.ToArray();
        }
    }                                        //  開いているパネルリスト
    /// <summary>
    /// Open panels, with the active one on top; restorModal pops down to the panel being closed.
    /// </summary>
    private Stack<GameObject> m_modalStack = new Stack<GameObject>();

    public GameObject[] modalButton {
        get {
            return m_modalButton.ToArray();
        }
    }
    /// <summary>
    /// Selection saved by each opening and popped when the panel below is reopened, so a closed
    /// panel hands back the selection that existed when it was opened.
    /// </summary>
    private Stack<GameObject> m_modalButton = new Stack<GameObject>();
    
    public CueModals[] modalCue { get { return m_modalCue.ToArray(); } }
    /// <summary>
    /// Deferred steps, started in order one per FixedUpdate while the state is Standby.
    /// </summary>
    private Queue<CueModals> m_modalCue = new Queue<CueModals>();

    [System.NonSerialized]
    public List<GameObject> destroyPrefab = new List<GameObject>();         //  削除処理対象リスト

    private static CoreModalControl m_instance;

    public static CoreModalControl Instance {
        get {
            return m_instance;
        }
    }

    public class CueModals {
        public string id;
        public GameObject obj;
        public IEnumerator action;

        public CueModals(GameObject o, IEnumerator a, string i) {
            obj = o;
            action = a;
            // An empty id becomes a new GUID string; every call in this class passes an empty
            // string.
            if (i == string.Empty) {
                id = System.Guid.NewGuid().ToString();
            } else {
                id = i;
            }
        }
    }

    /// <summary>
    /// True lets Update route input and, through setLock, enables the active raycaster and
    /// navigation events; false blocks them.
    /// </summary>
    private bool m_LockInput = false;                           //  外部から割り込めない状態にする
    public bool isLockInput { get { return m_LockInput; } }        //  Lock状態をチェックする為の外部可視プロパティ
    public bool startLockInput = true;                          //  UI制御はじまりからロック状態にする

	/// <summary>
	/// Seconds left to wait for the current additive scene; addModal sets it to zero, which ends
	/// the wait early.
	/// </summary>
	private float m_sceneLoadWait = 0;
    public bool focusActive = true;                             //  エディット用：ロック中でもフォーカスを更新するか

	[SerializeField]
	private Vector2 m_ScreenSize = new Vector2(1280, 720);


    public static GameObject prevSelectTarget { get; set; }
    public GameObject backupSelectTarget { get { return CoreSystem.coreExpanderEventBase.backupSelectTarget; } }

	/// <summary>
	/// Sets every CanvasScaler in the loaded scenes to constant pixel size, scale 1, 100 reference
	/// pixels per unit.
	/// </summary>
	private void SetCanvasScaler() {
		//	case 1280,1080は他機種が多いため除外
		var items = FindObjectsOfType<UnityEngine.UI.CanvasScaler>();
		foreach (var item in items) {
			item.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ConstantPixelSize;
			item.scaleFactor = 1;
			item.referencePixelsPerUnit = 100;
		}
	}

    /// <summary>
    /// Registers every ControlBase in the scene and switches off its GraphicRaycaster, so no panel
    /// takes pointer input before it is opened; assumes each such object carries a
    /// GraphicRaycaster.
    /// </summary>
    void Awake () {
		m_State = State.Start;
		Debug.Log("--------------------->State.Start");

        m_instance = this;

        gameDatas.GetInstance();

        //	初期化
        m_graphicRaycaster = null;
        m_LockInput = startLockInput;					//	ロックするか設定する初期化
		m_modalStack.Clear ();							//	保持コントロールリストの初期化
		var obj = FindObjectsOfType<ControlBase> ();	//	シーン上のコントローラをサーチ
		m_controlList.Clear ();							//	保持コントロールリストの初期化
		foreach (var item in obj) {
			//	GraphicRaycaster off
            m_controlList.Add (item.gameObject);
			var gRaycaster = item.GetComponent<UnityEngine.UI.GraphicRaycaster> ();
            gRaycaster.enabled = false;
        }

        // Navigation stays off until setLock(true) turns it on.
        EventSystemTarget.sendNavigationEvents = false;
    }

    private bool ContainsScene(string sceneName) {
        for (int i = 0; i < SceneManager.sceneCount; i++) {
            if (SceneManager.GetSceneAt(i).name == sceneName)
                return true;
        }
        return false;
    }

    private void Start() {
        // Allows up to 10 seconds per listed scene to register its panels.
        StartCoroutine(LoadSceneTimeOut(10));
    }

    //  シーンを切り替えながら処理中->入力受付がOKになるタイミングをループ待ちする
    private IEnumerator LoadSceneTimeOut(float to) {
		m_State = State.Setting;
		Debug.Log("--------------------->State.Setting");

		foreach (var scene in addSceneList) {
			// A scene not yet loaded starts the countdown at the timeout and waits until it runs
			// out or addModal clears it; an already loaded scene sets it to zero and costs one
			// frame.
			m_sceneLoadWait = to;
			if (!ContainsScene(scene)) {
				SceneManager.LoadScene(scene, LoadSceneMode.Additive);
			} else {
				m_sceneLoadWait = 0;
			}
			Debug.Log("LoadSceneTimeOut.load= "+scene);
	        // Lets the additive load take effect before the countdown starts.
	        yield return 0;
	        while (m_sceneLoadWait > 0) {
	            m_sceneLoadWait -= Time.deltaTime;
	            yield return 0;
	        }
			Debug.Log("LoadSceneTimeOut.load.end");
		}
        //	AddModalされたオブジェクトに最初の同期呼び出し

		foreach (var item in m_controlList) {
		    Debug.Log("==========>>OnAddModal=> " + item);
		    item.GetComponent<ControlBase> ().OnAddModal ();
		}

		// activeModal only queues the opening; it runs on a FixedUpdate after the state below
		// becomes Standby.
		if (startGameObject != string.Empty) {
            Debug.Log("activeModal= " + startGameObject);
            activeModal(startGameObject);
		}

		m_State = State.Standby;
		Debug.Log("--------------------->State.Stanby");
    }

    //  処理パネルに入ってくるタイミングをずらす
    public void ModalUpdater() {
        // Starts at most one queued step per call; that step sets Open or Close, so the next waits
        // until SetStandby.
        if (m_modalCue.Count > 0 && m_State == State.Standby) {
        	Debug.Log("++++++++++>ModalUpdater= " + m_modalCue.Count);
            StartCoroutine(m_modalCue.Dequeue().action);
        }
    }

    /// <summary>
    /// Collects every loaded Component that casts to T and copies the list into an array of equal
    /// length; with no match the array is empty.
    /// </summary>
    public T[] FindObjectOfInterfaces<T>() where T:class {
        var list = new List<T>();
        foreach (var mono in FindObjectsOfType<Component>()) {
            var i = mono as T;
            if (i != null) {
                list.Add(i);
            }
        }

        T[] interfaces = new T[list.Count];
        var n = 0;
        foreach (T t in list) {
            interfaces[n] = t;
            n++;
        }
        return interfaces;
    }

    //  左クリック
    public static PointerEventData GetPointerEventData() {
        return GetPointerEventData(-1);
    }

    //  ボタン指定
    public static PointerEventData GetPointerEventData(int n) {
        // 0, 1 and 2 pick left, right and middle; other values, such as the -1 above, keep the
        // event's default button.
        var pointer = new PointerEventData(EventSystem.current);
        switch (n) {
        case 0: pointer.button = PointerEventData.InputButton.Left; break;
        case 1: pointer.button = PointerEventData.InputButton.Right; break;
        case 2: pointer.button = PointerEventData.InputButton.Middle; break;
        }
        return pointer;
    }

    public static bool ExecuteEventClick(string s) {
        return ExecuteEventClick(GameObject.Find(s), 0);
    }

    public static bool ExecuteEventClick(GameObject s) {
        return ExecuteEventClick(s, 0);
    }

    public static bool ExecuteEventClick(string s, int n) {
        return ExecuteEventClick(GameObject.Find(s), n);
    }

    //  クリックしたことにする
    public static bool ExecuteEventClick(GameObject g, int n) {
        var x = false;
        if (g != null) {
            x = ExecuteEvents.Execute(g, GetPointerEventData(n), ExecuteEvents.pointerClickHandler);
        }
        return x;
    }

    //  直接渡してゲームオブジェクトをカレントにする
    public void SetSelectFind(string s) {
        // GameObject.Find returns only active objects, so a missing or inactive name changes
        // nothing.
        var obj = GameObject.Find(s);
        if (obj) {
            SetSelect(obj);
        }
    }

    /// <summary>
    /// Null objects are ignored.
    /// </summary>
    public void SetSelect(GameObject obj) {
        if (obj) {
            m_EventSystemTarget.SetSelectedGameObject(obj);
        }
    }

    public GameObject GetSelect() {
        return m_EventSystemTarget.currentSelectedGameObject;
    }

    public bool GetSelect(GameObject g) {
        return (m_EventSystemTarget.currentSelectedGameObject == g);
    }

    public GameObject SelectedGameObject {
        get {
            return m_EventSystemTarget.currentSelectedGameObject;
        }
    }

    /// <summary>
    /// ロック中でも実行するセレクトを更新するか判定(エディット用)
    /// </summary>
    /// <param name="b"></param>
    public void SetFocusActive(bool b) {
        focusActive = b;
        if (focusActive) {
            if (!SelectedGameObject) {
                if (CoreSystem.coreExpanderEventBase.backupSelectTarget) {
                    SetSelect (CoreSystem.coreExpanderEventBase.backupSelectTarget);
                }
            }
        }
    }

    public void TestFocusActive() {
    }

    /// <summary>
    /// 現在のフォーカスをnull(キーパッド=>マウスの入力切り替えの時に黄色い枠になるのを回避する)
    /// </summary>
    public void ResetFocus() {
        SetSelect(null);
    }

    //	終了できないアプリで終了しようとした時にここ
    void OnApplicationQuit () {
		//	Androideで終了ダイアログが出る前に、ダイアログの終了ができない。
		if (DialogControl.Quiting) {
			//	ゲーム終了状態
			Application.Quit ();
		} else {
			//	強制的に終了できないアプリを終了しようとした
			//	ダイアログを呼び出す
			var dialogGame = GetModal ("Dialog");
			if (dialogGame != null) {
	            var dialog = dialogGame.GetComponent<DialogControl> ();
	            dialog.quitDialog ();
	        }
			//	システムのキャンセル
			Application.CancelQuit ();
		}
	}

    //  全画面フック
    private void Update () {
		// Resolution and selection are kept every frame, even while input is blocked.
		FullScreenCheck ();
        SetFocusActive(focusActive);
		if (m_LockInput == false) {
			return;
		}

		if (Input.GetButtonDown ("QuitMode")) {
			Application.Quit();
			return;
		}

        // One handler per frame, in priority: right click with no other mouse button held, then
        // Cancel with no mouse button held, then left click or a new touch with right and middle
        // up, otherwise key polling.
        if (m_State == State.Standby) {
            if (!Input.GetMouseButton(0) && Input.GetMouseButtonDown(1) && !Input.GetMouseButton(2)) {
                callRightClick();
            } else if (Input.GetButtonDown("Cancel") && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2)) {
                callRightClick();
            } else if ((Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2)) {
                callClick();
            } else {
                callKeyUpdate();
            }
        }
    }

    /// <summary>
    /// Queued steps advance at the fixed timestep, independent of frame rate.
    /// </summary>
    private void FixedUpdate() {
        ModalUpdater();
    }

    /// <summary>
    /// An object without a GraphicRaycaster leaves the previous one in place.
    /// </summary>
    public void setGraphicRaycaster(GameObject obj) {
        if (obj) {
            var ctl = obj.GetComponent<UnityEngine.UI.GraphicRaycaster>();
            if (ctl) {
                m_graphicRaycaster = ctl;
            }
        }
    }

    //  クリック禁止
    public void setLock(bool b) {
        // False blocks routing in Update, disables the active raycaster and stops navigation
        // events; true restores all three.
        m_LockInput = b;
        Debug.Log("setLock= " + m_LockInput);
        if (m_graphicRaycaster) {
            m_graphicRaycaster.enabled = m_LockInput;
        }
        EventSystemTarget.sendNavigationEvents = m_LockInput;
    }

    //  クリック禁止状態でオブジェクト指定
    public void setLock(bool b, GameObject obj) {
        setLock(b);
        if (obj != null)
            SetSelect(obj);
    }

    //  クリック禁止状態で名称指定でオブジェクト指定
    public void setLock(bool b, string str) {
        setLock(b);
        // An empty name keeps the current selection.
        if (str != string.Empty)
            SetSelectFind(str);
    }

    //  現在のクリック禁止かどうか
    public bool getLock() {
        return m_LockInput;
    }

    public void activeModal(GameObject obj) {
    	activeModal(obj, null);
    }

    public void activeModal(string s) {
        activeModal(GetModal(s), null);
    }

    public void activeModal(string s, GameObject o) {
        activeModal(GetModal(s), o);
    }
    public void activeModal(string s, string o) {
        activeModal(GetModal(s), GetModal(o));
    }
    /// <summary>
    /// Ignores a panel already waiting in the queue and any unregistered object; otherwise blocks
    /// input at once and queues the opening.
    /// </summary>
    public void activeModal(GameObject obj, GameObject robj) {
		
		//	すでに登録済みか調査
		if (m_modalCue.Any (a => a.obj == obj)) {
    	    return;
        }

        if (m_controlList.Contains(obj)) {
	        //	モーダルオープン=クリック禁止
	        setLock(false);

	        // The coroutine object is built now, but its body runs only when ModalUpdater starts
	        // it.
	        m_modalCue.Enqueue(new CueModals(obj, activeModalExec(obj, robj), string.Empty));
	        Debug.Log("activeModal.add= " + obj.name + "/" + robj + "= " + m_modalCue.Count);
		}
    }


    private IEnumerator activeModalExec(GameObject obj, GameObject robj) {
	    m_State = State.Open;
        Debug.Log("activeModal.start= "+m_modalStack.Count);

        // Without robj the current backup selection is saved, to be restored when this panel
        // closes.
        if (robj != null) {
            m_modalButton.Push(robj);
        } else {
            m_modalButton.Push(CoreSystem.coreExpanderEventBase.backupSelectTarget);
        }

        // The new panel becomes both stack top and active object, and its own focusActive setting
        // takes over.
        m_modalStack.Push (avtiveGameObject = obj);
        Debug.Log("activeModalExec= "+obj+"/"+robj+"/"+this.SelectedGameObject);
        setGraphicRaycaster(avtiveGameObject);

        focusActive = avtiveGameObject.GetComponent<ControlBase>().focusActive;

        obj.GetComponent<ControlBase>().OnOpen();
        Debug.Log("activeModal.end= "+avtiveGameObject.name+ " ="+ m_modalStack.Count);
        yield break;
    }


    //  ダイアログクローズ
    public void restorModal() {
        restorModal(avtiveGameObject);
    }

    public void restorModal(string s) {
        var go = GameObject.Find (s);
        restorModal(go);
    }

    /// <summary>
    /// Closes panels from the top down to and including obj, queueing a close for each and, while
    /// panels remain, a reopen of the new top. Example: stack A, B, C with C on top and obj = B
    /// queues close C, reopen B, close B, reopen A, leaving A. Emptying the stack calls resetModal.
    /// </summary>
    public void restorModal(GameObject obj) {
        if (m_controlList.Contains(obj) && m_modalStack.Contains(obj)) {
            while (m_modalStack.Count > 0) {
                var n = m_modalStack.Pop();
                m_modalCue.Enqueue(new CueModals(n, restorModalExec(n), string.Empty));

                if (m_modalStack.Count > 0) {
					//	閉じて、次のモーダルをアクティブにして、再開
                    m_modalCue.Enqueue(new CueModals(m_modalStack.Peek(), reactiveModalExec(m_modalStack.Peek(), m_modalButton.Pop()), string.Empty));
                    Debug.Log("restorModal.add= " + m_modalStack.Count);
				}
                if (n == obj) {
                    break;
                }
            }
            if (m_modalStack.Count == 0) {
                resetModal();
            }
            Debug.Log("m_modalCue.total= " + m_modalCue.Count);
        }
    }

    /// <summary>
    /// Blocks input and calls OnClose; reopening the panel below is left to the next queued step.
    /// </summary>
    private IEnumerator restorModalExec(GameObject obj) {
		Debug.Log ("restorModalExec.start= " + m_modalStack.Count);
		//	次の処理へ
	    m_State = State.Close;
		avtiveGameObject = obj;
		//	モーダルが閉じる=クリク禁止解除
		setLock(false);
		if (avtiveGameObject) {
			//	コントローラーベースのクローズ処理
			avtiveGameObject.GetComponent<ControlBase>().OnClose();
		}

		Debug.Log ("restorModalExec.end");
        yield break;
    }

    /// <summary>
    /// Makes obj active with its raycaster and focus setting, calls OnOpen and selects robj; a null
    /// robj keeps the current selection.
    /// </summary>
    private IEnumerator reactiveModalExec(GameObject obj, GameObject robj) {
		Debug.Log("reactiveModalExec.start= "+obj+"/"+robj+"= "+ m_modalStack.Count);

		m_State = State.Open;

		avtiveGameObject = obj;

		setGraphicRaycaster(avtiveGameObject);

		focusActive = avtiveGameObject.GetComponent<ControlBase>().focusActive;


		avtiveGameObject.GetComponent<ControlBase>().OnOpen();

		//	カーソル選択アイテム設定
		SetSelect(robj);

		Debug.Log("reactiveModalExec.end= " + avtiveGameObject.name + " =" + m_modalStack.Count);
        yield break;
    }

    //	オブジェクト指定
    public void switchModal(string s) {
        var go = GameObject.Find(s);
        switchModal(go, null);
    }

    /// <summary>
    /// Queues closing the top panel, reopening the one under it and opening obj; needs at least two
    /// panels on the stack, since it pops once and then peeks.
    /// </summary>
    public void switchModal(GameObject obj, GameObject robj) {
        if (m_controlList.Contains(obj)) {
            var n = m_modalStack.Pop();

            m_modalCue.Enqueue(new CueModals(n, restorModalExec(n), string.Empty));
            m_modalCue.Enqueue(new CueModals(m_modalStack.Peek(), reactiveModalExec(m_modalStack.Peek(), m_modalButton.Pop()), string.Empty));

            m_modalCue.Enqueue(new CueModals(obj, activeModalExec(obj, robj), string.Empty));
        }
    }

    /// <summary>
    /// Lets ModalUpdater start the next queued step and Update route input again.
    /// </summary>
    public void SetStandby() {
        m_State = State.Standby;
        Debug.Log("SendWaitUnlocked= " + m_State);
    }

    //  ダイアログスタックをすべて削除する
    public void resetModal() {
        // The queue is untouched, so steps already queued still run and may set the active object
        // again.
        m_modalStack.Clear();
        m_modalButton.Clear();
        avtiveGameObject = null;
        Debug.Log("resetModal= " + m_modalStack.Count);
    }
    
	//	プレハブを外部から追加削除する
	public void addModal(GameObject obj) {
        // Registers a panel once, switches off its raycaster, calls OnAddModal immediately and
        // ends any scene-load wait.
        if (!m_controlList.Contains(obj)) {
			m_controlList.Add (obj);
			var raycaster = obj.GetComponent<UnityEngine.UI.GraphicRaycaster> ();
			raycaster.enabled = false;
			var ctl = obj.GetComponent<ControlBase>();
			ctl.OnAddModal ();
			m_sceneLoadWait = 0;
            Debug.Log("addModal(" + obj + ")= " + m_controlList.Count);
        }
    }

    public void delModal(GameObject obj) {
        // Only unregisters; a panel still on the stack stays there.
        if (m_controlList.Contains(obj)) {
            m_controlList.Remove(obj);
            Debug.Log("addModal(" + obj + ")= " + m_controlList.Count);
        }
    }

    public GameObject GetModal(string str) {
        // First registered panel with exactly this name, or null; with duplicate names the HashSet
        // order decides.
        var r = m_controlList.FirstOrDefault((a) => { return (a.name.Equals(str)); });
        Debug.Log("GetModal= " + str +"=>"+r);
        return r;
    }


    /// <summary>
    /// Like activeModal and restorModal by name, but does nothing for an unregistered name.
    /// </summary>
    public void callOpen(string str) {
        var go = m_controlList.FirstOrDefault((a) => { return (a.name.Equals(str)); });
        if (go != null) {
            activeModal(go);
            Debug.Log("callOpen= " + go);
        }
    }

    public void callClose(string str) {
        var go = m_controlList.FirstOrDefault((a) => { return (a.name.Equals(str)); });
        if (go != null) {
            restorModal(go);
            Debug.Log("callClose= " + go);
        }
    }
    /// <summary>
    /// These three forward input to the active panel's ControlBase and do nothing when no panel is
    /// active.
    /// </summary>
    private void callKeyUpdate() {
		if (avtiveGameObject) {
			var ctl = avtiveGameObject.GetComponent<ControlBase>();
	        ctl.OnKeyUpdate();
		}
	}

    private void callRightClick() {
		if (avtiveGameObject) {
			var ctl = avtiveGameObject.GetComponent<ControlBase>();
            ctl.OnRightClick();
		}
		Debug.Log ("callRightClick= " + m_modalStack.Count);
	}

	private void callClick() {
		if (avtiveGameObject) {
			var ctl = avtiveGameObject.GetComponent<ControlBase>();
	        ctl.OnClick();
		}
	}

	//	フルスクリーンチェック
	void FullScreenCheck() {
		// The stored size is truncated to integers; any mismatch reapplies it with the current
		// fullscreen mode, undoing a manual resize on the next frame.
		if (Screen.width != (int)m_ScreenSize.x || Screen.height != (int)m_ScreenSize.y) {
			Screen.SetResolution ((int)m_ScreenSize.x, (int)m_ScreenSize.y, Screen.fullScreen);
		}
	}
}
