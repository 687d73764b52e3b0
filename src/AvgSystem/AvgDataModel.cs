/*
 * Plays one adventure-game scenario. It loads a list of cuts from a zipped binary under
 * StreamingAssets and steps through them by the index kept in the shared controlData. For each
 * cut, execSceneView runs a chain of coroutines in a fixed order: init and scene-skip checks, an
 * optional screen capture, staging of images, camera, lights and BGM, a transition fade, sound,
 * motion tweens, and then either a selector or text. Playback then parks in an
 * AvgDataControl.StageStatus (click, auto or skip wait). Update or UI calls move it on through
 * onNexts, onCutsEnd and cutsNext. cutsNext resolves call-stack returns, label jumps and file
 * jumps, which restart cutsStart, and it hands control to the root manager when the cuts run out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using DG.Tweening;

using CoreSystem;

namespace AvgSystem
{
    /// <summary>
    /// Per-scenario playback state lives here. Saved progress and options come from the gameDatas
    /// singleton, and the stage, character, camera and UI handlers come from the AvgDataControl
    /// given to SetControl.
    /// </summary>
    public class AvgDataModel : MonoBehaviour
    {

        //初期に走っているイベントハンドラー
        private AvgEventUser m_avgEventUser;

        //編集モード
        public bool editmode = false;

        //イメージの読み込みモード
        public binaryLoad.LoadType imagemode;

        //シナリオの読み込みモード
        public binaryLoad.LoadType scenariomode;

        /// <summary>
        /// The cut being played, taken from cutdata.cuts[indexNum] by setViewDataInitExec; cutsNext
        /// and cutsEnd still see the previous cut after onCutsEnd has advanced the index.
        /// </summary>
        [System.NonSerialized]
        public avgViewControlData stage;
        /// <summary>
        /// The whole loaded file, replaced every time cutsStart loads a file.
        /// </summary>
        [System.NonSerialized]
        public avgViewControlRoot cutdata;

        /// <summary>
        /// True while execViewTxt or execViewSelector is filling the window; execSceneView will not
        /// start another text coroutine while it is set, and onStopMode checks it.
        /// </summary>
        public bool m_isTextView = false;
        public bool m_onAnimePlay_skip = false;
        /// <summary>
        /// Set when the typing tween starts; clearing it from onSkipText or onStopMode ends the
        /// wait loop in execViewTxt so the text completes at once.
        /// </summary>
        public bool m_onTextView_skip = false;


        //シーン遷移画像
        Texture2D shot;

        //シーン遷移させるかどうか
        bool m_isShot = false;

        //シーン開始のイベントハンドラーを起動させたか
        private bool m_cutsStartCall = false;
        //次のシーンに進んだときのイベントハンドラーを起動させたか
        private bool m_cutsNextCall = false;

        //選択肢のデータ
        [System.NonSerialized]
        public List<avgViewSelectData> enableSelectors;

        //オート移行の時にボイス再生中に更にオートモードの発動を許可するための時間
        private float m_autoModeWaitStartCount = 0f;
        //オートモード中のウエイト値
        private float m_autoModeExecTime = 0f;
        //オートモード中に音声を再生しているかどうか
        bool m_autoModeIsVoice = false;

        //スキップ同士の時に実行されるかどうかのフラグ
        bool m_SkipSnap = false;

        //控えめなスキップかどうか
        private bool m_stageDraws;
        /// <summary>
        /// m_stageDraws turns false for scene skips or an index past the last cut, and m_stageSkip
        /// is set from stage.controlCut or a scene skip; a cut with m_stageSkip gets no staging and
        /// is passed without waiting.
        /// </summary>
        private bool m_stageSkip = false;

        /// <summary>
        /// Null until SetControl is called; the four handler properties below dereference it, so
        /// SetControl must come before any playback.
        /// </summary>
        private AvgDataControl _avgDataControl;

        public bool TextReadMode;

        /// <summary>
        /// Holds the execViewTxt enumerator only while it runs inside execSceneView.
        /// </summary>
        private IEnumerator coroutineMethod;

        /// <summary>
        /// Result of SetReadLog for the current text or selector line; TestSkipMode reads it.
        /// </summary>
        private bool m_isReadLine;

        [SerializeField]
        private Color tagdColor;

        /// <summary>
        /// These four properties pass straight through to the handlers held by _avgDataControl.
        /// </summary>
        public AvgBackStageHandler BackStage
        {
            get { return _avgDataControl.BackStage; }
        }
        public AvgCharsStageHandler CharsStage
        {
            get { return _avgDataControl.CharsStage; }
        }
        public AvgMainCameraHandler MainCamera
        {
            get { return _avgDataControl.MainCamera; }
        }
        public AvgUiControl avgUiBase
        {
            get { return _avgDataControl.avgUiBase; }
        }
        #region アクセス定義

        /// <summary>
        /// Shared progress: filename, indexNum, indexMax, jumplabel, jumpfile, onLoaded and the
        /// call stack. Every step here reads and writes it through gameDatas.Instance.
        /// </summary>
        public avgDataControlUser controlData
        {
            get { return gameDatas.Instance.avgDataUser; }
        }
        /// <summary>
        /// System-wide records: read log, image log, BGM log and scene-skip tags.
        /// </summary>
        public avgDataControlSystem systemData
        {
            get { return gameDatas.Instance.systemData.avgDataControl; }
        }
        public AvgOptionDataSet options
        {
            get { return gameDatas.Instance.optoinData.avgOption; }
        }
        #endregion

        void Awake()
        {
        }
        void Start()
        {
        }
        public void SetControl(AvgDataControl a)
        {
            _avgDataControl = a;
        }
        /// <summary>
        /// Per-frame driver for only two waiting statuses; all other statuses are advanced by
        /// coroutines or by UI calls.
        /// </summary>
        void Update()
        {
            //プレイ中の処理内容ここから
            switch (AvgDataControl.stageStatus)
            {
            // Auto mode waits either for the voice to end or for the timer to reach
            // m_autoModeExecTime.
            case AvgDataControl.StageStatus.autoWaits:
                if (m_autoModeIsVoice)
                {
                    //オートモード中にボイス再生中の場合
                    if (!SoundManager5.Instance.IsVoicePlay())
                    {
                        //ボイス再生が終了したら
                        //オートモードのウエイトリセット処理
                        onResetAutoMode();
                        //次のページへ行く処理
                        onNexts();
                    }
                }
                else
                {
                    //オートモードの待ち時間処理
                    m_autoModeWaitStartCount += Time.deltaTime;
                    // With m_autoModeExecTime at 0, the comparison below passes on the first
                    // frame, because the count is already above 0.
                    avgUiBase.autoBarFillAmount = m_autoModeWaitStartCount / m_autoModeExecTime;

                    if (m_autoModeWaitStartCount >= m_autoModeExecTime)
                    {
                        //オートモードのウエイトリセット処理
                        onResetAutoMode();
                        //次のページへ行く処理
                        onNexts();
                    }
                }
                break;
            // onNexts starts execSceneView, whose first step runs at once and changes stageStatus,
            // so this case fires once per cut rather than every frame.
            case AvgDataControl.StageStatus.clickSkip:
                onNexts();
                break;
            }
        }
        void OnDisable()
        {
            // Frees the capture so the texture does not outlive the component.
            if (shot != null)
            {
                Destroy(shot);
                shot = null;
            }
        }

        /// <summary>
        /// シナリオ開始コマンドの実行
        /// </summary>
        public void onStartAvg()
        {
            // Entry point: the event user must exist before cutsStart calls a file event, and
            // loading begins from controlData.filename and indexNum.
            Debug.Log("onStartAvg.jumplabel= " + controlData.jumplabel);

            //初期用のハンドラー作成
            m_avgEventUser = new AvgEventUser();

            //初シーンのロード開始
            StartCoroutine(cutsStart());
        }

        //ボイスの再生可能かどうかのチェック
        public bool GetVolPlayVoice(string fn)
        {
            // An empty file name never plays.
            if (fn == string.Empty)
            {
                return false;
            }
            AudioDataSet aop = gameDatas.Instance.optoinData.audioOption;
            // A directory name of exactly 5 characters uses the main voice volume; a longer one
            // uses the text after those 5 characters as a 1-based index into subVoiceVolume.
            string dr = Path.GetDirectoryName(fn);

            if (dr.Length == 5)
            {
                return (aop.VoiceVolume == 0.0f ? false : true);
            }
            else
            {
                // Example: a directory "abcde2" gives Substring(5) = "2", so subVoiceVolume[1]
                // decides; the name must parse as an int.
                return (aop.subVoiceVolume[int.Parse(dr.Substring(5)) - 1] == 0.0f ? false : true);
            }
        }

        /// <summary>
        /// テキストの表示処理(セリフ部分)
        /// </summary>
        /// <returns></returns>
        IEnumerator execViewTxt()
        {
            // Status stays execViewTxt while typing, which lets onSkipMode cut the typing short.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execViewTxt;
            m_isTextView = true;
            m_onTextView_skip = false;

            // The wait time is taken when the text starts, so a change to options during a line
            // applies from the next line.
            m_autoModeExecTime = options.autoModeTime;

            // A cut with the window off only hides the window, and no text is shown or logged.
            if (stage.window_enable)
            {
                avgUiBase.windowShow();

                avgUiBase.SetWindowAlpha(options.windowAlpha);
                avgUiBase.CanvasWindow.CanvasText.fontSize = stage.window.textsize;
                avgUiBase.CanvasWindow.CanvasText.text = string.Empty;

                avgUiBase.CanvasWindow.SetName(stage.window.name);

                // Whether this line was already read decides the tag colour. The same result is
                // kept in m_isReadLine for TestSkipMode.
                m_isReadLine = systemData.SetReadLog(controlData.filename, controlData.indexNum);

                // Only lines already read get tagdColor, and only with skipModeColor on; all other
                // lines are white.
                if (m_isReadLine)
                {
                    if (options.skipModeColor)
                    {
                        avgUiBase.CanvasWindow.SetColor(tagdColor);
                    }
                    else
                    {
                        avgUiBase.CanvasWindow.SetColor(Color.white);
                    }
                }
                else
                {
                    avgUiBase.CanvasWindow.SetColor(Color.white);
                }

                // A voice with the next flag is logged with an empty voice file; any other voice
                // file is stored with the log entry.
                if (stage.audio.voice.next)
                {
                    avgUiBase.AvgCanvasLogHandler.SetLog(stage.window.name, stage.window.text, "");
                }
                else
                {
                    avgUiBase.AvgCanvasLogHandler.SetLog(stage.window.name, stage.window.text, stage.audio.voice.file);
                }

                //テキスト文字列の置き換え処理
                string texts = string.Empty;
                // Semicolons in the script text become line breaks; a one-for-one swap, so the
                // length used for timing below is unchanged.
                if (stage.window.text.Length > 0)
                {
                    texts = stage.window.text.Replace(";", "\n");
                }

                // In skip mode the voice and typing are bypassed, and the full text is assigned
                // directly after this block.
                if (!m_SkipSnap)
                {
                    //ボイスの登録
                    if (stage.audio.voice.CheckStop())
                    {
                        SoundManager5.Instance.StopVoice();
                    }
                    else if (stage.audio.voice.isEmpty())
                    {
                        if (options.VoiceCutEnable)
                        {
                            SoundManager5.Instance.StopVoice();
                        }
                    }
                    else if (GetVolPlayVoice(stage.audio.voice.file))
                    {
                        // Voices with the next flag play only with backVoiceEnable and do not set
                        // m_autoModeIsVoice, so auto mode falls back to its timer.
                        if (stage.audio.voice.next)
                        {
                            if (options.backVoiceEnable)
                            {
                                SoundManager5.Instance.PlayVoice(stage.audio.voice.file, stage.audio.voice.next, true);
                            }
                        }
                        else
                        {
                            SoundManager5.Instance.PlayVoice(stage.audio.voice.file, stage.audio.voice.next, true);
                            // Makes Update wait for this voice to end before auto mode advances.
                            m_autoModeIsVoice = true;
                        }
                    }

                    // A textSpeeds of 0 means no typing effect; the text appears at once.
                    if (options.textSpeeds > 0)
                    {
                        m_onTextView_skip = true;

                        // Seconds per character: textSpeeds 5 gives 0.0333 × 0.5 ≈ 0.0167 s, so a
                        // 60-character line types in about 1.0 s.
                        float kt = 0.033333333333333333333333333333333f * (options.textSpeeds * 0.1f);
                        float tm = (float)stage.window.text.Length * kt;
                        TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(ShortcutExtensions46.DOText(avgUiBase.CanvasWindow.CanvasText, texts, tm, true, ScrambleMode.None, null), Ease.Linear);

                        float wtm = 0f;
                        // The wait ends when the time is up, when the skip flag is cleared, or in
                        // skip mode, whichever comes first.
                        while (wtm < tm && m_onTextView_skip && !m_SkipSnap)
                        {
                            wtm += Time.deltaTime;
                            yield return 0;
                        }

                        // Jumps the tween to its end so a cut-short line is not left half typed.
                        ShortcutExtensions.DOComplete(avgUiBase.CanvasWindow.CanvasText, false);
                    }
                    m_onTextView_skip = false;
                }
                // Assigned in every case so the window holds the final text whether typing ran,
                // was cut short or was skipped.
                avgUiBase.CanvasWindow.CanvasText.text = texts;


                m_isTextView = false;
            }
            else 
            {
                avgUiBase.windowHide();
                m_isTextView = false;
            }

            yield break;
        }
        /// <summary>
        /// 選択肢の表示処理
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        IEnumerator execViewSelector()
        {
            // The selector path shows the window text and then the choices, and returns at once;
            // the pick arrives later through onSelected.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execViewSelector;
            m_isTextView = true;
            m_onTextView_skip = false;

            avgUiBase.windowShow();

            // Selectors are marked read the same way as text lines, with the same colour rule.
            m_isReadLine = systemData.SetReadLog(controlData.filename, controlData.indexNum);
            if (m_isReadLine)
            {
                if (options.skipModeColor)
                {
                    avgUiBase.CanvasWindow.SetColor(tagdColor);
                }
                else
                {
                    avgUiBase.CanvasWindow.SetColor(Color.white);
                }
            }
            else
            {
                avgUiBase.CanvasWindow.SetColor(Color.white);
            }
            avgUiBase.CanvasWindow.SetTexts(stage.window);


            //選択肢の表示
            if (enableSelectors == null)
            {
                enableSelectors = new List<avgViewSelectData>();
            }
            else
            {
                enableSelectors.Clear();
            }

            // Null and disabled choices are dropped here, so UI slot i holds enableSelectors[i].
            foreach (avgViewSelectData ssel in stage.select)
            {
                if (ssel == null)
                {
                    continue;
                }
                if (ssel.enable)
                {
                    enableSelectors.Add(ssel);
                }
            }

            //選択肢の上書き
            avgUiBase.CanvasSelect.selectReset();
            for (int i = 0; i < enableSelectors.Count; i++)
            {
                avgUiBase.CanvasSelect.selectSet(i, enableSelectors[i].text);
            }
            // Opens the selector as a modal; nothing in this coroutine waits for the choice.
            CoreModalControl.Instance.activeModal(avgUiBase.CanvasSelect.gameObject);

            m_isTextView = false;
            yield break;
        }
        /// <summary>
        /// 選択肢を選ばれたときの処理
        /// </summary>
        /// <param name="n">どちらが選ばれたか</param>
        public void onSelected(int n)
        {
            // n must be below enableSelectors.Count; it picks the jump label that cutsNext then
            // resolves.
            if (enableSelectors[n] != null)
            {
                avgUiBase.CanvasSelect.selectShow(false);
                controlData.jumplabel = enableSelectors[n].jumplabel;

                //ユーザー選択イベントの登録
                if (stage.preEvent != null)
                {
                    // The Select event receives n, unless the event's testMode replaces it inside
                    // executeEvent; onCutsEnd then fires the Post event as well.
                    executeEvent(stage.preEvent, coreEventClassBase.EventType.Select, n);
                }
                //次のページへ
                onCutsEnd();
            }
        }
        /// <summary>
        /// アニメ処理 -> 2D
        /// </summary>
        /// <returns></returns>
        IEnumerator execAnimePlay()
        {
            // Plays up to three named Animation clips on the camera, the background and the
            // characters, and can wait for one of them to finish.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execAnimePlay;

            Animation _cam = MainCamera.gameObject.GetComponent<Animation>();
            Animation _bg = BackStage.gameObject.GetComponent<Animation>();
            Animation _cha = CharsStage.gameObject.GetComponent<Animation>();

            // All three are stopped first, so the isPlaying checks below see them idle.
            _cam.Stop();
            _bg.Stop();
            _cha.Stop();

            if (stage.anime.camera_anime != string.Empty ||
                stage.anime.bg_anime != string.Empty ||
                stage.anime.sprite_anime != string.Empty)
            {
                if (stage.anime.camera_anime != string.Empty)
                {
                    if (!_cam.isPlaying)
                    {
                        _cam.Play(stage.anime.camera_anime);
                    }
                }
                if (stage.anime.bg_anime != string.Empty)
                {
                    if (!_bg.isPlaying)
                    {
                        _bg.Play(stage.anime.bg_anime);
                    }
                }
                if (stage.anime.sprite_anime != string.Empty)
                {
                    if (!_cha.isPlaying)
                    {
                        _cha.Play(stage.anime.sprite_anime);
                    }
                }
                //アニメ処理の場合のウエイト判定
                if (stage.anime.anime_wait > 0)
                {
                    float waitLength = 0f;

                    switch (stage.anime.anime_wait)
                    {
                    case 1:
                        waitLength = _cam[stage.anime.camera_anime].clip.length;
                        break;
                    case 2:
                        waitLength = _bg[stage.anime.bg_anime].clip.length;
                        break;
                    case 3:
                        waitLength = _cha[stage.anime.sprite_anime].clip.length;
                        break;
                    default:
                        waitLength = 0f;
                        break;
                    }

                    yield return new WaitForSeconds(waitLength);
                }
            }
        }
        /// <summary>
        /// 画像移動
        /// </summary>
        /// <returns></returns>
        IEnumerator execMovePlay()
        {
            // Starts tweens only; the coroutine does not wait for them, and execSceneView waits
            // stage.preWait afterwards.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execMovePlay;

            //bgtune
            for (int i = 0; i < stage.bgimage.Count; i++)
            {
                avgViewImageData mv;
                mv = stage.bgimage[i];

                if (mv == null) {continue;}

                //モーションあり && 時間あり -> 最初のモーションだけ適応する
                if (stage.bgimage[i].moveData.Count > 0 && mv.moveData[0].moveTime > 0f)
                {
                    BackStage.bgSprites[mv.id].setMoveTween(mv);
                }
            }
            //maintune
            for (int i = 0; i < stage.mainimage.Count; i++)
            {
                if (stage.mainimage[i] == null) { continue; }

                if (stage.mainimage[i].moveData.Count > 0)
                {
                    avgViewImageData mv;
                    mv = stage.mainimage[i];

                    // Character motions also start a colour tween on the sub sprite with the same
                    // id.
                    if (mv.moveData[0].moveTime > 0f)
                    {
                        CharsStage.Sprites[mv.id].setMoveTween(mv);
                        CharsStage.subSprites[mv.id].setColorTween(mv);
                    }
                }
            }
            //cameratune
            if (stage.camrrapos.moveData != null)
            {
                if (stage.camrrapos.moveData.Count > 0)
                {
                    if (stage.camrrapos.moveData[0].moveTime > 0f)
                    {
                        MainCamera.moveControl.setCamMoveTween(stage.camrrapos);
                        Debug.Log("stage.camrrapos.moveData.Count= "+stage.camrrapos.moveData.Count);
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// s is options.MoveActionEnable. When it is false, only sounds with delay 0 play and
        /// delayed ones are dropped; when it is true, every sound plays with its delay.
        /// </summary>
        IEnumerator execSoundPlay(bool s)
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execMovePlay;

            for (int i = 0; i < stage.audio.sound.Count; i++)
            {
                if (!stage.audio.sound[i].isEmpty())
                {
                    if (stage.audio.sound[i].CheckStop())
                    {
                        SoundManager5.Instance.StopSound();
                    }
                    else
                    {
                        Debug.Log("execSoundPlay(" + s + "/" + stage.audio.sound[i].file + ")= " + stage.audio.sound[i].delay);
                        if (!s)
                        {
                            if (stage.audio.sound[i].delay == 0)
                            {
                                // Each slot gets its own key from its position: slot 2 plays on
                                // "sfx2".
                                SoundManager5.Instance.PlaySound("sfx" + i, stage.audio.sound[i].file, 0f);
                            }
                        }
                        else
                        {
                            SoundManager5.Instance.PlaySound("sfx" + i, stage.audio.sound[i].file, stage.audio.sound[i].delay);
                        }
                    }
                }
            }

            // The atoms track is a single entry; a stop marker halts it, and otherwise its file
            // plays.
            if (!stage.audio.atoms.isEmpty())
            {
                if (stage.audio.atoms.CheckStop())
                {
                    SoundManager5.Instance.StopAtoms();
                }
                else
                {
                    SoundManager5.Instance.PlayAtoms(stage.audio.atoms.file);
                }
            }

            yield break;
        }

        void execTransSceneEnd()
        {
            // Runs as the fade-complete callback of execTransSceneLoad and at the end of
            // execTransScene; it releases the capture and hides the overlay.
            if (shot != null)
            {
                DestroyImmediate(shot, true);
                shot = null;
            }

            avgUiBase.CanvasFixEffect.enabled = false;
        }
        IEnumerator execTransSceneLoad()
        {
            // After a save is loaded, the overlay is tinted black at full alpha and fades to 0
            // over 1 s; the 1.1 s wait lets the fade finish before playback goes on.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execTransScene;

            RawImage fixe = avgUiBase.CanvasFixEffect;

            if (controlData.onLoaded)
            {
                fixe.color = new Color(0, 0, 0, 1f);
                fixe.enabled = true;
                fixe.texture = shot;

                TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions46.DOFade(fixe, 0f, 1f), Ease.Linear), execTransSceneEnd);

                yield return new WaitForSeconds(1.1f);
            }

            yield break;
        }
        /// <summary>
        /// PostEfx -> CanvasAvgFixEffectのリソース読み込み必要
        /// </summary>
        /// <returns></returns>
        IEnumerator execTransScene()
        {
            // Any tweens on the overlay's transform are killed before this fade starts.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execTransScene;
            ShortcutExtensions.DOKill(avgUiBase.CanvasFixEffect.transform, false);

            //fixは何れかの遷移を使う時に必ず使う昏く領域
            RawImage fixe = avgUiBase.CanvasFixEffect;
            // At a white tint, the captured previous frame covers the newly staged cut, then fades
            // out over fixdis_time. Example: fixdis_time 0.5 fades in 0.5 s and waits 0.6 s.
            fixe.color = new Color(1f, 1f, 1f, 1f);
            fixe.enabled = true;

            TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions46.DOFade(fixe, 0.0f, stage.effect.fixdis_time), Ease.Linear);

            yield return new WaitForSeconds(stage.effect.fixdis_time + 0.1f);

            execTransSceneEnd();
        }
        /// <summary>
        /// 直前の画像をキャプチャする
        /// </summary>
        /// <returns></returns>
        IEnumerator snapScreen()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.snapScreen;
            // Waiting for the end of the frame lets ReadPixels read the finished previous cut
            // before setViewDataExec changes anything.
            yield return new WaitForEndOfFrame();

            RawImage fixe = avgUiBase.CanvasFixEffect;
            // With a fixeffect name set, no capture is made and the overlay keeps whatever texture
            // it had.
            if (stage.effect.fixeffect != string.Empty)
            {
            }
            else
            {
                if (shot != null)
                {
                    Destroy(shot);
                    shot = null;
                }

                // The capture takes the whole screen at its current size. The previous shot is
                // destroyed first so that textures do not pile up.
                shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
                shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                // Apply with makeNoLongerReadable true uploads the pixels and drops the CPU copy.
                shot.Apply(true, true);
                fixe.texture = shot;
            }
            // The overlay is shown at full strength so the old frame stays on screen while the new
            // cut is staged beneath it.
            fixe.color = new Color(1f, 1f, 1f, 1f);
            fixe.enabled = true;

            yield break;
        }
        /// <summary>
        /// シーンの表示処理 ⇒ 基本的な描画要素はこの処理の中
        /// </summary>
        /// <returns></returns>
        IEnumerator execSceneView()
        {
            //描画設定の初期化 & ジャンプ処理に関するアレ
            setViewDataInitExec();

            // One frame passes after init before any mode checks or drawing.
            yield return 0;

            // Skip and auto are dropped unless a skip or auto control is on or the AvgSkip button
            // is held.
            if (!AvgDataControl.skipModeControls && 
                 !Input.GetButton("AvgSkip") && 
                 !AvgDataControl.autoModeControls)
            {
                //スキップ状態になっているモードが解除モードになっている場合のみ解除する
                onStopMode();
            }

            m_SkipSnap = AvgDataControl.isSkipModes;
            switch (AvgDataControl.skipModes)
            {
            case AvgDataControl.skipModeStatus.skiping:
                avgUiBase.onClickSkipWait();
                break;
            case AvgDataControl.skipModeStatus.auting:
                avgUiBase.onClickSkipWait();
                break;
            default:
                avgUiBase.NoneWaits();
                break;
            }

            // A capture is taken only for cuts with fixdis_enabled, outside skip mode and control
            // cuts, and with motion allowed.
            if (stage.effect.fixdis_enabled && !m_SkipSnap && !m_stageSkip && options.MoveActionEnable)
            {
                yield return StartCoroutine(snapScreen());
                Debug.Log(AvgDataControl.stageStatus);
                m_isShot = true;
            }
            else
            {
                m_isShot = false;
            }

            // Staging is left out for scene skips, indexes past the end and control cuts.
            if (m_stageDraws && !m_stageSkip)
            {
                yield return StartCoroutine(setViewDataExec());
                Debug.Log("setViewDataExec=> " + AvgDataControl.stageStatus);

            }

            // After a load the black fade runs; otherwise the captured crossfade runs if every
            // condition holds; otherwise the overlay is cleared and hidden.
            if (controlData.onLoaded)
            {
                yield return StartCoroutine(execTransSceneLoad());
                Debug.Log(AvgDataControl.stageStatus);
            }
            else if (stage.effect.fixdis_enabled && m_stageDraws && !m_stageSkip && !m_SkipSnap && options.MoveActionEnable && m_isShot)
            {
                yield return StartCoroutine(execTransScene());
                Debug.Log("----->" + AvgDataControl.stageStatus);
            }
            else
            {
                avgUiBase.CanvasFixEffect.color = new Color(0, 0, 0, 0f);
                avgUiBase.CanvasFixEffect.enabled = false;
                Debug.Log("=====>" + AvgDataControl.stageStatus);
            }

            if (!m_SkipSnap && !m_stageSkip)
            {
                yield return StartCoroutine(execSoundPlay(options.MoveActionEnable));
            }

            if (!m_SkipSnap && !m_stageSkip && options.MoveActionEnable)
            {
                yield return StartCoroutine(execMovePlay());
                yield return new WaitForSeconds(stage.preWait);
                Debug.Log("execMovePlay=> " + AvgDataControl.stageStatus);
            }

            // onLoaded is cleared after the first cut following a load, so the black fade happens
            // once.
            controlData.onLoaded = false;

            // The auto timer starts from zero for every cut.
            onResetAutoMode();
            if (stage.select_enable)
            {
                // With skipModeSelect on, reaching a choice ends skip or auto mode.
                if (options.skipModeSelect)
                {
                    onStopMode();
                }

                yield return StartCoroutine(execViewSelector());
                Debug.Log(AvgDataControl.stageStatus);

                avgUiBase.onClickSelectWait();
            }
            else
            {
                //テキストが無い場合または余韻処理を読んだ場合はスキップする
                if (!stage.window_enable || stage.window.text == string.Empty || m_stageSkip)
                {
                    onNexts();
                }
                else
                {
                    if (!m_SkipSnap)
                    {
                        if (AvgDataControl.isAutoModes)
                        {
                            avgUiBase.onClickAutoWait();
                        }
                        else
                        {
                            avgUiBase.onClickTextWait();
                        }
                    }

                    if (!m_isTextView)
                    {
                        coroutineMethod = execViewTxt();
                        yield return StartCoroutine(coroutineMethod);
                        coroutineMethod = null;
                        Debug.Log("execViewTxt=> " + AvgDataControl.stageStatus);
                    }

                    // Skip mode sets clickSkip so Update advances on the next frame; auto mode
                    // starts the timer; otherwise playback waits for a click.
                    if (AvgDataControl.isSkipModes)
                    {
                        AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickSkip;
                    }
                    else if (AvgDataControl.isAutoModes)
                    {
                        AvgDataControl.stageStatus = AvgDataControl.StageStatus.autoWaits;
                        onStartAutoMode();
                    }
                    else
                    {
                        AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                        avgUiBase.onClickWait();
                    }
                }
            }

            yield break;
        }
        IEnumerator automodeTimeout()
        {
            // Waits the current m_autoModeExecTime, marks the status, then advances.
            m_autoModeWaitStartCount = 0f;
            yield return new WaitForSeconds(m_autoModeExecTime);

            AvgDataControl.stageStatus = AvgDataControl.StageStatus.automodeTimeout;
            onNexts();
        }

        //シーンの読み込み⇒初期化処理
        void setViewDataInitExec()
        {
            // Defaults apply before the index check, so an index past the last cut leaves drawing
            // and skipping off.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.setViewDataInitExec;

            m_stageSkip = false;
            m_stageDraws = true;
            if (cutdata.cuts.Count > controlData.indexNum)
            {
                stage = cutdata.cuts[controlData.indexNum];
                // A control cut is passed over: it gets no staging and is left without waiting.
                m_stageSkip = stage.controlCut;

                m_stageDraws = setViewDataInitExecNormal(stage);
            }
            else
            {
                m_stageDraws = false;
                m_stageSkip = false;
            }
        }
        private bool setViewDataInitExecNormal(avgViewControlData st)
        {
            bool ret = true;


            // The subtitle is stored for saves and for the scene-jump banner text.
            gameDatas.Instance.rootManagerSave.SaveSubName = st.subTitle;

            // The cut's jump data overwrites any earlier values every time a cut starts.
            controlData.jumplabel = st.jumplabel;
            controlData.jumpfile = st.jumpfile;


            //ユーザー読み込みイベントの登録
            if (st.preEvent != null)
            {
                int ireturn = executeEvent(st.preEvent, coreEventClassBase.EventType.Pre, -1);
                // A Pre event can pick a label by index: returning 1 with labels [a, b] sets
                // jumplabel to b, while -1 or an index out of range keeps the cut's own label.
                if (ireturn > -1 && ireturn < st.preEvent.label.Count)
                {
                    controlData.jumplabel = st.preEvent.label[ireturn];
                }
            }

            if (controlData.jumplabel != string.Empty)
            {
                Debug.Log("setViewDataExec.controlData.jumplabel= " + controlData.jumplabel);
            }

            // A scene recorded for skipping is jumped over unless the cut is a selector or
            // recollection mode is on; all sound stops and the banner shows "SaveName SubName", or
            // an empty name when there is no subtitle.
            if (systemData.sceneSkipCheck(st.fileTag, options) && !st.select_enable && !AvgDataControl.sceneRecollectionMode)
            {
                ret = false;
                m_stageSkip = true;

                //保存されているシーンにジャンプして場面をスキップする
                SoundManager5.Instance.StopAll();

                string sceneSaveName = string.Empty;
                if (gameDatas.Instance.rootManagerSave.SaveSubName != string.Empty)
                {
                    sceneSaveName = gameDatas.Instance.rootManagerSave.SaveName + " " + gameDatas.Instance.rootManagerSave.SaveSubName;
                }
                avgUiBase.ShowSceneJump(true, sceneSaveName);

                AvgDataControl.stageStatus = AvgDataControl.StageStatus.sceneSkip;
            }
            else
            {
                avgUiBase.ShowSceneJump(false, string.Empty);
            }

            if (st.window != null)
            {
                // GetReadLog runs before execViewTxt marks the line, so an unread line with
                // skipModeType off ends skipping right here.
                if (st.window_enable && st.window.text != string.Empty && !systemData.GetReadLog(controlData.filename, controlData.indexNum))
                {
                    if (!options.skipModeType)
                    {
                        if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.skiping))
                        {
                            onStopMode();
                        }
                    }
                }
            }

            return ret;
        }
        IEnumerator setViewDataExec()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.setViewDataExec;

            // During skip mode, or with motion off, images and the camera are set at once instead
            // of animated.
            bool skp = m_SkipSnap || !options.MoveActionEnable;
            if (stage != null)
            {
                //保存用の画像管理
                for (int i = 0; i < stage.bgimage.Count; i++)
                {
                    // Backgrounds whose path contains savedImageDir are logged by file name
                    // without extension: "dir/name.png" logs "name".
                    if (stage.bgimage[i].image.IndexOf(options.savedImageDir) != -1)
                    {
                        systemData.SetImageLog(Path.GetFileNameWithoutExtension(stage.bgimage[i].image));
                    }
                }

                // Backgrounds go first, then sub sprites, then main sprites.
                BackStage.SetBGSprite(stage.bgimage, false, skp);

                CharsStage.SetSubSprite(stage.subimage, false, skp);

                CharsStage.SetSprite(stage.mainimage, false, skp);

                if (skp)
                {
                    MainCamera.moveControl.setData2Transform(stage.camrrapos);
                }
                else
                {
                    MainCamera.moveControl.updateCam2Transform(stage.camrrapos);
                }

                if (stage.effect.cam_efx_enable)
                {
                    MainCamera.SetCameraEfx(stage.effect);
                }
                else
                {
                    MainCamera.SetCameraEfx(null);
                }

                // Each light is handled only if its object exists; the enable flag is always
                // applied, but settings are pushed only when it is enabled.
                if (BackStage.Pointlight != null)
                {
                    BackStage.Pointlight.lights.enabled = stage.lights.point.enable;

                    if (stage.lights.point.enable)
                    {
                        BackStage.SetPointlight(stage.lights.point);
                    }
                }

                if (BackStage.SpotlightL != null)
                {
                    BackStage.SpotlightL.lights.enabled = stage.lights.spotL.enable;

                    if (stage.lights.spotL.enable)
                    {
                        BackStage.SetSpotlight(SpotSide.Left, stage.lights.spotL);
                    }
                }

                if (BackStage.SpotlightR != null)
                {
                    BackStage.SpotlightR.lights.enabled = stage.lights.spotR.enable;

                    if (stage.lights.spotR.enable)
                    {
                        BackStage.SetSpotlight(SpotSide.Right, stage.lights.spotR);
                    }
                }

                if (BackStage.DirectLight != null)
                {
                    BackStage.DirectLight.lights.enabled = stage.lights.direct.enable;

                    if (stage.lights.direct.enable)
                    {
                        BackStage.SetDirectLight(stage.lights.direct);
                    }
                }

                if (stage.window != null)
                {
                    // Fix image and face image follow the window data even when the window itself
                    // is hidden.
                    avgUiBase.CanvasFixImage.enabled = stage.window.fiximage_enable;
                    avgUiBase.CanvasWindow.SetFaceImage(stage.window.faceimage, imagemode, stage.window.faceimage_enable);
                    if (stage.window_enable)
                    {
                        avgUiBase.windowShow();
                        avgUiBase.CanvasWindow.SetWindowImage(stage.window.windowimage, imagemode);
                    }
                    else
                    {
                        avgUiBase.windowHide();
                    }
                }
                else
                {
                    avgUiBase.windowHide();
                }
            }

            //スキップ中のBGM停止処理
            if (m_SkipSnap)
            {
                SoundManager5.Instance.StopPlayBgmSkip(stage.audio.bgm.file);
            }
            else
            {
                SoundManager5.Instance.StopPlayBgm(stage.audio.bgm.file);
            }
            // Only non-empty BGM files are logged.
            if (!stage.audio.bgm.isEmpty())
            {
                systemData.SetBgmLog(stage.audio.bgm.file);
            }

            // A voice stop marker takes effect during staging, before any text is shown.
            if (stage.audio.voice.CheckStop())
            {
                SoundManager5.Instance.StopVoice();
            }

            yield break;
        }

        //オートモードに関する処理
        /// <summary>
        /// シーンに表示がまだ処理中のままでオートモードの発信
        /// </summary>
        public void onStartAutoMode()
        {
            // Restarts the auto timer and puts Update into the auto wait.
            m_autoModeWaitStartCount = 0f;
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.autoWaits;
        }
        /// <summary>
        /// オートモードのウエイトをリセットする処理
        /// </summary>
        public void onResetAutoMode()
        {
            // Clears the timer, the wait time and the voice flag together, so the next auto wait
            // starts fresh.
            m_autoModeWaitStartCount = 0;
            m_autoModeExecTime = 0;
            m_autoModeIsVoice = false;
        }

        public bool TestSkipMode()
        {
            // True when skipModeType is off and the current line was not yet read.
            return (!options.skipModeType && !m_isReadLine ? true : false);
        }
        /// <summary>
        /// スキップモードの動作
        /// </summary>
        public bool onSkipMode()
        {
            // The mode passes through start before skiping; a click wait becomes clickSkip for
            // Update to advance next frame, and typing is cut short. Returns true on every path.
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.start);

            SoundManager5.Instance.StopVoice();
            SoundManager5.Instance.StopAtoms();
            SoundManager5.Instance.StopSound();

            avgUiBase.onClickSkipWait();
            
            if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits)
            {
                AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickSkip;
            }
            else if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewTxt)
            {
                //テキスト表示中だったらテキスト表示中のチェックステータスを解除する
                onSkipText();
            }
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.skiping);
            return true;
        }
        /// <summary>
        /// オートモードの動作
        /// </summary>
        public bool onAutoMode()
        {
            // Advances at once whatever the status; the checks in execSceneView that follow its
            // first yield run after auting is set below.
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.start);

            avgUiBase.onClickAutoWait();

            onNexts();
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.auting);
            return true;
        }
        /// <summary>
        /// 全てのモードを解除させる
        /// </summary>
        public void onStopMode()
        {
            // Nothing happens when the mode is already stop or stndby; every other path ends in
            // stndby.
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stop) || AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby))
            {
                return;
            }
            avgUiBase.resetAutoSkip();
            Debug.Log("AvgDataControl.skipModeControlStatus.onStopMode");

            // Leaving auto mode mid-text switches the UI to the text wait and ends the typing;
            // leaving it during the auto wait turns that into a click wait.
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.auting))
            {
                AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stop);
                onResetAutoMode();

                if (m_isTextView)
                {
                    avgUiBase.onClickTextWait();
                    m_onTextView_skip = false;
                }
                else if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.autoWaits)
                {
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                    avgUiBase.onClickWait();
                }
            }
            else if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickSkip)
            {
                AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stop);

                AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                avgUiBase.onClickWait();
            }

            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stndby);
        }
        /// <summary>
        /// テキストの表示貴時速をキャンセル
        /// </summary>
        public void onSkipText()
        {
            // Only clears the flag; the execViewTxt loop reacts to it on its next frame.
            m_onTextView_skip = false;
        }
        //イベント処理
        public int executeEvent(avgViewCallbackEventData ev, coreEventClassBase.EventType tp, int sel)
        {
            // Returns -1 when no function is called.
            int b = -1;

            // For any type other than Select, a testMode of 0 or more is returned directly and no
            // function runs; for Select it replaces sel instead.
            if (tp != coreEventClassBase.EventType.Select && ev.testMode > -1)
            {
                b = ev.testMode;
            }
            else
            {
                // The guard reads the current cut's event function name; callers here pass
                // stage.preEvent or st, which setViewDataInitExec has just made the current stage.
                if(stage.preEvent.func != string.Empty)
                {
                    Debug.Log("executeEvent(" + ev.func + "[" + ev.option + "])= " + b);
                    if (tp == coreEventClassBase.EventType.Select && ev.testMode > -1)
                    {
                        sel = ev.testMode;
                    }

                    // Arguments in order: file, cut, selection, option, event type.
                    b = m_avgEventUser.callFunction(ev.func, new object[] { cutdata, stage, sel, ev.option, tp }, null);
                }
            }
            return b;
        }

        public void onNexts()
        {
            // With motion off, tweens are stopped with stopTweenNext; otherwise stopTween is used,
            // on every background sprite, character sprite and the camera, before the cut ends.
            if (!options.MoveActionEnable)
            {
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTweenNext();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTweenNext();
                }
                MainCamera.moveControl.stopTweenNext();
            }
            else
            {
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTween();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTween();
                }
                MainCamera.moveControl.stopTween();
            }
            onCutsEnd();
        }
        /// <summary>
        /// シーンの終了
        /// </summary>
        public void onCutsEnd()
        {
            //ユーザー選択イベントの登録
            if (stage.preEvent != null)
            {
                // The Post event's return value is ignored.
                executeEvent(stage.preEvent, coreEventClassBase.EventType.Post, -1);
            }

            // The index moves past the finished cut before cutsNext resolves any jump or return.
            controlData.indexNum++; 

            cutsNext();
        }

        /// <summary>
        /// シーンがロードされた時点での実行するコード
        /// </summary>
        /// <returns></returns>
        IEnumerator cutsStart()
        {
            // Stops voice, atoms and sound so nothing carries over into a newly loaded file.
            Debug.Log("cutsStart");
            SoundManager5.Instance.StopVoice();
            SoundManager5.Instance.StopAtoms();
            SoundManager5.Instance.StopSound();

            // With skipModeScene on, skip or auto mode ends on each file load.
            if (options.skipModeScene)
            {
                onStopMode();
            }

            switch (AvgDataControl.skipModes)
            {
            case AvgDataControl.skipModeStatus.skiping:
                avgUiBase.onClickSkipWait();
                break;
            case AvgDataControl.skipModeStatus.auting:
                avgUiBase.onClickSkipWait();
                break;
            default:
                avgUiBase.NoneWaits();
                break;
            }

            //シーン終了イベント
            if (controlData.jumplabel == "scene")
            {
                controlData.jumplabel = string.Empty;
                UnityEngine.SceneManagement.SceneManager.LoadScene(controlData.filename);
                yield break;
            }

            //シーンファイルの読み込み
            cutdata = onLoadBytes(controlData.filename, scenariomode);
            // A file that does not load is logged and ends the scenario, going on to the next node.
            if (cutdata == null) 
            {
                Debug.LogError(controlData.filename + "が読み込めなかったか他の原因");
                RootManagers.RootManager.goRootNode(string.Empty);
                yield break;
            }

            Debug.Log("スタートインデックス= " + controlData.indexNum);
            Debug.Log("cutsStart.jumplabel= " + controlData.jumplabel);

            controlData.indexMax = cutdata.cuts.Count;
            // A saved index past the end is clamped to the last cut: with 10 cuts, index 12
            // becomes 9.
            if (controlData.indexNum >= controlData.indexMax)
            {
                controlData.indexNum = controlData.indexMax - 1;
            }

            //ユーザー読み込みイベントの登録
            if (cutdata.fileEvent != string.Empty)
            {
                // The file-level event runs with no cut and selection -1, as a Load event.
                m_avgEventUser.callFunction(cutdata.fileEvent, new object[] { cutdata, null, -1, null, coreEventClassBase.EventType.Load }, null);
            }

            cutsNext();
            yield break;
        }
        /// <summary>
        /// シーンが遷移した時点で実行するコード
        /// </summary>
        public void cutsNext()
        {
            // Whether the voice carries over from the previous cut is left to StopVoiceCheck with
            // VoiceCutEnable.
            SoundManager5.Instance.StopVoiceCheck(options.VoiceCutEnable);

            Debug.Log("cutsNext= " + controlData.indexNum + " / " + cutdata.count);
            // The window is blanked before anything else, so a jump does not leave old text
            // showing.
            avgUiBase.CanvasWindow.SetText(string.Empty, string.Empty);

            Debug.Log("controlData.jumpfile= " + controlData.jumpfile);
            Debug.Log("controlData.jumplabel= " + controlData.jumplabel);

            //タグコントロール
            if (stage != null)
            {
                // Scene-skip records are saved from the cut just finished, when its tag contains
                // "saveTagControl;".
                if (stage.fileTag.IndexOf("saveTagControl;") != -1)
                {
                    systemData.sceneSkipSave(stage.fileTag, options);
                }
            }

            //メインメニューへの強制移動
            if (controlData.jumplabel == "QUIT")
            {
                controlData.jumplabel = string.Empty;
                cutsEnd();
                return;
            }

            if (stage != null)
            {
                //コールスタック push
                if (stage.controlCall == 1)
                {
                    //submenu代替物の登録(スタックコール)
                    controlData.stackCall(controlData.filename, controlData.indexNum);
                    stage.controlCall = 0;
                }
                //コールスタック pop
                else if (stage.controlCall == 2)
                {
                    //submenuから戻るときの代替物(スタックコール)
                    avgDataControlUser.CALLSTACKS call = controlData.returnCall();
                    controlData.jumpfile = call.file;
                    controlData.indexNum = call.index;
                    stage.controlCall = 0;
                }
            }

            //ラベルジャンプ
            // With a jump file the label is kept for the next file: cutsStart reads "scene" and its
            // cutsNext finds the label there.
            if (controlData.jumplabel != string.Empty && controlData.jumpfile == string.Empty)
            {
                // An unknown label falls back to index 0 in seekLabelIndex.
                controlData.indexNum = seekLabelIndex(controlData.jumplabel);
                controlData.jumplabel = string.Empty;
            }

            //ファイル読み込み
            if (controlData.jumpfile != string.Empty)
            {
                // A jump file replaces filename and restarts loading; cutsStart keeps indexNum
                // apart from clamping.
                controlData.filename = controlData.jumpfile;
                controlData.jumpfile = string.Empty;
                StartCoroutine(cutsStart());
                return;
            }
            //テキストの表示数量
            if (cutdata.cuts.Count > controlData.indexNum)
            {

                StartCoroutine(execSceneView());
                return;
            }

            cutsEnd();
        }
        /// <summary>
        /// シーン終了時の処理
        /// </summary>
        public void cutsEnd()
        {
            //平たく説明するとシーン終了処理とか最終処理とか
            Debug.Log("RootManagerEnd -> " + stage.jumpOtption);

            // BGM fades over 1 s, and the last played cut's jumpOtption picks the next root node.
            SoundManager5.Instance.StopBgmFadeCut(1f);

            RootManagers.RootManager.nextRootNode(stage.jumpOtption);

            RootManagers.RootManager.goRootNode();
        }

        /// <summary>
        /// セーブ用のデータを外部から読み込んだときのジャンプ
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public int seekLabelIndex(string l)
        {
            // Labels starting with "Begin" always map to the first cut.
            if (l.IndexOf("Begin") == 0)
            {
                return 0;
            }

            // The first cut whose labelname matches wins, and a missing label gives 0. Example: a
            // label on the fourth cut returns 3.
            int N = cutdata.cuts.FindIndex(delegate(avgViewControlData a) { return a.labelname == l; });

            if (N == -1) { N = 0; }

            Debug.Log("seekLabelIndex(" + l + ")=" + N);
            return N;
        }


        //--------------------------------------------------------------------------
        //ファイル読み込み系
        //--------------------------------------------------------------------------
        public avgViewControlRoot onLoadResBytes(string fn)
        {
            if (fn != string.Empty)
            {
                // Resource path under "scenario/"; an empty name returns null without loading.
                string filepath = "scenario/" + fn;

                avgViewControlRoot b = binaryLoad.LoadFromBinaryResources<avgViewControlRoot>(filepath);
                Debug.Log("onLoadResBytes(" + (b != null ? b.cuts.Count : -1) + ")=" + filepath);

                return b;
            }
            Debug.Log("onLoadResBytes.unloding");
            return null;
        }
        public avgViewControlRoot onLoadBytes(string fn, binaryLoad.LoadType md)
        {
            if (fn != string.Empty)
            {
                string filePath;
                string downFile = fn + ".bytes";
                // The path is built as StreamingAssets/loadDataDir/fn.bytes: fn "x" with
                // loadDataDir "d" reads ".../d/x.bytes".
                string fileName = options.loadDataDir + "/" + downFile;

                avgViewControlRoot avgdata = null;

                Debug.Log("onLoadBytes.シナリオロード開始= " + downFile);
                filePath = Application.streamingAssetsPath + "/" + fileName;
                avgdata = binaryLoad.LoadFromBinaryFileZip<avgViewControlRoot>(filePath);

                if (avgdata != null)
                {
                    Debug.Log("StreamingAssets.ロード= " + filePath + "->" + avgdata.cuts.Count);
                }
                else
                {
                    Debug.Log("シナリオがロードできませんでした= " + fileName + avgdata);
                }
                // Null when loading fails; cutsStart then logs the error and leaves for the root
                // node.
                return avgdata;
            }
            return null;
        }
    }
}
