/*
 * Represents one log line. Show stores the message and runs ShowExec, which sizes the line to its
 * text, slides it into its row and, after TimeOut seconds, sets isTimeOut for
 * InformationLogControl to pick up. While sliding in, the line counts itself in the shared
 * moveLogs and sets isMove, which OnDestroy uses to undo that count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;

public class InformationLogHandler : ComponentsBase {
	[SerializeField] Text m_Text;
	public InformationLogControl.DialogQueueData Data;
	public bool isTimeOut;
	public bool isRight;
	public float TimeOut =5.0f;
	bool isMove;
	
	public override void ResetControlComponents() {
		SetControlComponents();
	}
	
	public override void SetControlComponents() {
		m_Text = CheckComponents(m_Text, "Text");
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	
	void Update () {
	}
	
	// A line destroyed while it slides in gives back its count in moveLogs.
	void OnDestroy () {
		if (isMove) InformationLogControl.moveLogs --;
	}
	
	
	public void Show (InformationLogControl.DialogQueueData dl, int c) {
		isTimeOut = false;
		Data = dl;
		StartCoroutine( ShowExec (c) );
	}
	
	public void Hide () {
		isTimeOut = false;
		GetComponent<CanvasGroup>().DOFade(0,0.3f).SetEase (Ease.Linear);
	}
	
	public void SideDown () {
		Vector2 ar = GetComponent<RectTransform>().anchoredPosition;
		// A positive y moves the line up one row to offset the container snapping back down.
		ar.y = ar.y+24.0f;
		GetComponent<RectTransform>().anchoredPosition = ar;
	}
	
	
	System.Collections.IEnumerator ShowExec(int c) {
		InformationLogControl.moveLogs ++;
		isMove = true;
		m_Text.text = Data.text;
		// Waits a frame so the text's size reflects the new string before it is measured.
		yield return new WaitForEndOfFrame();
		// Width is the text width plus 20 and rows are 24 high: text 180 wide at row 2 gives a 200
		// by 24 line at y -48, sliding from x 0 to -200, or from -1480 to -1280 when isRight is
		// set.
		float wh = m_Text.GetComponent<RectTransform>().sizeDelta.x+20;
		float ht = c*-24f;
		float startPos = 0.0f;
		float endPos = -wh;
		if (isRight) {
			startPos = -1280f-wh;
			endPos = -1280f;
		}
		GetComponent<RectTransform>().sizeDelta = new Vector2(wh,24);
		GetComponent<RectTransform>().anchoredPosition = new Vector2(startPos,ht);
		GetComponent<RectTransform>().DOAnchorPos(new Vector2(endPos, ht) ,0.3f, false).SetEase (Ease.OutCubic);
		// Waits a little longer than the 0.3 s slide before releasing moveLogs.
		yield return new WaitForSeconds(0.4f);
		InformationLogControl.moveLogs --;
		isMove = false;
		yield return new WaitForSeconds (TimeOut);
		isTimeOut = true;
	}
}
