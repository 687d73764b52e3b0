/*
 * Carries the object an event came from, an optional drop object and the pointer data to listeners
 * through coreButtonEvent, a serializable UnityEvent of that payload, while coreRightButtonEvent
 * passes the raw pointer data alone. Both constructors clear first, so fields not given stay null.
 */
namespace CoreSystem {

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

//===========================================================================
public class coreButtonEventData {
	public GameObject selectTarget;
	public GameObject selectTargetDrop;
	public PointerEventData eventData;

	public coreButtonEventData() {
		Clear();
	}
	/// <summary>
	/// droptarget is null for begin-drag, click and select events and holds the raycast hit for
	/// drag and end-drag.
	/// </summary>
	public coreButtonEventData(GameObject target, GameObject droptarget, PointerEventData ev) {
		Clear();
		selectTarget = target;
		selectTargetDrop = droptarget;
		eventData = ev;
	}
	public void Clear() {
		selectTarget = null;
		selectTargetDrop = null;
		eventData = null;
	}
}

//===========================================================================
[System.Serializable]
public class coreButtonEvent : UnityEvent<coreButtonEventData> {
}

//===========================================================================
[System.Serializable]
public class coreRightButtonEvent : UnityEvent<PointerEventData> {
}

}// end of namespace
