using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Releases the sprite reference whenever the object is inactive, and loads m_ImageFile again
/// when it becomes active without one.
/// </summary>
public class OnLoadImageHandler : MonoBehaviour {
	[SerializeField] Image m_Image;
	[SerializeField] string m_ImageFile;
	[SerializeField] bool  m_clearMode;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		if (m_Image.sprite == null) binaryLoad.updatePng2Image(m_Image, m_ImageFile, 0.5f, 0.5f, binaryLoad.LoadType.Auto);
	}

	// OnDisable is called when the object is deactivated
	void OnDisable () {
		if(gameObject.activeInHierarchy) {
		} else {
			if (m_Image.sprite != null) m_Image.sprite = null;
		}
	} 	
}
