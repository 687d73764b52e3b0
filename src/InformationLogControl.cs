/*
 * Shows queued messages as a stack of sliding log lines and removes the oldest line once it has
 * timed out. QueueDialog adds text, and Update shows at most one queued message per frame by
 * creating a line from m_LogLine under m_LogLines, but only while no removal is running. When
 * nothing is queued, no line is sliding in and no removal runs, the first line is checked. Once it
 * has timed out, LogTimeOutMotion fades it, scrolls the container up one 24-unit row, destroys it
 * and shifts the remaining lines.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;

public class InformationLogControl : ComponentsBase {
	[SerializeField] GameObject m_LogLine;
	[SerializeField] GameObject 	m_LogLines;
	List<GameObject> Logs = new List<GameObject>();
	public float TimeOut =5.0f;
	public bool isRight;
	System.Collections.IEnumerator coroutine;

	/// <summary>
	/// Shared by every instance: it counts the lines still sliding in, is raised and lowered by
	/// InformationLogHandler, and removal waits for it to reach zero.
	/// </summary>
	public static int moveLogs = 0;

	public override void ResetControlComponents() {
		SetControlComponents();
	}

	public override void SetControlComponents() {
	}

	void Awake () {
		isShow = true;    
		coroutine = null;
	}

	void OnDestroy () {
	}

	void Start () {
	}

	/// <summary>
	/// Stops a leaving line's scroll and puts the container back and destroys every line; a line
	/// still sliding in gives back its count in moveLogs as it is destroyed.
	/// </summary>
	public void ClearLog(){
		if (coroutine != null) StopCoroutine(coroutine);
		coroutine = null;
		isMotion = false;
		m_LogLines.GetComponent<RectTransform>().DOKill();
		m_LogLines.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		//リストを全破棄
		for (int i=0;i<Logs.Count;i++) {
			UnityEngine.GameObject.Destroy(Logs[i]);
		}
		Logs.Clear ();
	}

	/// <summary>
	/// Drops only the messages not yet shown; lines already on screen stay.
	/// </summary>
	public void ClearCue() {
		DialogQueue.Clear ();
	}

	public class DialogQueueData {
		public string text;
		public DialogQueueData(string t) {
			text = t;
		}
	}
	
	public void QueueDialog(string t) {
		DialogQueue.Enqueue (new DialogQueueData(t));
		Debug.Log ("QueueDialog( "+isShow+","+t+")= "+DialogQueue.Count);
	}
	
	public void ShowDialog(DialogQueueData eq) {
		//次のメッセージを表示
		GameObject newLog = Instantiate(m_LogLine) as GameObject;
		newLog.transform.SetParent(m_LogLines.transform);
		// Named by its position at creation, so the first line is "log0"; Logs.Count after the add
		// is passed as the row, which puts that line at row 1.
		newLog.name = "log"+Logs.Count;
		Logs.Add (newLog);
		InformationLogHandler d = newLog.GetComponent<InformationLogHandler> ();
		d.isRight = isRight;
		d.TimeOut = TimeOut;
		d.Show (eq, Logs.Count);
	}
	
	public void LogTimeOut () {
		// Only the oldest line is checked, so lines leave in order; Logs must not be empty, which
		// Update ensures before calling.
		if (coroutine == null && Logs[0].GetComponent<InformationLogHandler>().isTimeOut ) {
			// ClearLog stops the running motion through this stored enumerator.
			coroutine = LogTimeOutMotion ();
			StartCoroutine ( coroutine );
		}
	}
	
	System.Collections.IEnumerator LogTimeOutMotion () {
		//アニメーションが終了していなかったら終了
				if (isMotion) {
						yield break;
				}
		isMotion = true;
		if (Logs.Count>0)Logs[0].GetComponent<InformationLogHandler>().Hide();
		// The container moves up one 24-unit row in 0.3 s while the top line fades, and the wait
		// below matches that length.
		m_LogLines.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,24.0f) ,0.3f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.3f);

		if (Logs.Count>0) {
			Destroy (Logs [0]);
			Logs.RemoveAt (0);
		}

		// Snapping the container back while raising each remaining line by 24 keeps the lines
		// where the scroll left them.
		m_LogLines.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		//リストを押し下げ
		for (int i=0; i<Logs.Count; i++) {
			Logs[i].GetComponent<InformationLogHandler>().SideDown();
		}
		coroutine = null;
		isMotion = false;
		yield break;
	}

	void Update () {
		// Showing waits while a removal runs, because new lines take their row from Logs.Count,
		// which changes when the top line is removed.
		if (DialogQueue.Count > 0 && startCue == true && coroutine == null) {
					DialogQueueData de = DialogQueue.Dequeue ();
					ShowDialog (de);
		}
		else if (Logs.Count > 0 && moveLogs == 0 && coroutine == null) {
			LogTimeOut ();
		}
	}

	public bool startCue = true;

	/// <summary>
	/// FIFO of messages waiting to be shown; setting startCue to false holds them back.
	/// </summary>
	Queue<DialogQueueData> DialogQueue = new Queue<DialogQueueData>();    // Enqueueメソッドでデータを, Dequeueでデータを取り出す

}
