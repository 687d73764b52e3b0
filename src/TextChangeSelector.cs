using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TextChangeSelector : MonoBehaviour {
	[SerializeField] Text _ButtonText;
	/// <summary>
	/// Format string receives the float, e.g. 1.25 shows as "1.3秒".
	/// </summary>
	[SerializeField] string _Text = "{0:0.0}秒";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnChanged (float  f) {
		_ButtonText.text = string.Format (_Text, f );
	}
}
