namespace CoreSystem {

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Adds nothing to coreExpanderBase, and a Button can carry only one.
/// </summary>
[AddComponentMenu("Core/Expander/coreButtonExpander")]
[RequireComponent(typeof(Button)), DisallowMultipleComponent]
public class coreButtonExpander : coreExpanderBase<Button> {
}// end of component


}// end of namespace
