/*
 * Implements a left/right option selector. OnLeft and OnRight step select and wrap it through
 * SetSelect, which highlights the matching mark image and shows the option text. They then report
 * the object's name and the new index through _OnChanged. Mark images beyond the number of option
 * texts are hidden at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Serializable so that listeners wired in the Inspector receive a name and a value; the other
/// selector components use this same event type.
/// </summary>
[System.Serializable]
public class ButtonSelectorEvent : UnityEngine.Events.UnityEvent<string, float>{}

public class SideSelector : MonoBehaviour {
	[SerializeField] string[] _textSelect;
	[SerializeField] Image[] _subSelect;
	[SerializeField] GameObject _leftButton;
	[SerializeField] GameObject _rightButton;
	[SerializeField] Text _ButtonText;
	[SerializeField] Text _HelpText;
	[SerializeField] string _HelpMess;
	[SerializeField] ButtonSelectorEvent _OnChanged;
	[SerializeField] UnityEngine.UI.Selectable _Button;
	public UnityEngine.UI.Selectable Button {
		get { return _Button;}
	}
	public int select;
	// Use this for initialization
	void Start () {
		for (int i=0; i<_subSelect.Length;i++ ) {
			if (i < _textSelect.Length)_subSelect[i].gameObject.SetActive(true);
			else	_subSelect[i].gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Greys every mark and then brightens only the chosen one, so n must be a valid mark index.
	/// </summary>
	public void SetSelectMark(int n) {
		for (int i=0; i<_subSelect.Length;i++ ) {
			_subSelect[i].color = new Color (0.5f, 0.5f, 0.5f, 0.8f);
		}
		_subSelect[n].color = new Color (1.0f, 1.0f, 1.0f, 0.8f);
	}
	
	public void OnLeft () {
		select--;
		SetSelect (select);
		SetChanged();
	}
	
	public void OnRight () {
		select++;
		SetSelect (select);
		SetChanged();
	}
	
	
	public void OnHelpSelect(CoreSystem.coreButtonEventData ev) {
		if (_HelpText) {
			_HelpText.text = _HelpMess;
		}
	}
	
	public void SetChanged() {
		_OnChanged.Invoke (gameObject.name, select);
	}
	
	public bool GetSelectBool () {
		return select>0;
	}
	
	public int GetSelect () {
		return select;
	}
	
	public void SetSelect (bool n) {
		// Maps true to option 1 and false to option 0, matching GetSelectBool.
		if (n) SetSelect (1);
		else SetSelect (0);
	}
	
	/// <summary>
	/// Updates the display without raising _OnChanged; only OnLeft and OnRight report the change.
	/// </summary>
	public void SetSelect (int n) {
		select =n;
		// Wraps by one step only: with three options, 3 becomes 0 and -1 becomes 2, but 5 also
		// becomes 0.
		if (select < 0) {
			select = _textSelect.Length-1; 
		} else if (select > _textSelect.Length - 1) {
			select = 0;
		}
		
		SetSelectMark(select);
		_ButtonText.text = _textSelect[select];
	}
}
