using UnityEngine;
using UnityEngine.UI;
namespace AvgSystem{
	//選択肢 (最大8個)
	public class AvgCanvasSelectHandler : ControlBase {
		[SerializeField]private Button[] m_Buttons = new Button[8];//Select0..Select7
		[SerializeField]private Text[] m_Texts = new Text[8];//Select0/Text..Select7/Text
		[SetComponent("./avgPrefab/avgPlayer")][SerializeField]private AvgDataModel m_avgDataModel;

		public override void ResetControlComponents(){
			SetControlComponents();
		}
		public override void SetControlComponents(){
			for(int i = 0; i < m_Buttons.Length; i++){
				m_Buttons[i] = transform.Find("Select" + i).GetComponent<Button>();
				m_Texts[i] = transform.Find("Select" + i + "/Text").GetComponent<Text>();
			}
		}
		/// <summary>
		/// Registers itself, wires each choice button to its index and stays hidden until a choice
		/// cut opens it.
		/// </summary>
		void Start(){
			CoreModalControl.Instance.addModal(this.gameObject);
			for(int i = 0; i < m_Buttons.Length; i++){
				int n = i;
				m_Buttons[i].onClick.AddListener(()=>{ OnSelect(n); });
			}
			gameObject.SetActive(false);
		}
		public void selectReset(){
			for(int i = 0; i < m_Buttons.Length; i++){
				m_Buttons[i].gameObject.SetActive(false);
			}
		}
		public void selectSet(int index,string text){
			m_Texts[index].text = text;
			m_Buttons[index].gameObject.SetActive(true);
		}
		public void selectShow(bool show){
			gameObject.SetActive(show);
		}
		/// <summary>
		/// The modal closes first so the player gets input back, then the model follows the
		/// chosen branch. Only the first choice of an opening counts.
		/// </summary>
		public void OnSelect(int n){
			if(!isShow){return;}
			isShow = false;
			CoreModalControl.Instance.restorModal(this.gameObject);
			m_avgDataModel.onSelected(n);
		}
		public override void OnOpen(){
			isShow = true;
			selectShow(true);
			OnUnlockInputFirst(m_Buttons[0].gameObject);
			EndModelEvent();
		}
		public override void OnClose(){
			isShow = false;
			selectShow(false);
			EndModelEvent();
		}
		public override void OnKeyUpdate(){
		}
	}
}
