// Stand-in for UnityEngine.EventSystems.EventSystem with the work of its standalone input module: selection, keyboard
// navigation and submit from Input each frame, and a stand-in-only pointer move (Point) and click (Click) for the host.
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
		public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }

		GameObject m_CurrentSelected, m_Hovered;
		bool m_SelectionGuard;
		Vector2 m_LastMove;
		int m_MoveCount;
		float m_PrevMoveTime;
		public bool sendNavigationEvents = true;
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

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

		// The input module's keyboard part: axes "Horizontal"/"Vertical" move the selection (what makes the scripts' explicit
		// navigation links work), "Submit" goes to it. A fresh press or a new direction moves at once; a held one repeats
		// after 0.5 s, then every 0.1 s.
		protected virtual void Update()
		{
			if (current != this) return;
			Vector2 mv = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
			bool moved = false;
			if (mv.x == 0f && mv.y == 0f) { m_MoveCount = 0; m_LastMove = mv; }
			else
			{
				bool fresh = mv.x * m_LastMove.x + mv.y * m_LastMove.y <= 0f || Array.Exists(moveKeys, Input.GetButtonDown);
				moved = fresh || Time.time >= m_PrevMoveTime + (m_MoveCount == 1 ? 0.5f : 0.1f) - 1e-4f;
				if (moved) { m_MoveCount = fresh ? 1 : m_MoveCount + 1; m_PrevMoveTime = Time.time; m_LastMove = mv; }
			}
			if (!sendNavigationEvents || m_CurrentSelected == null) return;
			if (moved)
			{
				var ax = new AxisEventData(this);
				ax.moveDir = Math.Abs(mv.x) > Math.Abs(mv.y) ? (mv.x > 0 ? MoveDirection.Right : MoveDirection.Left) : (mv.y > 0 ? MoveDirection.Up : MoveDirection.Down);
				ExecuteEvents.Execute(m_CurrentSelected, ax, ExecuteEvents.moveHandler);
			}
			if (Input.GetButtonDown("Submit")) ExecuteEvents.Execute(m_CurrentSelected, new BaseEventData(this), ExecuteEvents.submitHandler);
		}

		// Whether a pointer over go would hit it (active; its Graphics are raycast targets; no parent CanvasGroup stops
		// raycasts; the nearest Canvas's GraphicRaycaster, if it has one, is enabled).
		static bool IsPointerTarget(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			foreach (var g in go.GetComponents<Graphic>()) if (!g.enabled || !g.raycastTarget) return false;
			bool canvas = true;
			for (var t = go.transform; t != null; t = t.parent)
			{
				var cg = t.GetComponent<CanvasGroup>();
				if (cg != null && cg.enabled && !cg.blocksRaycasts) return false;
				if (canvas && t.GetComponent<Canvas>() != null)
				{
					canvas = false;
					var r = t.GetComponent<GraphicRaycaster>();
					if (r != null && !r.isActiveAndEnabled) return false;
				}
			}
			return true;
		}

		// The pointer moves onto go: exit/enter go to the objects left/entered.
		void Hover(GameObject go, PointerEventData d)
		{
			if (go == m_Hovered) return;
			Transform common = null;
			for (var t = go != null ? go.transform : null; t != null && common == null; t = t.parent)
				for (var o = m_Hovered != null ? m_Hovered.transform : null; o != null; o = o.parent) if (o == t) { common = t; break; }
			for (var t = m_Hovered != null ? m_Hovered.transform : null; t != null && t != common; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
			m_Hovered = go;
			for (var t = go != null ? go.transform : null; t != null && t != common; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
		}

		/// <summary>Stand-in only: the pointer moves onto go (exit from the object it was on, enter on go). False when go is not
		/// a pointer target.</summary>
		public bool Point(GameObject go)
		{
			if (!IsPointerTarget(go)) return false;
			Hover(go, PointerAt(go));
			return true;
		}

		// the left pointer's data over go
		PointerEventData PointerAt(GameObject go)
		{
			return new PointerEventData(this) { button = PointerEventData.InputButton.Left, position = go.transform.position, pointerCurrentRaycast = new RaycastResult { gameObject = go } };
		}

		/// <summary>Stand-in only: press and release the left pointer button over go, as the input module does (enter, down,
		/// select, click). False when go is not a pointer target or no click handler took the click.</summary>
		public bool Click(GameObject go)
		{
			if (!IsPointerTarget(go)) return false;
			var d = PointerAt(go);
			Hover(go, d);
			if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != m_CurrentSelected) SetSelectedGameObject(null, d);
			var press = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
			return press == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) && ExecuteEvents.Execute(press, d, ExecuteEvents.pointerClickHandler);
		}
	}
}
