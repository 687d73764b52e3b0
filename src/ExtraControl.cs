/*
 * Controls the extra menu screen. On Start it shows the mode object, calls Init through its
 * IExtraHandler and registers itself as the active modal. The statics modes, pages and onInitStart
 * last for the whole session and are shared with the sub-screens. The fade-in on open therefore
 * plays only the first time, and later opens lock the modal and finish at once. Closing fades out
 * the music, clears the recollection flag and returns to title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using DG.Tweening;
using CoreSystem;
using System.Collections.Generic;
using RootManagers;

public class ExtraControl : ControlBase, IControlBase
{
    public static class EM_CG { public const int CG = 0; }
    public static int modes;
    public static int pages;

    [SerializeField]
    private GameObject m_Mode;

    [SerializeField]
    private ToggleGroup m_PagesButton;
    [SerializeField]
    private Image m_PagesFade;

    public static bool onInitStart = true;

    public override void ResetControlComponents()
    {
        this.m_PagesButton = null;
        this.SetControlComponents();
    }

    public override void SetControlComponents()
    {
        this.m_PagesButton = this.CheckComponents<ToggleGroup>( this.m_PagesButton, "Panel/Main/Pages" );
    }

    void Start()
    {
        m_Mode.SetActive( true ); //見せる
        m_Mode.GetComponent<IExtraHandler>().Init();
        CoreModalControl.Instance.activeModal( gameObject );
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void SetPages( int n )
    {
        ExtraControl.pages = n;
    }

    public void SetMode( int n )
    {
        ExtraControl.modes = n;
        ExtraControl.pages = 0;
    }

    public void GoNodes( int n )
    {
        RootManager.startRootNode( n, string.Empty );
    }

    public void OnReturnTitle()
    {
        AvgSystem.AvgDataControl.sceneRecollectionMode = false;
    }

    public void OnViewScene( coreButtonEventData ev )
    {
        var list = gameDatas.Instance.systemData.avgDataControl.GetImageLog2( ev.selectTarget.name );
        // The selected button's name is the image-log key, and its images go to the viewer as an
        // array.
        ImageViewerControl.Images = list.ToArray();
    }

    public override void OnOpen()
    {
        isShow = true;
        if ( ExtraControl.onInitStart )
        {
            StartCoroutine( this.ShowMotion() );
        }
        else
        {
            CoreModalControl.Instance.setLock( true );
            EndModelEvent();
        }
    }

    IEnumerator ShowMotion()
    {
        // Cleared before the fade, so any later OnOpen takes the immediate path.
        ExtraControl.onInitStart = false;
        isShow = true;
        this.GetComponent<Canvas>().pixelPerfect = false;

        m_PagesFade.color = Color.black;
        // Waits one frame so the black overlay is drawn before the one-second fade to transparent
        // starts.
        yield return null;

        m_PagesFade.DOFade( 0.0f, 1.0f );

        yield return new WaitForSeconds( 1 );

        // pixelPerfect stays off during the fade and is restored once it has finished.
        this.GetComponent<Canvas>().pixelPerfect = true;
        CoreModalControl.Instance.setLock( true );
        EndModelEvent();
    }

    public override void OnClose()
    {
        SoundManager5.Instance.SetFadeOutPlayBgm( 1.0f );
        SoundManager5.Instance.StopAllwoBgm();
        AvgSystem.AvgDataControl.sceneRecollectionMode = false;
        this.isShow = false;
        RootManager.OnReturnTitle();
    }

    public override void OnKeyUpdate()
    {
    }

    public override void OnRightClick()
    {
        // A right-click acts as a click on the return button found at Main/ButtonRet.
        ExecuteEvents.Execute<IPointerClickHandler>( GameObject.Find( "Main/ButtonRet" ), new PointerEventData( EventSystem.current ), ExecuteEvents.pointerClickHandler );
    }

    public override void OnClick()
    {
    }
}
