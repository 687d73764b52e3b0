/*
 * Forwards pointer, submit, select and deselect callbacks of a UI Selectable of type T to
 * serializable coreButtonEvent lists, with per-event enable flags, optional sounds through the
 * sound manager and a ClickLock. Click, enter and exit share PointerEvent. Submit invokes its own
 * event only when it has inspector-set listeners and otherwise takes the click path. Select
 * records this object in the shared static selectTarget and backupSelectTarget, or with m_Defocus
 * hands selection back to the backup. SetButtonState and SetButtonDisable set the shown sprite
 * through Image.overrideSprite.
 */
namespace CoreSystem
{
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

//===========================================================================
public partial class coreExpanderBase<T> : coreExpanderEventBase, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, 
	ISubmitHandler, ISelectHandler, IDeselectHandler where T : Selectable {
    /// <summary>
    /// Dereferenced by interactable, OnPointerClick and the sprite methods, so it must be set in
    /// the inspector or by SetControlComponents before those run.
    /// </summary>
    [SerializeField] protected T m_ButtonTarget = null;
    public T ButtonTarget
    {
        get
        {
            return m_ButtonTarget;
        }
    }
    public bool enabledEvent = true;
	[SerializeField] protected coreButtonEvent m_OnClick;
	[SerializeField] protected coreButtonEvent m_OnEnter;
	[SerializeField] protected coreButtonEvent m_OnExit;
	[SerializeField] protected coreButtonEvent m_OnSelect;
	[SerializeField] protected coreButtonEvent m_OnDeselect;
    [SerializeField] protected coreButtonEvent m_OnSubmit;

	//=============================================================================
	public bool ClickLock = false;
	public void AddClick(UnityAction<coreButtonEventData> ev) { 
		m_OnClick.AddListener(ev); 
	}
    /// <summary>
    /// RemoveAllListeners removes only runtime listeners, so listeners set in the inspector keep
    /// firing alongside ev.
    /// </summary>
    public void SetClick(UnityAction<coreButtonEventData> ev)
    {
        m_OnClick.RemoveAllListeners();
        m_OnClick.AddListener(ev);
    }
    /// <summary>
    /// Replaces the whole event, persistent inspector listeners included.
    /// </summary>
    public void SetClick(coreButtonEvent ev) { 
		m_OnClick = ev; 
	}
	public void RemoveClick(UnityAction<coreButtonEventData> ev) { 
		m_OnClick.RemoveListener(ev); 
	}
    public coreButtonEvent GetClick() { 
		return m_OnClick; 
	}
	public void AddEnter(UnityAction<coreButtonEventData> ev) { 
		m_OnEnter.AddListener(ev); 
	}
	public void RemoveEnter(UnityAction<coreButtonEventData> ev) { 
		m_OnEnter.RemoveListener(ev); 
	}
	public void SetEnter(coreButtonEvent ev) { 
		m_OnEnter = ev; 
	}
	public void AddExit(UnityAction<coreButtonEventData> ev) { 
		m_OnExit.AddListener(ev); 
	}
	public void RemoveExit(UnityAction<coreButtonEventData> ev) { 
		m_OnExit.RemoveListener(ev); 
	}
	public void SetExit(coreButtonEvent ev) { 
		m_OnExit = ev; 
	}


	[SerializeField] protected bool m_DoubleTap = false;

	public static GameObject m_DoubleTapTarget = null;
	protected int m_pointerId;

	/// <summary>
	/// Null clips for click, enter and exit fall back to the static defaults in PointerEvent;
	/// select has no default and plays nothing.
	/// </summary>
	[SerializeField]protected AudioClip m_OnClickSound;
    [SerializeField] protected AudioClip m_OnEnterSound;
    [SerializeField] protected AudioClip m_OnExitSound;
    [SerializeField] protected AudioClip m_OnSelectSound;

    public AudioClip OnClickSound { get { return m_OnClickSound; }set { m_OnClickSound = value; } }
    public AudioClip OnEnterSound {get {return m_OnEnterSound;} set {m_OnEnterSound = value;}}
    public AudioClip OnExitSound {get {return m_OnExitSound;} set {m_OnExitSound = value;}}
    public AudioClip OnSelectSound {get {return m_OnSelectSound;} set {m_OnSelectSound = value;}}

    //=============================================================================
    [SerializeField]
    protected bool m_enableClick = false;
    public bool enableClick
    {
        get { return m_enableClick; }
        set { this.m_enableClick = value; }
    }
    [SerializeField]
    protected bool m_enableEnter = false;
    public bool enableEnter
    {
        get { return m_enableEnter; }
        set { this.m_enableEnter = value; }
    }
    [SerializeField]
    protected bool m_enableExit = false;
    public bool enableExit
    {
        get { return m_enableExit; }
        set { this.m_enableExit = value; }
    }
    [SerializeField]
    protected bool m_enableSubmit = false;
    public bool enableSubmit
    {
        get { return m_enableSubmit; }
        set { this.m_enableSubmit = value; }
    }

    //=============================================================================
    public bool ButtonEnabled
    {
        get
        {
            return enabled;
        }
    }

    public bool interactable
    {
        get
        {

            return m_ButtonTarget.interactable;
        }
        set
        {
            m_ButtonTarget.interactable = value;
        }
    }
    
    //=============================================================================
    public virtual void ResetControlComponents()
    {
        m_enableClick = true;
        m_enableEnter = false;
        m_enableExit = false;
    }
    public virtual void SetControlComponents()
    {
        // The object cast compares the raw reference and bypasses Unity's overloaded ==, so a
        // destroyed but still referenced target is not replaced by GetComponent.
        if ((object)m_ButtonTarget == null)
        {
            m_ButtonTarget = GetComponent<T>();
        }
    }
    //=============================================================================
    protected override void Awake()
    {
        base.Awake();
        m_SoundTarget = SoundManager5.Instance;
    }
    private void Update()
    {
    }

    //=============================================================================
    public void OnSubmit(BaseEventData eventData)
    {
        // Builds fresh pointer data marked as a left click, with no position, so the click path
        // and listeners see a left-button event.
        PointerEventData ev = new PointerEventData(EventSystem.current);
        ev.button = PointerEventData.InputButton.Left;

        // GetPersistentEventCount counts only inspector-set listeners, so listeners added at
        // runtime to m_OnSubmit alone do not stop the fallback to OnPointerClick.
        if (m_OnSubmit.GetPersistentEventCount() > 0)
        {
            m_OnSubmit.Invoke(new coreButtonEventData(gameObject, null, ev));
        } else
        {
            OnPointerClick(ev);
        }
    }


    //=============================================================================
    public static void buttonAllOverride(Transform tr)
    {
        // GetComponentsInChildren includes tr itself and, by default, only active objects, so
        // images on inactive children keep their override.
        Image[] pnls = tr.GetComponentsInChildren<Image>();
        foreach (Image go in pnls)
        {
            go.overrideSprite = null;
        }
    }
    //=============================================================================

    public void SetButtonStateReset()
    {
        m_ButtonTarget.image.overrideSprite = null;

    }
    public void SetButtonDisable()
    {
        // Normal clears the override, so the button shows its base sprite while not interactable.
        SetButtonDisable(SelectionState.Normal);
    }
    /// <summary>
    /// Makes the button non-interactive while it shows the sprite of st.
    /// </summary>
    public void SetButtonDisable(coreExpanderEventBase.SelectionState st)
    {
        // Setting interactable first lets any transition the Selectable runs set its sprite;
        // SetButtonState then writes overrideSprite last, so st wins.
        m_ButtonTarget.interactable = false;
        SetButtonState(st);
    }

    //=============================================================================
    // Pointer: each event needs its enable flag, ClickLock off and an active target (a click also an
    // interactable one); it plays its own sound or the shared default and passes this object with the
    // pointer data.
    //=============================================================================
    void PointerEvent(bool en, coreButtonEvent ev, AudioClip clip, AudioClip defClip, PointerEventData eventData)
    {
        if (!en || ClickLock || !IsActive()) return;
        // Unity's object truth test treats a null or destroyed clip as false, so the default clip
        // is used then.
        clip = clip ? clip : defClip;
        // Sound needs both a clip and the sound manager; the event fires either way.
        if (clip && (m_SoundTarget)) m_SoundTarget.PlaySystem("bExp", clip, 0.0f);
        ev.Invoke(new coreButtonEventData(gameObject, null, eventData));
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click alone also requires the selectable to be interactable.
        PointerEvent(m_enableClick && m_ButtonTarget.IsInteractable(), m_OnClick, m_OnClickSound, m_OnDefClickSound, eventData);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        PointerEvent(m_enableEnter, m_OnEnter, m_OnEnterSound, m_OnDefEnterSound, eventData);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        PointerEvent(m_enableExit, m_OnExit, m_OnExitSound, m_OnDefExitSound, eventData);
    }

    /// <summary>
    /// A sprite missing from spriteState clears the override; e.g. Highlighted with no
    /// highlightedSprite shows the base sprite.
    /// </summary>
    public void SetButtonState(coreExpanderEventBase.SelectionState st)
    {
        switch (st)
        {
            case coreExpanderEventBase.SelectionState.Normal:
                m_ButtonTarget.image.overrideSprite = null;
                break;
            case coreExpanderEventBase.SelectionState.Highlighted:
                m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.highlightedSprite;
                break;
            case coreExpanderEventBase.SelectionState.Pressed:
                m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.pressedSprite;
                break;
            case coreExpanderEventBase.SelectionState.Disabled:
                m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.disabledSprite;
                break;
        }
    }

    
    [SerializeField] protected bool m_Defocus = false;
    public virtual void OnSelect(BaseEventData eventData)
    {
        if (m_OnSelectSound && (m_SoundTarget))m_SoundTarget.PlaySystem("bExp", m_OnSelectSound, 0.0f);
        // Sound and listeners run before the shared targets change, so listeners still see the
        // previous selectTarget.
        m_OnSelect.Invoke(new coreButtonEventData(gameObject, null, new PointerEventData(EventSystem.current)));

        // Set in both modes, so a defocus object still becomes the shared selectTarget.
        coreExpanderEventBase.selectTarget = gameObject;
        if (m_Defocus)
        {
            // backupSelectTarget stays unchanged here; e.g. selecting A, then a defocus object B,
            // passes A to SetSelect.
            CoreModalControl.Instance.SetSelect(coreExpanderEventBase.backupSelectTarget);
        }
        else
        {
            coreExpanderEventBase.backupSelectTarget = gameObject;
        }
    }
    public virtual void OnDeselect(BaseEventData eventData)
    {
        // Deselect plays no sound and has no enable flag or ClickLock check.
        m_OnDeselect.Invoke(new coreButtonEventData(gameObject, null, new PointerEventData(EventSystem.current)));
    }
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {


    }

}// end of class

}// end of namespace
