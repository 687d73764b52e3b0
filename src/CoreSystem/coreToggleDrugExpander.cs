namespace CoreSystem {

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


//===========================================================================
[AddComponentMenu("Core/Expander/coreToggleDrugExpander")]
[RequireComponent(typeof(CanvasGroup),typeof(coreToggleExpander)), DisallowMultipleComponent]
public class coreToggleDrugExpander : coreDrugExpanderBase<coreToggleExpander,Toggle>, IBeginDragHandler, IDragHandler, IEndDragHandler {}// end of component

}// end of namespace
