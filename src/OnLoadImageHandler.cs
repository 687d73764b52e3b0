using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Releases the sprite reference whenever the object is inactive.
/// </summary>
public class OnLoadImageHandler : MonoBehaviour {
	[SerializeField] Image m_Image;
	[SerializeField] string m_ImageFile;
	[SerializeField] bool  m_clearMode;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeInHierarchy) {
		} else {
			if (m_Image.sprite != null) m_Image.sprite = null;
		}
	} 	
}
