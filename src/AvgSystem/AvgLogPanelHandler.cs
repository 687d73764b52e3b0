/*
 * Shows one conversation log entry. SetLogView fills the name and text labels and keeps the voice
 * name, which OnPlayVoice replays through the sound manager; SetColor tints the panel's own
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace AvgSystem {
	public class AvgLogPanelHandler : ComponentsBase  {

		// 名前
		[SetComponent("NameText")][SerializeField] Text nametext;
		// ログテキスト
		[SerializeField][SetComponent("Text")] Text logtext;
		// ボイス会話中イメージ
		[SetComponent("VoiceImage")] [SerializeField] GameObject		VoiceImage;
		// バックパネル
		[SetComponent("this")][SerializeField] Button			m_panelButton;

		string	voiceName = string.Empty;


		public override void ResetControlComponents() {

			m_panelButton = this.GetComponent<Button>();
		}
		
		// コンポーネントのセット
		public override void SetControlComponents() {

			m_panelButton = this.GetComponent<Button>();
		}		
		
		void Awake (){
		}

		void Start (){
		}
		
		void Update () {
		}

		/// <summary>
		/// True gives the button a faint white normal tint at 0.1 alpha, and false makes it fully
		/// transparent; the ColorBlock struct is copied, changed and assigned back.
		/// </summary>
		public void SetColor( bool cl){
			ColorBlock c = m_panelButton.colors;
			if( cl){
				c.normalColor = new Color(1f,1f,1f,0.1f);
			}else{
				c.normalColor = new Color(1f,1f,1f,0f);
			}
			m_panelButton.colors = c;
		}

		public void SetLogView( AvgCanvasLogControl.LogControlData ld){
			nametext.text = ld.name;
			// Semicolons become line breaks, so "a;b" shows on two lines.
			logtext.text = ld.text.Replace(";","\n");
			voiceName = ld.voice;
			if( VoiceImage){
				// The marker shows only for a real voice name, not for an empty one or "Stop".
				VoiceImage.SetActive( (voiceName != string.Empty) && ( voiceName != "Stop"));
			}
		}

		//	保存しているボイスを再生する
		public void OnPlayVoice(){
			if( (voiceName != string.Empty) && ( voiceName != "Stop")){
				soundManager.PlayVoice( voiceName,false,false);
			}
		}

	}
}
