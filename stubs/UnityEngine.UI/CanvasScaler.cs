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
		public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
		public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = System.Math.Max(0.01f, value); } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }
	}

	public class GraphicRaycaster : BaseRaycaster { }
}
