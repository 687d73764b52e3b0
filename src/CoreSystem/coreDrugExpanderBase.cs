/*
 * Moves a UI object under the pointer during a left-button drag, but only while the paired
 * expander is active, its selectable is interactable and dragging is enabled. Begin-drag marks
 * this object in the shared static coreExpanderEventBase.selectTarget, which OnDrag and OnEndDrag
 * need to be non-null before they do their work. End-drag records the raycast hit as
 * selectTargetDrop, fires the end listeners, restores the position and clears selectTarget.
 * Listeners can use the GetDropGameObject helpers to test whether the drop landed on one of their
 * candidate objects.
 */
namespace CoreSystem {
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;

//===========================================================================
[RequireComponent(typeof(CanvasGroup))]
public partial class coreDrugExpanderBase<T, X> : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler where T : coreExpanderBase<X> where X : Selectable {
	/// <summary>
	/// Dereferenced in the gate of all three drag callbacks, so it must be assigned before any drag
	/// starts.
	/// </summary>
	[SerializeField] protected T m_ButtonTarget = null;
	/// <summary>
	/// The object that actually moves, which may differ from this object; the CanvasGroup, the
	/// gates and the events belong to this object.
	/// </summary>
	[SerializeField] protected GameObject m_dragTarget;
	/// <summary>
	/// Parent-relative anchoredPosition saved at begin-drag and written back at end-drag when
	/// m_retrunPos is set.
	/// </summary>
	protected Vector2 m_startPos;
	protected Vector2 m_ancPos;
	/// <summary>
	/// Pointer minus target world position at begin-drag; e.g. pointer (400,300) and target
	/// (380,290) give (20,10), so later frames place the target at pointer-(20,10) and the grab
	/// point stays under the cursor.
	/// </summary>
	protected Vector2 m_pointer;
	[SerializeField]
	protected LockType m_dragLockType;
	[SerializeField]
	protected bool m_enableDrag = false;

	/// <summary>
	/// Static, so one value is shared by all instances of the same closed generic type; it names
	/// the object GameObject.Find reparents the target under during a drag.
	/// </summary>
	public static string DrugPlane;
	/// <summary>
	/// Parent captured before any reparenting; at end-drag any DrugPlane other than the empty
	/// string, null included, sets the parent back to this.
	/// </summary>
	protected Transform m_DrugPlaneBack;

	public T ButtonTarget {
		get {
			return m_ButtonTarget;
		}
	}
	public GameObject dragTarget {
		get {
			return m_dragTarget;
		}

		set {
			m_dragTarget = value;
		}
	}

	public LockType dragLockType {
		get {
			return m_dragLockType;
		}

		set {
			m_dragLockType = value;
		}
	}

	[SerializeField]
	protected coreButtonEvent m_OnBeginDrag = new coreButtonEvent();
	[SerializeField]
	protected coreButtonEvent m_OnDrag = new coreButtonEvent();
	[SerializeField]
	protected coreButtonEvent m_OnEndDrag = new coreButtonEvent();
   

	//=============================================================================
	public void AddBeginDrag(UnityAction<coreButtonEventData> ev) {
		m_OnBeginDrag.AddListener(ev); 
	}
	public void RemoveBeginDrag(UnityAction<coreButtonEventData> ev) { 
		m_OnBeginDrag.RemoveListener(ev); 
	}
	/// <summary>
	/// The Set methods replace the whole event object, so listeners added earlier through the
	/// matching Add method are dropped.
	/// </summary>
	public void SetBeginDrag(coreButtonEvent ev) { 
		m_OnBeginDrag = ev; 
	}
	public void AddDrag(UnityAction<coreButtonEventData> ev) { 
		m_OnDrag.AddListener(ev); 
	}
	public void RemoveDrag(UnityAction<coreButtonEventData> ev) { 
		m_OnDrag.RemoveListener(ev); 
	}
	public void SetDrag(coreButtonEvent ev) { 
		m_OnDrag = ev; 
	}
	public void AddEndDrag(UnityAction<coreButtonEventData> ev) { 
		m_OnEndDrag.AddListener(ev); 
	}
	public void RemoveEndDrag(UnityAction<coreButtonEventData> ev) { 
		m_OnEndDrag.RemoveListener(ev); 
	}
	public void SetEndDrag(coreButtonEvent ev) { 
		m_OnEndDrag = ev; 
	}

    [SerializeField]
    private bool m_retrunPos = true;
    public bool enableDrag
    {
        get { return m_enableDrag; }
        set { this.m_enableDrag = value; }
    }
    public bool retrunPos
    {
        get { return m_retrunPos; }
        set { this.m_retrunPos = value; }
    }
    [SerializeField]
    private bool m_CenterPos = false;
    public bool centerPos
    {
        get { return m_CenterPos; }
        set { this.m_CenterPos = value; }
    }

