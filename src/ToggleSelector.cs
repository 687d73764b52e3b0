/*
 * Groups up to ten toggles. Each OnChanged_N is a fixed-index entry point for one toggle's bool
 * event; it stores the state, sets the toggle, and reports a key made of the object name, an
 * underscore and the index, with 1 for on and 0 for off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ToggleSelector : MonoBehaviour {
	public bool[] select ;
	[SerializeField] Toggle[] _toggleButton;
	[SerializeField] Text _HelpText;
	[SerializeField] string _HelpMess;
	[SerializeField] ButtonSelectorEvent _OnChanged;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnHelpSelect(CoreSystem.coreButtonEventData ev) {
		if (_HelpText) {
			_HelpText.text = _HelpMess;
		}
	}
	
	public void OnChanged (int n, bool b) {
		SetSelect (n, b );
		SetChanged(n);
	}

	/// <summary>
	/// These are separate methods because a toggle's Inspector event passes only the bool, so the
	/// index has to be built into the method.
	/// </summary>
	public void OnChanged_0 (bool b) { OnChanged (0, b); }
	public void OnChanged_1 (bool b) { OnChanged (1, b); }
	public void OnChanged_2 (bool b) { OnChanged (2, b); }
	public void OnChanged_3 (bool b) { OnChanged (3, b); }
	public void OnChanged_4 (bool b) { OnChanged (4, b); }
	public void OnChanged_5 (bool b) { OnChanged (5, b); }
	public void OnChanged_6 (bool b) { OnChanged (6, b); }
	public void OnChanged_7 (bool b) { OnChanged (7, b); }
	public void OnChanged_8 (bool b) { OnChanged (8, b); }
	public void OnChanged_9 (bool b) { OnChanged (9, b); }

	public bool GetSelect (int n) {
		return select[n];
	}
	
	public void SetChanged(int n) {
		string key = gameObject.name+"_"+n;
		// For example, an object named "Opt" with toggle 2 turned on reports ("Opt_2", 1).
		float val = select[n] == true ? 1 : 0;
		_OnChanged.Invoke (key, val );
	}
	
	public void SetSelect (int n,bool b) {
		// select and _toggleButton are indexed together, so both need an entry for n.
		select[n] =b;
		_toggleButton[n].isOn = select[n];
	}
}
