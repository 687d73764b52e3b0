/*
 * Works as the same wrapping left/right selector as SideSelector, but marks the choice by
 * colouring the button text from _colorSelect instead of using mark images. OnLeft and OnRight
 * update the choice and then report the name and index through _OnChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SideSelectorButton : MonoBehaviour {
	[SerializeField] string[] _textSelect;
	[SerializeField] Color[] _colorSelect;
	[SerializeField] Text _ButtonText;
	[SerializeField] Text _HelpText;
	[SerializeField] string _HelpMess;
	[SerializeField] ButtonSelectorEvent _OnChanged;
	[SerializeField] [CheckComponent("Button")] UnityEngine.UI.Selectable _Button;
	public UnityEngine.UI.Selectable Button {
		get { return _Button;}
	}
	public int select;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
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
		if (n) SetSelect (1);
		else SetSelect (0);
	}
	
	public void SetSelect (int n) {
		select =n;
		// With four options, -1 wraps to 3 and 4 wraps to 0, and any value past the end becomes 0.
		if (select < 0) {
			select = _textSelect.Length-1; 
		} else if (select > _textSelect.Length - 1) {
			select = 0;
		}

		_ButtonText.text = _textSelect[select];
		// _colorSelect needs an entry for every option text, indexed the same way.
		_ButtonText.color = _colorSelect[select];
	}
}
