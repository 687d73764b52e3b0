/*
 * Connects a slider to the shared name/value event: OnChanged stores the value, writes it back to
 * the slider and reports the object's name and value through _OnChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SliderSelector : MonoBehaviour {
	[SerializeField] Slider _sliderButton;
	[SerializeField] Text _HelpText;
	[SerializeField] string _HelpMess;
	[SerializeField] ButtonSelectorEvent _OnChanged;
	public float select;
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
	
	public void OnChanged (float  f) {
		SetSelect (f );
		SetChanged();
	}

	public void SetChanged() {
		_OnChanged.Invoke (gameObject.name, select);
	}
	
	public float GetSelect () {
		return select;
	}
	
	public void SetSelect (float f) {
		select = f;
		// Assigning Slider.value raises the slider's own onValueChanged when the value differs.
		_sliderButton.value = select;
	}
}
