namespace CoreSystem {
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

//===========================================================================
public class coreExpanderEventBase : UIBehaviour {
	//=============================================================================
	public static GameObject selectTarget;
    public static GameObject selectTargetDrop;
    public static GameObject backupSelectTarget;

    protected SoundManager5 m_SoundTarget;

    //=============================================================================
    [SerializeField]
    protected bool m_SingleMode = true;

    [SerializeField]
	protected GameObject m_HelperTarget;

    /// <summary>
    /// Saved world position for returning the object; set by SetSnapPos and applied by GetSnapPos.
    /// </summary>
    protected Vector2 m_SnapPos;

    public Vector2 snapPos
    {
        get { return m_SnapPos; }
    }

    public static AudioClip m_OnDefClickSound;
    public static AudioClip m_OnDefEnterSound;
    public static AudioClip m_OnDefExitSound;
    public object DragData
    {
        get;
        set;
    }

    //=============================================================================
    protected override void Awake()
    {
        base.Awake();
        m_SoundTarget = SoundManager5.Instance;
    }

    //=============================================================================
    private void Update()
    {
    }
    public void GetSnapPos()
    {
        transform.position = new Vector2(m_SnapPos.x, m_SnapPos.y);
    }
    public void SetSnapPos()
    {
        m_SnapPos = new Vector2(transform.position.x, transform.position.y);
    }

    /// <summary>
    /// Turns pivot-based position into a bottom-left rect, e.g. position (100, 50), size 40 by 20,
    /// pivot (0.5, 0.5) gives x 80, y 40.
    /// </summary>
    public static Rect GetRectPos(GameObject obj)
    {
        RectTransform rt = obj.GetComponent<RectTransform>();
        Vector2 tp = rt.position;
        Vector2 ap = rt.pivot;
        Rect td = rt.rect;
        Debug.Log("targetsize(" + obj.name + ")= " + tp.x + "," + tp.y + " " + td.width + "," + td.height);
        return new Rect(tp.x - td.width * ap.x, tp.y - td.height * ap.y, td.width, td.height);
    }

    public enum SelectionState
    {

        /// <summary>
        /// The UI object can be selected.
        /// </summary>
        Normal,

        /// <summary>
        /// The UI object is highlighted.
        /// </summary>
        Highlighted,

        /// <summary>
        /// The UI object is pressed.
        /// </summary>
        Pressed,

        /// <summary>
        /// The UI object cannot be selected.
        /// </summary>
        Disabled
    }
    //=============================================================================
    public static T GetChildComponent<T>(GameObject go, string nm) where T : MonoBehaviour
    {

        // get components in self and children
        // Includes go itself and matches by object name; null when none matches.
        return go.GetComponentsInChildren<T>().FirstOrDefault<T>(a => a.name == nm);

    }

}// end of class

}// end of namespace
