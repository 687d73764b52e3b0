// Stand-in for UnityEngine.UI Graphic, MaskableGraphic, Text, Image and RawImage: they hold what they would draw (no rendering).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
		public virtual void SetNativeSize() { }
		protected void SetSize(float w, float h) { var rt = rectTransform; if (rt != null) rt.sizeDelta = new Vector2(w, h); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_FontSize = 14;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		Sprite m_OverrideSprite;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		// The sprite shown: the override when set, else sprite.
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = System.Math.Max(0f, System.Math.Min(1f, value)); } }
		/// <summary>
		/// Sets sizeDelta to the sprite rect in pixels as it stands, whereas Unity's
		/// Image.SetNativeSize divides that size by the image's pixelsPerUnit and first sets
		/// anchorMax to anchorMin.
		/// </summary>
		public override void SetNativeSize() { var s = overrideSprite; if (s != null) SetSize(s.rect.width, s.rect.height); }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	}
}
