/*
 * Holds a current page and a last page index for a pager and copies both into the "pageText" value
 * display in any frame where they differ. pageMove steps or jumps the page, keeps it between 0 and
 * pageMax, and reports both values through m_OnClick.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class PageObjectHandler : ComponentsBase {
	[SerializeField] CoreSystem.valueControl pageText;
	public int pages;
	public int pageMax;

	public override void ResetControlComponents() {
		pageText = null;
		SetControlComponents();
	}
	
	public override void SetControlComponents() {
		pageText 	= CheckComponents(pageText, "pageText");
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (pageText.value1 != pages || pageText.max1 != pageMax) pageText.Set(pages, pageMax);
	}

	public void SetPage(int n, int m) {
		pages = n;
		pageMax = m;
	}
	
	[System.Serializable]
	public class PageObjectEvent : UnityEvent<int, int> {}
	public PageObjectEvent m_OnClick = new PageObjectEvent();

	public void pageMove(int n) {
 		// リミットを超えている場合リセットする
		if (-999 < n && n < 999) {
			pages = pages + n;
			if (pages < 0) pages = 0;
			if (pages > pageMax) pages = pageMax;
		} else {
			if (n > 0 ) { pages = pageMax;
			} else { pages = 0;}
		}
		//イベントに通知
		m_OnClick.Invoke (pages, pageMax );
	}
}
