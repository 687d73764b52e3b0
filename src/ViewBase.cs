/*
 * Runs a queue of space-separated text commands for a view, one batch per FixedUpdate while
 * execution is on and isStandBy is true. Built-in commands wait, stop or switch input through
 * CoreModalControl; any other goes to the subclass's OnExecCue and counts as running until the
 * subclass calls OnSubCounter or EndSynchronized. When the queue drains, the state returns to
 * StandBy and the callback given to ExecCue is invoked once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public abstract class ViewBase : ComponentsBase {

    public enum ViewStatus {
        StandBy,        //  準備中
        Processing,     //  処理中
        Wait,           //  waitに入っている
    }

    /// <summary>
    /// False pauses cue processing without clearing the queue.
    /// </summary>
    private bool m_isStandBy = true;
    public bool isStandBy { get { return m_isStandBy; } set { m_isStandBy = value; } }
    private ViewStatus m_isState = ViewStatus.StandBy;
    public ViewStatus isState { get { return m_isState; } }
    private Queue<string> m_cueList;
    public Queue<string> cueList {
        get {
            if (null == m_cueList)
                m_cueList = new Queue<string>();
            return m_cueList;
        }
    }
    private bool m_isCueExec = false;
    public bool isCueExec { get { return m_isCueExec; } }
    /// <summary>
    /// Seconds left before the next batch; -1 means wait until WaitReleaser.
    /// </summary>
    private float m_waitCounter = 0;
    /// <summary>
    /// Dispatched commands not yet reported finished; the next batch starts only at zero or below.
    /// </summary>
    private int m_callCounter = 0;
    public UnityAction callback = null;

    protected IEnumerator nowCoroutine;
    protected List<Coroutine> CoroutineList = new List<Coroutine>();

    /// <summary>
    /// Set by waitunlock so WaitReleaser can end that wait.
    /// </summary>
    private bool m_isWait = false;

    public abstract void OnExecCue(string[] tag);

    public abstract void SetInitialize(object obj);

    public abstract void DrawUpdate();

    // Use this for initialization
    void Awake () {
	}

    // Use this for initialization
    void Start () {
	}

    private void Update() {
        UpdateView();
    }

    private void FixedUpdate() {
        if (m_isCueExec && m_isStandBy) {
            ExecCueUpdate();
        }
    }

    protected virtual void UpdateView() {
    }

    public void SetInitialize() {
        SetInitialize(null);
    }

    public void ResetCue() {
        Debug.Log("ViewBase.ResetCue");
        cueList.Clear();
        m_isCueExec = false;
        m_waitCounter = 0;
        m_callCounter = 0;
    }

    public void AddCue(string s) {
        Debug.Log("ViewBase.AddCue= "+s);
        cueList.Enqueue(s);
    }

    public void AddCue(string[] str) {
        foreach (var t in str) {
            AddCue(t);
        }
    }

    /// <summary>
    /// 実行
    /// </summary>
    /// <param name="cb">実行終了時のコールバック</param>
    public void ExecCue(UnityAction cb) {
        Debug.Log("ViewBase.ExecCue= "+cb);
        // Processing begins on a later FixedUpdate, not here.
        callback = cb;
        m_isCueExec = true;
    }

    public void ExecCue() {
        ExecCue(null);
    }

    /// <summary>
    /// Stops only coroutines started through AddCoroutineList.
    /// </summary>
    public void ResetCoroutineList() {
        foreach (var item in CoroutineList) {
            StopCoroutine(item);
        }
        CoroutineList.Clear();
    }

    public void AddCoroutineList(IEnumerator c) {
        CoroutineList.Add(StartCoroutine(c));
    }

    /// <summary>
    /// Execute cue stop. 停止
    /// </summary>
    public void ExecCueStop() {
        // 全てのコルーチンを停止しリストをクリアする
        StopAllCoroutines();
        // tweenの再生を完了させる
        DG.Tweening.DOTween.CompleteAll(false);
        // StopAllCoroutines already stopped them, so only the handles are dropped; the callback is
        // not called and isState is left as is.
        CoroutineList.Clear();
        ResetCue();
    }

    /// <summary>
    /// Normal end of a run: clears the queue and counters, returns to StandBy and calls the
    /// callback when one was given.
    /// </summary>
    protected void ExecCueStopEnd() {
        Debug.Log("ViewBase."+this.gameObject.name+".ExecCueUpdate.End= " + callback);
        m_isCueExec = false;
        ResetCue();
        m_isState = ViewStatus.StandBy;
        if (null != callback) {
            callback();     //  呼び出して終了
        }
    }

    /// <summary>
    /// Keeps the queue and counters.
    /// </summary>
    public void ExecStop() {
        StopAllCoroutines();
    }

    /// <summary>
    /// Splits on single spaces into 20 slots; unused slots stay null, so for "wait" alone tag[1] is
    /// null.
    /// </summary>
    protected string[] GetParse(string s) {
        var t = s.Split (' ');
        var r = new string[20];
        for (var i=0; i < t.Length; i++) {
            if (t[i] != null) {
                r[i] = t[i].Trim ();
            }
        }
        return r;
    }

    protected bool TagCheck(string[] s, string d) {
        return s[0].Equals(d);
    }

    //  現在の実行中コマンドの数を減算して返す
    protected int OnSubCounter() {
        // Post-decrement: returns the count before this command is subtracted.
        return m_callCounter--;
    }

    //  同期終了
    protected int EndSynchronized() {
        Debug.Log("EndSynchronized= " + m_callCounter);
        return m_callCounter--;
    }

    /// <summary>
    /// Wait処理を手動で解除する
    /// </summary>
    public void WaitReleaser() {
        // Ends only a wait started by waitunlock, including its pause form, and also forgets
        // commands still counted as running.
        if (isState == ViewStatus.Wait) {
            if (m_isWait) {
                m_isWait = false;
                m_waitCounter = 0;
                m_callCounter = 0;
            }
        }
    }

    /// <summary>
    /// 指定のタグを実行　実行後は次のコマンドを呼ぶ
    /// </summary>
    protected void ExecCueUpdate() {
        // Checks run in order: running commands block first, then a pause, then a timed wait
        // counting down by frame time and clamped to zero.
        if (m_callCounter > 0) {
            return;
        }
        if (m_waitCounter == -1) {
            return;
        }
        if (m_waitCounter > 0) {
            m_waitCounter -= Time.deltaTime;
            if (m_waitCounter < 0) {
                m_waitCounter = 0;
            }
            return;
        }

        // An empty queue here, including right after a final wait, ends the run.
        if (cueList.Count == 0) {
            ExecCueStopEnd();
            return;
        }

        //	新規状態へ
        Debug.Log("ViewBase."+this.gameObject.name+".ExecCueUpdate= " + cueList.Count);
        m_isState = ViewStatus.Processing;

		// Each batch stops coroutines kept from the previous one and starts with clean counters.
		ResetCoroutineList();
		m_callCounter = 0;
		m_waitCounter = 0;

        // Custom commands run together; the loop stops at the first built-in one. Example: "move
        // a", "move b", "wait 1.5", "fade" dispatches both moves and sets a 1.5-second wait;
        // "fade" starts only after both moves are reported done and the wait has elapsed.
        while (cueList.Count > 0) {
            if (ExecTagPrimitive(cueList)) {
                return;
            }
        }
    }

    //  プリミティブコマンドの処理
    protected virtual bool ExecTagPrimitive(Queue<string> cl) {
        var tag = GetParse(cl.Dequeue());
        Debug.Log("ViewBase." + this.gameObject.name + ".ExecCueUpdate.tag= " + tag[0]);
        switch (tag[0]) {
        case "stop":
            ExecCueStopEnd();
            return true;

        case "wait":    //  waitコマンド　指定秒数待つ　タグ：wait
            // Without a number the wait stays at the zero set before the batch, so it only ends
            // the batch.
            if (tag[1] != null && tag[1] != string.Empty) {
                // float.Parse throws on text that is not a number.
                m_waitCounter = float.Parse(tag[1], System.Globalization.CultureInfo.InvariantCulture);     //  次の処理までの待ち時間
            }
            m_isState = ViewStatus.Wait;
            Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
            return true;

        case "waitunlock":    //  waitコマンド　指定秒数待つ　タグ：waitunlock
            if (tag[1] != null && tag[1] != string.Empty) {
                // "pause" waits with no time limit until WaitReleaser.
                if (tag[1] == "pause") {
                    m_waitCounter = -1;      //  アンロックされるまで待つ
                } else {
                    m_waitCounter = float.Parse(tag[1], System.Globalization.CultureInfo.InvariantCulture);     //  次の処理までの待ち時間
                }
            }
            m_isWait = true;
            m_isState = ViewStatus.Wait;
            Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
            return true;

        case "waitTime":    //  waitコマンド　指定秒数待つ　タグ：waitTime
            m_waitCounter = float.Parse(tag[1], System.Globalization.CultureInfo.InvariantCulture);     //  次の処理までの待ち時間
            m_isState = ViewStatus.Wait;
            Debug.Log("ViewBase.waitTime= " + m_callCounter + " time= " + m_waitCounter);
            return true;

        // Lock blocks input in CoreModalControl; unLock reenables it and selects the object named
        // by the second word; either ends the batch.
        case "Lock":  //  コントローラーにLockコマンドを送る
            CoreModalControl.Instance.setLock(false);
            return true;

        case "unLock": //  コントローラーにunLockコマンドを送る
            CoreModalControl.Instance.setLock(true, tag[1]);
            return true;

        // The command counts as running until the subclass decrements the counter.
        default:
            OnExecCue(tag);
            m_callCounter++;
            return false;
        }
    }
}
