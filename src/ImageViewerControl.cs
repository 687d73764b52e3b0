/*
 * Plays the image names in the static Images array as a slideshow. Each image is loaded from
 * "advEvents/" and faded in over half a second, and a click advances to the next one. A right
 * click returns to "ExtraScene" at once, and advancing past the last image also loads
 * "ExtraScene".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ImageViewerControl : ComponentsBase, IPointerClickHandler {
	[SerializeField] Image m_Image;
	public static string[] Images;
	public int count ;

	public override void ResetControlComponents() {
		m_Image = null;
		SetControlComponents();
	}

	public override void SetControlComponents() {
		m_Image = CheckComponents(m_Image, "Image");
	}

	void Start () {
		m_Image.color = new Color(1,1,1,0);
		count = 0;
		Show();
	} 
	
	void Update () {
	}

	public void Show() {
		m_Image.sprite = binaryLoad.loadPng2Sprite("advEvents/"+Images[count], 0.5f, 0.5f, binaryLoad.LoadType.Auto);
		m_Image.color = new Color(1,1,1,0);
		m_Image.DOFade(1.0f,0.5f).SetEase (Ease.Linear);
	}

	public void Hide() {
		m_Image.DOFade(0.0f,0.5f).SetEase (Ease.Linear).OnComplete(HideEnd);
	}
	
	/// <summary>
	/// Killing any running fade first stops a late tween from touching the next image.
	/// </summary>
	protected void HideEnd() {
		m_Image.DOKill ();
		count++;
		// With three images, count reaching 3 ends the show.
		if (count >= Images.Length) {
			Application.LoadLevel("ExtraScene");
		} else {
			Show();
		}
	}

	#region implemented interfaces
	public void OnPointerClick (PointerEventData eventData) {
		if (eventData.button == PointerEventData.InputButton.Right) {
			Application.LoadLevel("ExtraScene");
		} else {
			// A left or middle click skips the fade-out in Hide and advances at once.
			HideEnd();
		}
	}
	#endregion
}
