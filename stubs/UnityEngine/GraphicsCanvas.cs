// Stand-in for UnityEngine.Canvas and CanvasGroup: settings kept; CanvasGroup's interactable/blocksRaycasts are honoured by
// Selectable.IsInteractable and the host pointer (EventSystems.EventSystem.IsPointerTarget). No rendering.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
		public bool pixelPerfect;
		public int sortingOrder;
		public Camera worldCamera;
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}
}
