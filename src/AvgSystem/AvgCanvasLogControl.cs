using UnityEngine;
using UnityEngine.UI;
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
		[SetComponent("LogLines")][SerializeField]private GameObject m_LogLines;//行の親
		List<GameObject> m_Logs = new List<GameObject>();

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
		/// One row per logged line, oldest first; the newest row is selected. A row's click replays
		/// its voice.
		/// </summary>
		public override void OnOpen(){
			if(!isShow){
				isShow = true;
				gameObject.SetActive(true);
				GameObject row = null;
				foreach(avgDataControlUser.SCENARIOLOG ld in scenarioLog){
					row = Instantiate(m_LogPanel) as GameObject;
					row.transform.SetParent(m_LogLines.transform);
					row.name = "log" + m_Logs.Count;
					row.SetActive(true);
					AvgLogPanelHandler p = row.GetComponent<AvgLogPanelHandler>();
					p.SetLogView(new LogControlData{name = ld.name,text = ld.text,voice = ld.voice});
					row.GetComponent<Button>().onClick.AddListener(p.OnPlayVoice);
					m_Logs.Add(row);
				}
				OnUnlockInputFirst(row);
			}else{
				OnUnlockInput();
			}
			EndModelEvent();
		}
		public override void OnClose(){
			isShow = false;
			for(int i = 0; i < m_Logs.Count; i++){
				Destroy(m_Logs[i]);
			}
			m_Logs.Clear();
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
