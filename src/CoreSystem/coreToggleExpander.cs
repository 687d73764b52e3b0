namespace CoreSystem {

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[AddComponentMenu("Core/Expander/coreToggleExpander")]
[RequireComponent(typeof(Toggle)), DisallowMultipleComponent]
public class coreToggleExpander : coreExpanderBase<Toggle> {

	//=============================================================================
	// ToggleGroup
	//=============================================================================
	/// <summary>
	/// The toggle named toggleName under the group's object; null when none matches.
	/// </summary>
	public static Toggle GetToggle(ToggleGroup group, string toggleName) {
		return coreExpanderEventBase.GetChildComponent<Toggle>(group.gameObject, toggleName);
	}
	/// <summary>
	/// Turns that toggle on; the group turns the others off.
	/// </summary>
	public static void SetToggleGroup(ToggleGroup group, string toggleName) {
		GetToggle(group, toggleName).isOn = true;
	}
}// end of component


}// end of namespace
