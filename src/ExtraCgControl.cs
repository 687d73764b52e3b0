/*
 * Runs a CG gallery screen whose pages hold panels, each a Button named by an image-log key.
 * Panels are unlocked from the saved image log, and m_ParText shows a completion percentage. Init
 * first totals counts with allcount, then sets button states with checkScene, shows only the
 * current page and syncs the page toggles. The current page is the static ExtraCgControl.pages,
 * which all instances share and InitEvent resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CoreSystem;

public class ExtraCgControl : ComponentsBase, IExtraHandler
{
    public static int pages;
    public int sceneMode;

    [SerializeField]
    private ToggleGroup m_PagesButton;
    [SerializeField]
    private GameObject[] m_Pages;
    [SerializeField]
    private valueSetControl m_ParText;

    public int nowCount;
    public int maxCount;
    public bool testAllTrack;

    public override void ResetControlComponents()
    {
        this.m_PagesButton = null;
        this.m_ParText = null;
        this.SetControlComponents();
    }

    public override void SetControlComponents()
    {
        this.m_PagesButton = this.CheckComponents<ToggleGroup>( this.m_PagesButton, "Pages" );
        this.m_ParText = this.CheckComponents<valueSetControl>( this.m_ParText, "ParText" );
    }

    // Use this for initialization
    void Start()
    {
    
    }
    // Update is called once per frame
    void Update()
    {
    
    }

    public void SetPages( int n )
    {
        ExtraCgControl.pages = n;
    }

    public void InitEvent()
    {
        ExtraCgControl.pages = 0;
        this.Init();
    }

    public void Init()
    {
        allcount();
        // Logged images as a percent of the panels' max1 total, rounded to 4 places: 7 of 30 gives
        // 23.3333. With maxCount 0, the double division yields NaN or infinity instead of
        // throwing.
        double par = System.Math.Round( (double)nowCount / (double)maxCount * 100.0d, 4 );
        Debug.Log( "nowCount= " + nowCount + " maxCount=" + maxCount + "=" + par );
        m_ParText.Set( par );

        checkScene();
        foreach( var n in m_Pages ) n.SetActive( false );
        // pages must be a valid index into m_Pages.
        m_Pages[ pages ].SetActive( true );

        coreToggleExpander.SetToggleGroup( this.m_PagesButton, "Toggle" + ( pages + 1 ) );
    }

    public void checkScene()
    {
        // Walks every page, including inactive ones, so buttons on hidden pages also get current
        // states.
        foreach( GameObject page in m_Pages )
        {
            foreach( Transform panel in page.transform )
            {
                if ( this.testAllTrack )
                {
                    panel.GetComponent<Button>().interactable = true;
                } else if ( panel.name == "enable" ) {
                    panel.GetComponent<Button>().interactable = true;
                }else {
                    bool unlocked = gameDatas.Instance.systemData.avgDataControl.CheckImageLog2( panel.name );
                    panel.GetComponent<Button>().interactable = unlocked;

                    // Only panels that are themselves active get their count label updated, and
                    // locked ones have it hidden.
                    if ( panel.gameObject.activeSelf )
                    {
                        var list = gameDatas.Instance.systemData.avgDataControl.GetImageLog2( panel.name );
                        if ( unlocked )
                        {
                            panel.GetComponent<valueSetControl>().TextTarget.enabled = true;
                            panel.GetComponent<valueSetControl>().Set( list.Count );
                        } else {
                            panel.GetComponent<valueSetControl>().TextTarget.enabled = false;
                        }
                    }
                }
            }
        }
    }

    //すべてのカウントを集めるよ
    public void allcount()
    {
        nowCount = 0;
        maxCount = 0;
        foreach ( GameObject page in m_Pages )
        {
            foreach ( Transform panel in page.transform )
            {
                // Only active panels that carry a valueSetControl are counted, and max1 is
                // truncated to int before summing.
                if(panel.gameObject.activeSelf && panel.GetComponent<valueSetControl>() != null) 
                {
                    maxCount += (int)panel.GetComponent<valueSetControl>().max1;
                    nowCount += gameDatas.Instance.systemData.avgDataControl.GetImageLog2(panel.name).Count;
                }
            }
        }
    }
    
}
