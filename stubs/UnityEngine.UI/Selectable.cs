// Stand-in for UnityEngine.UI.Selectable with Navigation, ColorBlock and SpriteState: interactable state (own flag and parent
// CanvasGroups), selection on pointer down, move navigation (explicit links, or nearest selectable in the direction), sprite swap.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		[System.Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }
		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
			pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f }; } }
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }
		static readonly List<Selectable> s_List = new List<Selectable>();
		static Selectable() { Engine.OnReset += s_List.Clear; }

		[SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		bool isPointerInside, isPointerDown, hasSelection;

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public Transition transition { get { return m_Transition; } set { m_Transition = value; UpdateState(); } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; UpdateState(); } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) EventSystem.current.SetSelectedGameObject(null);
				UpdateState();
			}
		}

		// Own flag, and no enabled CanvasGroup above (up to one that ignores parent groups) turns interaction off.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) continue;
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) return true;
				}
			return true;
		}

		protected override void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
		protected override void OnEnable() { s_List.Add(this); UpdateState(); }
		protected override void OnDisable() { s_List.Remove(this); isPointerInside = isPointerDown = hasSelection = false; UpdateState(); }

		protected SelectionState currentSelectionState
		{
			get { return !IsInteractable() ? SelectionState.Disabled : isPointerDown && isPointerInside ? SelectionState.Pressed : hasSelection || isPointerInside ? SelectionState.Highlighted : SelectionState.Normal; }
		}
		// Sprite swap shows the state's sprite through image.overrideSprite (none for Normal).
		void UpdateState()
		{
			if (m_Transition != Transition.SpriteSwap || image == null) return;
			switch (currentSelectionState)
			{
				case SelectionState.Normal: image.overrideSprite = null; break;
				case SelectionState.Highlighted: image.overrideSprite = m_SpriteState.highlightedSprite; break;
				case SelectionState.Pressed: image.overrideSprite = m_SpriteState.pressedSprite; break;
				case SelectionState.Disabled: image.overrideSprite = m_SpriteState.disabledSprite; break;
			}
		}

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		// Nearest active, interactable selectable whose centre lies in direction dir (score: dot / squared distance).
		public Selectable FindSelectable(Vector3 dir)
		{
			Vector3 p = transform.position;
			float best = 0f;
			Selectable found = null;
			foreach (var s in s_List)
			{
				if (s == this || s == null || !s.IsInteractable() || s.navigation.mode == Navigation.Mode.None) continue;
				Vector3 q = s.transform.position;
				float dx = q.x - p.x, dy = q.y - p.y, dot = dx * dir.x + dy * dir.y, sq = dx * dx + dy * dy;
				if (dot <= 0 || sq <= 0) continue;
				if (dot / sq > best) { best = dot / sq; found = s; }
			}
			return found;
		}
		Selectable Find(Selectable explicitTarget, Navigation.Mode axis, float x, float y)
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit) return explicitTarget;
			return (m_Navigation.mode & axis) != 0 ? FindSelectable(new Vector3(x, y, 0f)) : null;
		}
		public virtual Selectable FindSelectableOnLeft() { return Find(m_Navigation.selectOnLeft, Navigation.Mode.Horizontal, -1f, 0f); }
		public virtual Selectable FindSelectableOnRight() { return Find(m_Navigation.selectOnRight, Navigation.Mode.Horizontal, 1f, 0f); }
		public virtual Selectable FindSelectableOnUp() { return Find(m_Navigation.selectOnUp, Navigation.Mode.Vertical, 0f, 1f); }
		public virtual Selectable FindSelectableOnDown() { return Find(m_Navigation.selectOnDown, Navigation.Mode.Vertical, 0f, -1f); }

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable s = null;
			switch (eventData.moveDir)
			{
				case MoveDirection.Left: s = FindSelectableOnLeft(); break;
				case MoveDirection.Right: s = FindSelectableOnRight(); break;
				case MoveDirection.Up: s = FindSelectableOnUp(); break;
				case MoveDirection.Down: s = FindSelectableOnDown(); break;
			}
			if (s != null && s.IsActive()) eventData.selectedObject = s.gameObject;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
			UpdateState();
		}
		public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button != PointerEventData.InputButton.Left) return; isPointerDown = false; UpdateState(); }
		public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; UpdateState(); }
		public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; UpdateState(); }
		public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; UpdateState(); }
		public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; UpdateState(); }
	}
}
