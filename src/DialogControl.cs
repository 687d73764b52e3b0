using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;

/// <summary>
/// Queued message box on the modal named "Dialog". One dialog is open at a time; the next queued
/// one opens after it has closed, so a callback may queue another.
/// </summary>
public class DialogControl : ControlBase {
	public enum Mode {
		Message,		//	message only: closes by itself and answers true
		YesNo
	}

	/// <summary>
	/// Set once the quit goes ahead; CoreModalControl.OnApplicationQuit then lets the quit through.
	/// </summary>
	public static bool Quiting = false;

	[SerializeField] GameObject m_Panel;
	[SerializeField] Text m_MessageText;
	[SerializeField] GameObject m_ButtonPanel;
	[SerializeField] coreButtonExpander m_YesButton;
	[SerializeField] coreButtonExpander m_NoButton;
	/// <summary>
	/// Seconds a Message dialog stays up before it answers.
	/// </summary>
	public float messageWait = 0.5f;

	public class DialogQueueData {
		public string message;
		public UnityAction<bool> callback;
		public Mode mode;
		public GameObject reselect;
		public DialogQueueData(string m, UnityAction<bool> c, Mode md, GameObject r) {
			message = m;
			callback = c;
			mode = md;
			reselect = r;
		}
	}
	Queue<DialogQueueData> DialogQueue = new Queue<DialogQueueData>();
	DialogQueueData m_current;
	bool m_answer;

	void Awake() {
		isShow = false;
		m_Panel.SetActive(false);
	}

	void Start() {
		m_YesButton.AddClick((ev) => { OnAnswer(true); });
		m_NoButton.AddClick((ev) => { OnAnswer(false); });
		CoreModalControl.Instance.addModal(this.gameObject);
	}

	void Update() {
		if (m_current == null && DialogQueue.Count > 0) {
			m_current = DialogQueue.Dequeue();
			CoreModalControl.Instance.activeModal(this.gameObject, m_current.reselect);
		}
	}

	/// <summary>
	/// ';' in the message is a line break; reselect is selected again when the dialog closes.
	/// </summary>
	public void QueueDialog(string message, UnityAction<bool> callback, Mode mode = Mode.Message, GameObject reselect = null) {
		DialogQueue.Enqueue(new DialogQueueData(message, callback, mode, reselect));
		Debug.Log("QueueDialog( " + message + ")= " + DialogQueue.Count);
	}

	public void quitDialog() {
		if (gameDatas.Instance.optoinData.defaultOption.quitDialog) {
			QueueDialog("ゲームを終了しますか?", (bool b) => {
				if (b) {
					Quiting = true;
					Application.Quit();
				}
			}, Mode.YesNo);
		} else {
			Quiting = true;
			Application.Quit();
		}
	}

	public void OnAnswer(bool b) {
		m_answer = b;
		CoreModalControl.Instance.restorModal(this.gameObject);
	}

	IEnumerator MessageWait() {
		yield return new WaitForSeconds(messageWait);
		OnAnswer(true);
	}

	public override void OnOpen() {
		isShow = true;
		m_MessageText.text = m_current.message.Replace(";", "\n");
		m_ButtonPanel.SetActive(m_current.mode == Mode.YesNo);
		m_Panel.SetActive(true);
		if (m_current.mode == Mode.YesNo) {
			OnUnlockInputFirst(m_YesButton.gameObject);
		} else {
			//	no buttons: input stays locked until it closes
			OnlockInput();
			StartCoroutine(MessageWait());
		}
		EndModelEvent();
	}

	public override void OnClose() {
		isShow = false;
		m_Panel.SetActive(false);
		EndModelEvent();
		var d = m_current;
		m_current = null;
		d.callback(m_answer);
	}

	public override void OnKeyUpdate() {
	}
	public override void OnRightClick() {
		if (m_current != null && m_current.mode == Mode.YesNo) {
			CoreModalControl.ExecuteEventClick(m_NoButton.gameObject);
		}
	}
}
