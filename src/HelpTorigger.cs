/*
 * Button hook that opens the linked help panel with this object's list of image names.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpTorigger : MonoBehaviour {
	[SerializeField] HelpControl m_HelpControl;
	public string[] imageList;
	
	public void onShowHelp() {
		m_HelpControl.ShowHelp (imageList);
	}
}
