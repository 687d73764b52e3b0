// Stand-in for UnityEngine.UI.Selectable with Navigation, ColorBlock and SpriteState: interactable state (own flag),
// selection on pointer down, move navigation to the nearest selectable in the direction (automatic mode) or along the links
// (explicit mode).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// Automatic (the default) moves to the nearest selectable in the direction; Explicit follows the links, which the scripts
	// write and a scene switches on.
	public struct Navigation
	{
		public enum Mode { Automatic, Explicit }
		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
	}

	// No scene gives state sprites; the scripts read them.
	public struct SpriteState
	{
		public Sprite highlightedSprite { get; }
		public Sprite pressedSprite { get; }
		public Sprite disabledSprite { get; }
	}

	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler
	{
		static readonly List<Selectable> s_List = new List<Selectable>();
		static Selectable() { Engine.OnReset += s_List.Clear; }

		[SerializeField] Navigation m_Navigation;
		[SerializeField] ColorBlock m_Colors = new ColorBlock { normalColor = Color.white };
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		public SpriteState spriteState { get { return m_SpriteState; } }
		public Image image { get { return m_TargetGraphic as Image; } }
		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) EventSystem.current.SetSelectedGameObject(null);
			}
		}

		public virtual bool IsInteractable() { return m_Interactable; }

		protected override void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
		protected override void OnEnable() { s_List.Add(this); }
		protected override void OnDisable() { s_List.Remove(this); }

		// Nearest active, interactable selectable whose centre lies in direction dir (score: dot / squared distance).
		Selectable FindSelectable(float x, float y)
		{
			Vector3 p = transform.position;
			float best = 0f;
			Selectable found = null;
			foreach (var s in s_List)
			{
				if (s == this || s == null || !s.IsInteractable()) continue;
				Vector3 q = s.transform.position;
				float dx = q.x - p.x, dy = q.y - p.y, dot = dx * x + dy * y, sq = dx * dx + dy * dy;
				if (dot <= 0 || sq <= 0) continue;
				if (dot / sq > best) { best = dot / sq; found = s; }
			}
			return found;
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			var d = eventData.moveDir;
			var n = m_Navigation;
			var s = n.mode == Navigation.Mode.Explicit ? (d == MoveDirection.Up ? n.selectOnUp : d == MoveDirection.Down ? n.selectOnDown : d == MoveDirection.Left ? n.selectOnLeft : n.selectOnRight) : FindSelectable(d == MoveDirection.Left ? -1f : d == MoveDirection.Right ? 1f : 0f, d == MoveDirection.Down ? -1f : d == MoveDirection.Up ? 1f : 0f);
			if (s != null && s.IsActive()) eventData.selectedObject = s.gameObject;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}
	}
}
