/*
 * Drives a music-room screen made of track toggles, a name label, a cover image and a progress
 * slider tied to SoundManager5's BGM channel. The played field is a small state machine (0
 * stopped, 1 playing, 2 paused) that BgmPlay, BgmPause, BgmStop and SelectTrack move between.
 * Update reads that state to mirror playback progress on the slider. Start unlocks only tracks
 * found in the saved BGM log, then Init stops playback and selects track 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using CoreSystem;

public class ExtraBgmControl : ComponentsBase, IExtraHandler
{
    /// <summary>
    /// track is the file name played from under bgm/, and name is the label shown in m_TrackText.
    /// </summary>
    [System.Serializable]
    public class TrackDatas
    {
        public string track;
        public string name;

        public TrackDatas()
        {
            this.track = string.Empty;
            this.name = string.Empty;
        }

        public TrackDatas( string t, string n )
        {
            this.track = t;
            this.name = n;
        }
    }

    public int sceneMode;

    [SerializeField]
    private Text m_TrackText;
    [SerializeField]
    private Slider m_TrackSlider;
    [SerializeField]
    private ToggleGroup m_Track;

    [SerializeField]
    private RawImage m_Images;
    [SerializeField]
    private Toggle[] m_Tracks = new Toggle[55];

    [SerializeField]
    private ToggleGroup m_Pages;

    public int played;
    public int tracks;
    /// <summary>
    /// When set, Start skips the log check and leaves each toggle's interactable state as
    /// configured.
    /// </summary>
    public bool testAllTrack;
    public List<TrackDatas> trakData;

    public override void ResetControlComponents()
    {
        this.m_TrackText = null;
        this.m_TrackSlider = null;
        this.m_Pages = null;
        this.m_Track = null;
        this.m_Images = null;
        // Refilling the array with 55 empty slots makes SetControlComponents look every toggle up
        // again by path.
        this.m_Tracks = new Toggle[55];

        this.SetControlComponents();
    }

    public override void SetControlComponents()
    {
        this.m_TrackText = this.CheckComponents<Text>( this.m_TrackText, "TrackText" );
        this.m_TrackSlider = this.CheckComponents<Slider>( this.m_TrackSlider, "TrackSlider" );
        this.m_Pages = this.CheckComponents<ToggleGroup>( this.m_Pages, "Pages" );
        this.m_Track = this.CheckComponents<ToggleGroup>( this.m_Track, "Track" );
        this.m_Images = this.CheckComponents<RawImage>( this.m_Images, "Images/Image" );

        for( var i = 0; i < this.m_Tracks.Length; ++i )
        {
            this.m_Tracks[i] = this.CheckComponents<Toggle>( this.m_Tracks[i], "Track/Toggle" + ( i + 1 ) );
        }
    }

    // Use this for initialization
    void Start()
    {
        if( !this.testAllTrack )
        {
            // The first track is always playable. Each later track x is unlocked only if the log
            // contains bgm/x.
            this.m_Tracks[0].interactable = true;
            for( int i = 1; i < this.trakData.Count; ++i )
            {
                this.m_Tracks[i].interactable = gameDatas.Instance.systemData.avgDataControl.bgmLog.Contains( "bgm/" + this.trakData[i].track );
            }
        }

        this.Init();
    }

    // Update is called once per frame
    void Update()
    {
        if( this.played == 1 )
        {
            m_TrackSlider.value = SoundManager5.Instance.bgm.PlayPar();
            // Needs exactly 1.0 from PlayPar before the player resets to stopped.
            if( m_TrackSlider.value == 1.0f ) BgmStop();
        }
    }

    void OnDisable()
    {
        // Leaving the screen turns off every track and transport toggle and stops playback.
        this.m_Track.SetAllTogglesOff();
        this.m_Pages.SetAllTogglesOff();
        this.BgmStop();
    }

    public void InitEvent()
    {
        // Records this screen's mode in the shared ExtraControl statics and resets the page to 0.
        ExtraControl.modes = this.sceneMode;
        ExtraControl.pages = 0;
        this.Init();
    }

    public void Init()
    {
        this.BgmStop();
        this.SelectTrack( 0 );
        coreToggleExpander.SetToggleGroup( m_Track, "Toggle1" );
    }

    public void SelectTrack( int n )
    {
        this.tracks = n;
        m_TrackText.text = trakData[tracks].name;
        // Cover names are 1-based and two-digit, so track index 4 loads extra/uiExtraBgm05.png.
        m_Images.texture = binaryLoad.Load<Texture2D>( string.Format( "extra/uiExtraBgm{0:00}.png", this.tracks + 1 ) );

        // Only a playing track carries over: the new track then restarts from 0, while a paused
        // one ends up stopped.
        bool play = this.played == 1;
        SoundManager5.Instance.StopBgm();
        this.m_TrackSlider.value = 0.0f;
        this.played = 0;
        if ( play ) BgmPlay();
    }

    public void BgmPlay()
    {
        if ( played == 2)
        {
            // Resumes the paused clip at the slider's position.
            SoundManager5.Instance.PlayPauseBgm( m_TrackSlider.value );
            played = 1;
        }
        else
        {
            // Otherwise starts the selected track fresh, using the slider's value, which is 0
            // after a stop.
            SoundManager5.Instance.PlayBgm( "bgm/" + trakData[ tracks ].track, m_TrackSlider.value);
            played = 1;
        }
    }

    public void BgmStop()
    {
        SoundManager5.Instance.StopBgm();
        this.m_TrackSlider.value = 0.0f;
        played = 0;
        // Also selects ToggleStop in m_Pages so the transport toggles show the stopped state.
        coreToggleExpander.SetToggleGroup( m_Pages, "ToggleStop" );
    }

    public void BgmPause()
    {
        SoundManager5.Instance.bgm.Pause();
        played = 2;
    }

    public void OnSlider( float f )
    {
    
    
    }

    public void BgmTrack( bool nx )
    {
        if( nx )
        {
            tracks++;
        }else
        {
            tracks--;
        }

        // Wraps at both ends: with 10 tracks, next from 9 goes to 0, and previous from 0 goes to
        // 9.
        if( tracks < 0 )
        {
            tracks = trakData.Count - 1;
        }

        if( tracks >= trakData.Count )
        {
            tracks = 0;
        }

        var toggle = coreToggleExpander.GetToggle( this.m_Track, "Toggle" + ( this.tracks + 1 ) );
        // Fires a synthetic pointer click on the matching toggle, so the change runs through the
        // same click handling as a user click.
        ExecuteEvents.Execute<IPointerClickHandler>( toggle.gameObject, new PointerEventData( EventSystem.current ), ExecuteEvents.pointerClickHandler );
    }

}
