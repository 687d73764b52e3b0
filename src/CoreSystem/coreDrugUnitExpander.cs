namespace CoreSystem {

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Adds nothing beyond coreDrugExpander; the attribute makes sure a Button is present.
/// </summary>
[RequireComponent(typeof(Button))]
public class coreDrugUnitExpander : coreDrugExpander {}	// end of component
}  // end of namespace
