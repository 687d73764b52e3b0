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
	/// The toggle named toggleName under the group's object, hidden ones included (a panel's OnDisable
	/// sets its toggles after they are hidden); null when none matches.
	/// </summary>
	public static Toggle GetToggle(ToggleGroup group, string toggleName) {
		return System.Array.Find(group.GetComponentsInChildren<Toggle>(true), t => t.name == toggleName);
	}
	/// <summary>
	/// Turns that toggle on; the group turns the others off.
	/// </summary>
	public static void SetToggleGroup(ToggleGroup group, string toggleName) {
		GetToggle(group, toggleName).isOn = true;
	}
}// end of component


}// end of namespace
