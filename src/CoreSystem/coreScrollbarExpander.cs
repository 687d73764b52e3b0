/*
 * Applies the expander's pointer, submit and select event forwarding to a Scrollbar on the same
 * object.
 */
namespace CoreSystem {

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[AddComponentMenu("Core/Expander/coreScrollbarExpander")]
[RequireComponent(typeof(Scrollbar)), DisallowMultipleComponent] 
public class coreScrollbarExpander : coreExpanderBase<Scrollbar> {
	
}
}
