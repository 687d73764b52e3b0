// Stand-in for UnityEngine.EventSystems.EventSystem with the work of its standalone input module: selection, keyboard
// navigation/submit/cancel from Input each frame, and stand-in-only pointer helpers (Click, Hover, Drag) for the host.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();
		static EventSystem() { Engine.OnReset += systems.Clear; }
		static readonly string[] moveKeys = { "Left", "LeftArrow", "Right", "RightArrow", "Up", "UpArrow", "Down", "DownArrow" };
		public static EventSystem current
		{
			get { return systems.Count > 0 ? systems[0] : null; }
			set { if (systems.Remove(value)) systems.Insert(0, value); }
		}

		GameObject m_CurrentSelected, m_Hovered;
		bool m_SelectionGuard;
		Vector2 m_LastMove;
		int m_MoveCount;
		float m_PrevMoveTime;
		public bool sendNavigationEvents = true;
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }

		protected override void OnEnable() { systems.Add(this); }
		protected override void OnDisable() { systems.Remove(this); }
		public void UpdateModules() { }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard) { Debug.LogError("Attempting to select " + selected + "while already selecting an object."); return; }
			m_SelectionGuard = true;
			if (selected != m_CurrentSelected)
			{
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			m_SelectionGuard = false;
		}

		// The input module's keyboard part: axes "Horizontal"/"Vertical" move the selection, "Submit"/"Cancel" go to it.
		protected virtual void Update()
		{
			if (current != this) return;
			Vector2 mv = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
			// A fresh press or a new direction moves at once; a held direction repeats after 0.5 s, then every 0.1 s.
			bool moved = false;
			if (mv.x == 0f && mv.y == 0f) { m_MoveCount = 0; m_LastMove = mv; }
			else
			{
				bool similar = mv.x * m_LastMove.x + mv.y * m_LastMove.y > 0f;
				bool fresh = !similar || Array.Exists(moveKeys, Input.GetButtonDown);
				moved = fresh || Time.time >= m_PrevMoveTime + (m_MoveCount == 1 ? 0.5f : 0.1f) - 1e-4f;
				if (moved) { if (fresh) m_MoveCount = 0; m_MoveCount++; m_PrevMoveTime = Time.time; m_LastMove = mv; }
			}
			if (!sendNavigationEvents) return;
			if (m_CurrentSelected == null && firstSelectedGameObject != null && (moved || Input.GetButtonDown("Submit"))) { SetSelectedGameObject(firstSelectedGameObject); return; }
			if (m_CurrentSelected == null) return;
			if (moved)
			{
				var ax = new AxisEventData(this) { moveVector = mv };
				ax.moveDir = Math.Abs(mv.x) > Math.Abs(mv.y) ? (mv.x > 0 ? MoveDirection.Right : MoveDirection.Left) : (mv.y > 0 ? MoveDirection.Up : MoveDirection.Down);
				ExecuteEvents.Execute(m_CurrentSelected, ax, ExecuteEvents.moveHandler);
				if (ax.used) return;
			}
			var data = new BaseEventData(this);
			if (Input.GetButtonDown("Submit")) ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.submitHandler);
			if (Input.GetButtonDown("Cancel") && !data.used) ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.cancelHandler);
		}

		/// <summary>Stand-in only: whether a pointer over go would hit it (active; its Graphics are raycast targets; no parent
		/// CanvasGroup stops raycasts; the nearest Canvas's GraphicRaycaster, if it has one, is enabled).</summary>
		public static bool IsPointerTarget(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			foreach (var g in go.GetComponents<Graphic>()) if (!g.enabled || !g.raycastTarget) return false;
			bool groups = true, canvas = true;
			for (var t = go.transform; t != null; t = t.parent)
			{
				var cg = t.GetComponent<CanvasGroup>();
				if (groups && cg != null && cg.enabled) { if (!cg.blocksRaycasts) return false; if (cg.ignoreParentGroups) groups = false; }
				if (canvas && t.GetComponent<Canvas>() != null)
				{
					canvas = false;
					var r = t.GetComponent<GraphicRaycaster>();
					if (r != null && !r.isActiveAndEnabled) return false;
				}
			}
			return true;
		}

		PointerEventData NewPointer(GameObject go, PointerEventData.InputButton button, Vector2? position)
		{
			Vector2 pos = position ?? (go != null ? (Vector2)go.transform.position : Vector2.zero);
			var hit = new RaycastResult { gameObject = go, screenPosition = pos };
			return new PointerEventData(this) { button = button, pointerId = -1 - (int)button, position = pos, pressPosition = pos,
				pointerCurrentRaycast = hit, pointerPressRaycast = hit, pointerEnter = m_Hovered, clickCount = 1, clickTime = Time.time };
		}

		/// <summary>Stand-in only: the host pointer moves onto go (null: off everything); exit/enter go to the objects left/entered.</summary>
		public void Hover(GameObject go) { Hover(go, NewPointer(go, PointerEventData.InputButton.Left, null)); }
		void Hover(GameObject go, PointerEventData d)
		{
			if (go == m_Hovered) return;
			Transform common = null;
			for (var t = go != null ? go.transform : null; t != null && common == null; t = t.parent)
				for (var o = m_Hovered != null ? m_Hovered.transform : null; o != null; o = o.parent) if (o == t) { common = t; break; }
			for (var t = m_Hovered != null ? m_Hovered.transform : null; t != null && t != common; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
			m_Hovered = go;
			d.pointerEnter = go;
			for (var t = go != null ? go.transform : null; t != null && t != common; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
		}

		PointerEventData Press(GameObject go, PointerEventData.InputButton button, Vector2? position)
		{
			var d = NewPointer(go, button, position);
			Hover(go, d);
			d.eligibleForClick = true;
			if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != m_CurrentSelected) SetSelectedGameObject(null, d);
			d.pointerPress = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
			d.rawPointerPress = go;
			return d;
		}

		/// <summary>Stand-in only: press and release a pointer button over go, as the input module does (enter, down, select, up,
		/// click). False when go is not a pointer target or no click handler took the click.</summary>
		public bool Click(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left, Vector2? position = null)
		{
			if (!IsPointerTarget(go)) return false;
			var d = Press(go, button, position);
			ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
			return d.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) && ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerClickHandler);
		}

		/// <summary>Stand-in only: press on go at from, drag to `to` and release over dropOn (begin drag, drag, up, drop, end drag).</summary>
		public bool Drag(GameObject go, Vector2 from, Vector2 to, GameObject dropOn = null)
		{
			if (!IsPointerTarget(go)) return false;
			var d = Press(go, PointerEventData.InputButton.Left, from);
			d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
			if (d.pointerDrag == null) { ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler); return false; }
			ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
			d.dragging = true;
			d.eligibleForClick = false;
			d.delta = new Vector2(to.x - from.x, to.y - from.y);
			d.position = to;
			d.pointerCurrentRaycast = new RaycastResult { gameObject = dropOn, screenPosition = to };
			ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
			ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
			ExecuteEvents.ExecuteHierarchy(dropOn, d, ExecuteEvents.dropHandler);
			ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
			Hover(dropOn, d);
			return true;
		}
	}
}
