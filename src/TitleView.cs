/*
 * Animates the title screen with DOTween and plays its sounds in response to cue tags, where
 * OnExecCue maps the first tag to a coroutine or to an immediate reset. Each coroutine starts its
 * tweens, waits a fixed time and then calls EndSynchronized. The main camera is looked up by name
 * in SetControlComponents and must carry a BloomOptimized component for the opening motion.
 * SetInitialize fills the version labels and starts the title music.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using CoreSystem;

using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class TitleView : ViewBase
{
    #region Variables Declarations
    [SerializeField]
    [CheckComponent("Front")]
    private Image m_Front;
    [SerializeField]
    [CheckComponent("Back")]
    private RectTransform m_Back;
    [SerializeField]
    [CheckComponent("Title_Panel/Char")]
    private RectTransform m_Char;
    [SerializeField]
    [CheckComponent("Title_Panel/Logo")]
    private RectTransform m_Logo;
    [SerializeField]
    [CheckComponent("Title_Panel/Logo/Image")]
    private RectTransform m_flash;
    [SerializeField]
    [CheckComponent("Title_Panel")]
    private CanvasGroup m_Title_Panel;
    [SerializeField]
    [CheckComponent("Title_Panel/Panel")]
    private RectTransform m_Panel;
    [SerializeField]
    [CheckComponent("UiPanel")]
    private RectTransform m_UiPanel;
    [SerializeField]
    [CheckComponent("UiPanel/GameText")]
    private Text m_GameText;
    [SerializeField]
    [CheckComponent("UiPanel/SystemText")]
    private Text m_SystemText;
  
    [SerializeField]
    private GameObject m_MainCamera;

    [SerializeField]
    private AudioClip m_opneSound;

    [SerializeField]
    private AudioClip StartMusic;
    #endregion


    #region Unity methods
    /// <summary>
    /// 再設定をするためのトリガー
    /// </summary>
    public override void ResetControlComponents()
    {
        m_MainCamera = null;
        SetControlComponents();
    }
    /// <summary>
    /// メンバー変数の認証
    /// </summary>
    public override void SetControlComponents()
    {

        // Looked up by name; ShowMotion needs this lookup to succeed.
        m_MainCamera = GameObject.Find("MainCamera");

    }
    /// <summary>
    /// 早速始動
    /// </summary>
    void Start()
    {
        ///変数の初期化をしてくれるように
        m_Front.color = new Color(0f, 0f, 0f, 1f);
    }

    protected override void UpdateView()
    {
    }
    #endregion
    #region インスタンスメソッド
        private IEnumerator CloseMotion()
        {                      


            // Fades the BGM out with argument 1f and plays the open sound if one is assigned, then
            // waits 2 seconds; unlike StartMotion, the screen is not faded to black.
            CoreSystem.SoundManager5.Instance.SetFadeOutPlayBgm(1f);


            if (m_opneSound != null)
            {
                CoreSystem.SoundManager5.Instance.PlaySystem(string.Empty, m_opneSound);

            }
            yield return new WaitForSeconds(2f);

            EndSynchronized();

    }
        private IEnumerator StartMotion()
        {

            CoreSystem.SoundManager5.Instance.SetFadeOutPlayBgm(1f);


            if (m_opneSound != null)
            {
                CoreSystem.SoundManager5.Instance.PlaySystem(string.Empty, m_opneSound);

            }

            // The black overlay fades in from t=1s to t=2s, so it is fully opaque when the
            // 2-second wait ends.
            m_Front.DOFade(1, 1).SetDelay(1).SetEase(DG.Tweening.Ease.Linear);
            yield return new WaitForSeconds(2f);

            EndSynchronized();




        }
        private IEnumerator ShowMotion()
    {
      
        isShow = true;
        // Forces the overlay opaque first, then fades it out between t=1s and t=2s.
        m_Front.color = new Color(0f, 0f, 0f, 1f);
        m_Front.DOFade(0, 1).SetDelay(1).SetEase(DG.Tweening.Ease.Linear);
        m_MainCamera.transform.localPosition = new Vector3(0, 0, 1.5f);
        // The camera moves from z 1.5 to 0 over 3 seconds with a strong ease-out.
        m_MainCamera.transform.DOLocalMove(new Vector3(0, 0, 0f), 3f).SetEase(Ease.OutQuint);
        BloomOptimized bm = m_MainCamera.GetComponent<BloomOptimized>();
        bm.intensity = 2.5f;
        // Bloom eases from 2.5 to 0.1 between t=1s and t=4s, so it is still moving after the
        // 3-second wait below ends.
        DOTween.To(() => bm.intensity, (x) => bm.intensity = x, 0.1f, 3f).SetDelay(1).SetEase(Ease.OutQuint);

        m_Logo.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        m_Logo.DOScale(new Vector3(1, 1, 1), 1.5f).SetDelay(1).SetEase(Ease.OutCubic);

        m_Title_Panel.alpha = 0;
        m_Title_Panel.DOFade(1, 1).SetDelay(1).SetEase(DG.Tweening.Ease.Linear);

        // The button panel slides from y -180 to -200 and fades in between t=2s and t=3s; the UI
        // panel rises from y 0 to 60 over the same span.
        m_Panel.anchoredPosition = new Vector2(0f, -180f);
        m_Panel.DOAnchorPos(new Vector2(0f, -200f), 1f).SetDelay(2).SetEase(Ease.OutCubic);
        m_Panel.GetComponent<CanvasGroup>().alpha = 0f;
        m_Panel.GetComponent<CanvasGroup>().DOFade(1, 1).SetDelay(2).SetEase(DG.Tweening.Ease.Linear);
        m_UiPanel.anchoredPosition = new Vector2(0f, 0f);
        m_UiPanel.DOAnchorPos(new Vector2(0f, 60f), 1f).SetDelay(2).SetEase(Ease.OutCubic);

        // Three seconds covers every tween here except the bloom.
        yield return new WaitForSeconds(3f);
        EndSynchronized();

    }

    /// <summary>
    /// 実用コード
    /// Stop
    /// 止める-始めに戻る
    /// </summary>
    private void StopMotion()
    {
        
        // KillAll stops every running DOTween tween, not only this view's, before the layout is
        // snapped back.
        DOTween.KillAll();

        m_Front.color = new Color(0f, 0f, 0f, 0f);
        m_Back.localScale = new Vector3(1.5f, 1.5f, 1);

        m_Char.anchoredPosition = new Vector2(400, 0);
        m_Logo.anchoredPosition = new Vector2(0, 170);
        // Panel and UI panel positions match the end values of ShowMotion.
        m_Panel.anchoredPosition = new Vector2(0, -200);
        m_UiPanel.anchoredPosition = new Vector2(0,60);
      
        
    }
    #endregion

    #region override
    /// <summary>
    /// ビューを操作する場所。
    /// </summary>
    /// <param name="tag">Tag.</param>
    public override void OnExecCue(string[] tag)
    {
        // Only the first tag is read; "stop" and unknown tags do nothing, and "openstop" resets
        // without a coroutine.
        switch (tag[0])
        {
            case "open":
                StartCoroutine(ShowMotion());

                break;
            case "close":
                StartCoroutine(CloseMotion());
                break;
            case "start":
                StartCoroutine(StartMotion());
                break;
            case "openstop":
                StopMotion();
                break;
            case "stop":
                break;

        }
    }
    /// <summary>
    /// 初期化行う
    /// </summary>
    /// <param name="obj">Object.</param>
    public override void SetInitialize(object obj)
    {
        m_GameText.text = "Game Version " + gameDatas.Instance.gameVersion;
        m_SystemText.text = "System Version " + gameDatas.Instance.systemVersion;

        // All sound is stopped first so nothing earlier overlaps the title music; without a clip
        // the screen stays silent.
        soundManager.StopAll();
        if (StartMusic != null)
        {
            soundManager.PlayBgm(StartMusic);
        }
    }
    public override void DrawUpdate()
    {

    }
    #endregion
}
