/*
 * Applies the expander's event forwarding to a Slider and overrides the reset defaults so click,
 * enter and exit all start disabled, whereas the base enables click.
 */
namespace CoreSystem {

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[AddComponentMenu("Core/Expander/coreSliderExpander")]
[RequireComponent(typeof(Slider)), DisallowMultipleComponent] 
public class coreSliderExpander : coreExpanderBase<Slider> {
	
	//=============================================================================
	// Slider
	//=============================================================================
	public override void ResetControlComponents() {
		m_enableClick = false;
		m_enableEnter = false;
		m_enableExit = false;
	}
}// end of component


}// end of namespace
