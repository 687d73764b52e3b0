using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
namespace AvgSystem{
	//バックログ (表示した行は avgDataControlUser.scenarioLog に保存する)
	public class AvgCanvasLogControl : ControlBase {
		public class LogControlData {
			public string name;
			public string text;
			public string voice;
		}
		[SetComponent("LogPanel")][SerializeField]private GameObject m_LogPanel;//1行のひな形 (AvgLogPanelHandler, Button)
		[SetComponent("LogLines")][SerializeField]private coreListHandler m_LogLines;//行のリスト (ひな形は m_LogPanel)

		List<avgDataControlUser.SCENARIOLOG> scenarioLog{
			get{
				return gameDatas.Instance.avgDataUser.scenarioLog;
			}
		}
		/// <summary>
		/// Registers itself and stays hidden until the modal system opens it.
		/// </summary>
		void Start(){
			CoreModalControl.Instance.addModal(this.gameObject);
			m_LogPanel.SetActive(false);
			gameObject.SetActive(false);
		}
		public void SetLog(string name,string text,string voiceFile){
			// a line equal to the last one logged is not logged again: a loaded save shows its saved line again
			var last = scenarioLog.Count > 0 ? scenarioLog[scenarioLog.Count - 1] : null;
			if(last != null && last.name == name && last.text == text) return;
			scenarioLog.Add(new avgDataControlUser.SCENARIOLOG(name,text,voiceFile));
		}
		/// <summary>
		/// One row per logged line, one under another, oldest first; the newest row is selected. A
		/// row's click replays its voice.
		/// </summary>
		public override void OnOpen(){
			if(!isShow){
				isShow = true;
				gameObject.SetActive(true);
				m_LogLines.DrawList(scenarioLog.Count, ev => {
					avgDataControlUser.SCENARIOLOG ld = scenarioLog[ev.index];
					ev.obj.SetActive(true);
					AvgLogPanelHandler p = ev.obj.GetComponent<AvgLogPanelHandler>();
					p.SetLogView(new LogControlData{name = ld.name,text = ld.text,voice = ld.voice});
					ev.obj.GetComponent<Button>().onClick.AddListener(p.OnPlayVoice);
				});
				StartCoroutine(SelectNewest());
			}else{
				OnUnlockInput();
				EndModelEvent();
			}
		}
		// a row scrolls the list to itself once it has started, so the newest is selected a frame later
		IEnumerator SelectNewest(){
			yield return null;
			OnUnlockInputFirst(m_LogLines.Lists[m_LogLines.Lists.Count - 1]);
			EndModelEvent();
		}
		public override void OnClose(){
			isShow = false;
			m_LogLines.clearList();
			gameObject.SetActive(false);
			EndModelEvent();
		}
		//キャンセル・右クリックで閉じる
		public override void OnRightClick(){
			CoreModalControl.Instance.restorModal(this.gameObject);
		}
		public override void OnKeyUpdate(){
		}
	}
}
