// Stand-in for UnityEngine.Canvas and CanvasGroup: settings kept; CanvasGroup's blocksRaycasts is honoured by the host pointer
// (EventSystems.EventSystem.IsPointerTarget). No rendering.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public bool pixelPerfect;
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
		public bool blocksRaycasts = true;
	}
}