    /// <summary>
    /// Starts a drag under the same gates as OnDrag: records the start position, the pointer offset
    /// and the parent to return to, lifts the object onto DrugPlane when one is named and lets
    /// raycasts pass through it to the drop target.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        if (!m_ButtonTarget.IsActive() || !m_ButtonTarget.ButtonTarget.IsInteractable() || !enableDrag) return;
        coreExpanderEventBase.selectTarget = gameObject;
        m_startPos = m_dragTarget.GetComponent<RectTransform>().anchoredPosition;
        m_pointer = eventData.position - (Vector2)m_dragTarget.transform.position;
        // Must run before the SetParent below, or the drag plane would be recorded as the parent
        // to return to.
        m_DrugPlaneBack = m_dragTarget.transform.parent;
        if (!string.IsNullOrEmpty(DrugPlane)) {
            m_dragTarget.transform.SetParent(GameObject.Find(DrugPlane).transform);
        }
        // Turned back on only in OnEndDrag, and only if its gates pass, so disabling drag mid-drag
        // leaves raycasts blocked off.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        m_OnBeginDrag.Invoke(new coreButtonEventData(gameObject, null, eventData));
    }

    public void OnEndDrag(PointerEventData eventData) {
		if (eventData.button!= PointerEventData.InputButton.Left) return;
		if (!m_ButtonTarget.IsActive() || !m_ButtonTarget.ButtonTarget.IsInteractable() || !enableDrag) return;
		// The block runs whenever the shared selectTarget is non-null, including when another
		// component set it; otherwise only raycasts and selection are restored.
		if (coreExpanderEventBase.selectTarget != null) {
			GameObject go = eventData.pointerCurrentRaycast.gameObject;

            Debug.Log("OnEndDrag= " + coreExpanderEventBase.selectTarget + ":" + eventData.position.x + ","+eventData.position.y + "->"+go);
            coreExpanderEventBase.selectTargetDrop = go;
            if (DrugPlane != "") {
                m_dragTarget.transform.SetParent(m_DrugPlaneBack);
            }
            // Listeners run before the position reset, so they still see the dropped position and
            // the shared selectTarget.
            m_OnEndDrag.Invoke(new coreButtonEventData(coreExpanderEventBase.selectTarget, coreExpanderEventBase.selectTargetDrop, eventData));
            if (m_retrunPos)
            {
                m_dragTarget.GetComponent<RectTransform>().anchoredPosition = m_startPos;
            } else {
                m_dragTarget.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }


            // Clearing it turns later OnDrag calls into no-ops until the next begin-drag.
            coreExpanderEventBase.selectTarget = null;
		}
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		if (EventSystem.current != null) {
			// Clearing the selection and the override sprite lets the button fall back to its base
			// sprite rather than a highlighted or pressed one.
			EventSystem.current.SetSelectedGameObject(null);
			m_ButtonTarget.ButtonTarget.image.overrideSprite = null;
		}
    }

    public void OnDrag(PointerEventData eventData) {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        if (!m_ButtonTarget.IsActive() || !m_ButtonTarget.ButtonTarget.IsInteractable() || !enableDrag) return;
        if (coreExpanderEventBase.selectTarget != null) {
			// Starting from the current world position means an axis the lock leaves untouched
			// keeps its value.
			float px = m_dragTarget.transform.position.x;
			float py = m_dragTarget.transform.position.y; 
			switch (dragLockType) {
			case LockType.none:
				if (m_CenterPos) {
					px = eventData.position.x;
					py = eventData.position.y ;
				} else {
					px = eventData.position.x - m_pointer.x;
					py = eventData.position.y - m_pointer.y;
				}
				break;
			// vertical lets only y follow the pointer; horizontal lets only x follow; none moves
			// both.
			case LockType.vertical:
				if (m_CenterPos) {
					py = eventData.position.y ;
				} else {
					py = eventData.position.y - m_pointer.y;
				}
				break;
			case LockType.horizontal:
				if (m_CenterPos) {
					px = eventData.position.x ;
				} else {
					px = eventData.position.x - m_pointer.x;
				}
				break;
			}

			// Clamps the world position to 0..1280 by 0..720; e.g. pointer x 1300 with offset 10
			// gives px 1290, stored as 1280.
			if (px < 0)	px = 0;
			if (px > 1280) px = 1280;
			if (py < 0)		py = 0;
			if (py > 720) py = 720;

			// The Vector2 converts to a Vector3 with z set to 0.
			m_dragTarget.transform.position = new Vector2(px, py);

			GameObject go = eventData.pointerCurrentRaycast.gameObject;

			// The drop field carries whatever the pointer currently hits, which may be null.
			m_OnDrag.Invoke(new coreButtonEventData(gameObject, go, eventData));
		}
	}

	//=============================================================================
    public enum LockType { none, vertical, horizontal }

    /// <summary>
    /// Returns tar itself when the list holds an element equal to it, otherwise null.
    /// </summary>
    public static GameObject GetDropGameObject(List<GameObject> obj, GameObject tar) {
        return obj.FirstOrDefault(a => a.Equals(tar));
    }
    public static GameObject GetDropGameObject(GameObject[] obj, GameObject tar) {
        return GetDropGameObject(new List<GameObject>(obj), tar);
    }
    public static GameObject GetDropGameObject(GameObject obj, GameObject tar) {
        if (obj.Equals(tar)) {
            return obj;
        } else {
            return null;
        }
    }
    /// <summary>
    /// Same test against the drop object an end-drag or drag event carried.
    /// </summary>
    public static GameObject GetDropGameObject(List<GameObject> obj, coreButtonEventData ev) {
        return obj.FirstOrDefault(a => a.Equals(ev.selectTargetDrop));
    }
    public static GameObject GetDropGameObject(GameObject obj, coreButtonEventData ev) {
        if (obj.Equals(ev.selectTargetDrop)) {
            return obj;
        } else {
            return null;
        }
    }
}


}  // end of namespace
