/*
 * Holds the scenario player's playback and skip/auto state in statics shared across the program,
 * plus this scene's stage, camera and UI references. Awake and StartAvg both reset the statics, so
 * each new scene and each playback begins at setViewDataInitExec and standby with no skip or auto
 * request. StartAvg clears the UI and camera, hands this control to the model and only then starts
 * it.
 */
using UnityEngine;
namespace AvgSystem{
	//avgPrefab 本体 : シナリオ再生の状態と舞台の参照
	public class AvgDataControl : ComponentsBase {
		//カット再生の状態
		public enum StageStatus {
			setViewDataInitExec,
			setViewDataExec,
			snapScreen,
			execTransScene,
			execMovePlay,
			execAnimePlay,
			execViewTxt,
			execViewSelector,
			clickWaits,
			autoWaits,
			clickSkip,
			automodeTimeout,
			sceneSkip
		}
		//スキップ・オートの状態
		public enum skipModeStatus {
			stndby,
			start,
			skiping,
			auting,
			stop
		}
		[SetComponent("avgPlayer")][SerializeField]private AvgDataModel m_avgDataModel;
		[SetComponent("./BackStage")][SerializeField]private AvgBackStageHandler m_BackStage;
		[SetComponent("./CharsStage")][SerializeField]private AvgCharsStageHandler m_CharsStage;
		[SetComponent("./MainCamera")][SerializeField]private AvgMainCameraHandler m_MainCamera;
		[SetComponent("./AvgUiControl")][SerializeField]private AvgUiControl m_avgUiBase;

		public static StageStatus stageStatus{get;set;}
		/// <summary>
		/// Only SetSkipModes writes this; isSkipModes and isAutoModes are true just in the skiping
		/// and auting states.
		/// </summary>
		public static skipModeStatus skipModes{get;private set;}
		//UIからのスキップ・オート要求
		public static bool skipModeControls{get;set;}
		public static bool autoModeControls{get;set;}
		//回想モード
		public static bool sceneRecollectionMode{get;set;}

		public static bool isSkipModes{
			get{
				return skipModes == skipModeStatus.skiping;
			}
		}
		public static bool isAutoModes{
			get{
				return skipModes == skipModeStatus.auting;
			}
		}
		public static void SetSkipModes(skipModeStatus s){
			skipModes = s;
		}
		public static bool TestSkipModes(skipModeStatus s){
			return skipModes == s;
		}
		public AvgBackStageHandler BackStage{
			get{
				return m_BackStage;
			}
		}
		public AvgCharsStageHandler CharsStage{
			get{
				return m_CharsStage;
			}
		}
		public AvgMainCameraHandler MainCamera{
			get{
				return m_MainCamera;
			}
		}
		public AvgUiControl avgUiBase{
			get{
				return m_avgUiBase;
			}
		}
		/// <summary>
		/// A new scenario scene starts from standby with no mode requests before its first Update,
		/// whatever the last one ended in.
		/// </summary>
		void Awake(){
			ResetModes();
		}
		static void ResetModes(){
			stageStatus = StageStatus.setViewDataInitExec;
			SetSkipModes(skipModeStatus.stndby);
			skipModeControls = false;
			autoModeControls = false;
		}
		/// <summary>
		/// Playback starts from standby with no mode requests and a cleared stage.
		/// </summary>
		public void StartAvg(){
			// Static values outlive a scene, so they are reset here as well as in Awake.
			ResetModes();
			m_avgUiBase.SetClear();
			m_MainCamera.SetClear();
			// The model is given this control before onStartAvg, so control is set before playback
			// starts.
			m_avgDataModel.SetControl(this);
			m_avgDataModel.onStartAvg();
		}
	}
}
