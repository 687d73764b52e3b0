/*
 * Gives UI scripts shortcuts to components on the same object and to shared singletons. Each
 * component property calls GetComponent on first access, stores the result in its field and
 * returns that stored value afterwards. The event system, sound manager and modal controller are
 * read from their static accessors on every access.
 */
using UnityEngine;
using CoreSystem;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameObjectHelper : MonoBehaviour {

	public Vector2 storPosition { get; set; }

	/// <summary>
	/// Follows whichever EventSystem is current at the time of access, not the one present at
	/// startup.
	/// </summary>
	public EventSystem eventSystem { get { return EventSystem.current; } }

    private CanvasGroup m_canvasGroup;
    public CanvasGroup canvasGroup {
        get {
            m_canvasGroup = m_canvasGroup ?? GetComponent<CanvasGroup>();
            return m_canvasGroup;
        }
    }

	private RectTransform m_rectTransform;
	public RectTransform rectTransform {
		get {
			m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();
			return m_rectTransform;
		}
	}

	public SoundManager5 soundManager { get { return SoundManager5.Instance; } }

    private UnityEngine.UI.GraphicRaycaster m_raphicRaycaster;
    public UnityEngine.UI.GraphicRaycaster graphicRaycaster {
        get {
            m_raphicRaycaster = m_raphicRaycaster ?? GetComponent<UnityEngine.UI.GraphicRaycaster> ();
            return m_raphicRaycaster;
        }
    }

    private UnityEngine.SpriteRenderer m_spriteRenderer;
    public SpriteRenderer spriteRenderer {
        get {
            m_spriteRenderer = m_spriteRenderer ?? GetComponent<SpriteRenderer>();
            return m_spriteRenderer;
        }
    }

    private UnityEngine.UI.Text m_text;
    public Text text {
        get {
            m_text = m_text ?? GetComponent<Text>();
            return m_text;
        }
    }

    private UnityEngine.UI.Image m_image;
    public Image image {
        get {
            m_image = m_image ?? GetComponent<Image>();
            return m_image;
        }
    }

	public CoreModalControl modalControl { get { return CoreModalControl.Instance; } }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
