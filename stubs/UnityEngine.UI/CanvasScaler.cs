// Stand-in for UnityEngine.UI.CanvasScaler (scale settings kept) and GraphicRaycaster (its enabled state decides whether the
// host's pointer reaches the canvas, see EventSystem.IsPointerTarget).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		[SerializeField] ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		[SerializeField] float m_ScaleFactor = 1f, m_ReferencePixelsPerUnit = 100f;
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
		public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
		public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = System.Math.Max(0.01f, value); } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }
		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
	}

	public class GraphicRaycaster : BaseRaycaster
	{
		[SerializeField] bool m_IgnoreReversedGraphics = true;
		public bool ignoreReversedGraphics { get { return m_IgnoreReversedGraphics; } set { m_IgnoreReversedGraphics = value; } }
	}
}
