namespace CoreSystem {

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


//===========================================================================
[AddComponentMenu("Core/Expander/coreDrugExpander")]
[RequireComponent(typeof(CanvasGroup),typeof(coreButtonExpander)), DisallowMultipleComponent]
public class coreDrugExpander : coreDrugExpanderBase<coreButtonExpander,Button>, IBeginDragHandler, IDragHandler, IEndDragHandler {}// end of component

}// end of namespace
