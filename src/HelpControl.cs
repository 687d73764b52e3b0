/*
 * Shows a pop-up that displays help images one at a time. ShowHelp stores the image names, sets
 * the pager to the first page with the last index as its limit, and shows the panel. DataDraw
 * loads the image for the pager's current page. While the panel is shown, a right click made
 * without the left button held is turned into a left click on the hide button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HelpControl : ComponentsBase {
	[SerializeField] PageObject2Handler m_PageObject2;
	[SerializeField] RawImage m_RawImage;
	[SerializeField] GameObject	m_HideButton;
 
	public UnityEvent OnShow;
	public UnityEvent OnHide;
	string[] HelpImages;

	public override void ResetControlComponents() {
		m_PageObject2 = null;  m_RawImage = null; m_HideButton = null;
		SetControlComponents();
	}

	public override void SetControlComponents() {
		m_PageObject2 = CheckComponents(m_PageObject2, "PageObject2");
		m_RawImage = CheckComponents(m_RawImage, "RawImage");
		m_HideButton = CheckGameObjects(m_HideButton, "HideButton");
	}

	void Awake () {
		//位置調整
		GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		// Starts hidden and centred on its anchors, so Show or ShowHelp must be called to display
		// it.
		gameObject.SetActive (false);
		isShow = false;
	}

	void OnDestroy () {

	}
	// Use this for initialization
	void Start () {
	}
	
	public void ShowHelp(string[] lp) {
		HelpImages = lp;
		m_PageObject2.pages = 0;
		// The limit is zero-based, so three names give pageMax 2.
		m_PageObject2.pageMax = HelpImages.Length -1;
		Show();
	}
	
	public void Show () {
		isShow = true;
		DataDraw ();
		gameObject.SetActive (true);
		OnShow.Invoke ();
	}

	public void Hide () {
		gameObject.SetActive (false);
		isShow = false;
		OnHide.Invoke ();
	}
	
	public void DataDraw() {
		// The path is "helpimage/" plus the current page's name plus ".png".
		m_RawImage.texture = binaryLoad.Load<Texture2D> ("helpimage/"+ HelpImages[m_PageObject2.pages] +".png" );
	}
	
	// Update is called once per frame
	void Update () {
		// 右の発火
		if (isShow && !Input.GetMouseButton (0) && Input.GetMouseButtonDown (1)) {
			if (EventSystem.current != null) {
				PointerEventData data = new PointerEventData (EventSystem.current);
				// Sent as a left-button click so the hide button reacts as it does to a normal
				// click.
				data.button = PointerEventData.InputButton.Left;
				ExecuteEvents.Execute (m_HideButton, data, ExecuteEvents.pointerClickHandler);
			}
		}
	}
}
