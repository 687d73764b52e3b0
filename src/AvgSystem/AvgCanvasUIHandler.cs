/*
 * Tracks which kind of input the scenario is waiting for and exposes the skip and auto indicator
 * objects; the mode starts as None and changes only through SetModes.
 */
using UnityEngine;
namespace AvgSystem{
	//ui全体要素 (入力待ちの種類とスキップ・オート表示)
	public class AvgCanvasUIHandler : ComponentsBase {
		public enum ModeType {
			Wait,
			Select,
			Skip,
			Auto,
			None,
			Text
		}
		[SetComponent("SkipImage")][SerializeField]private GameObject m_SkipImage;//スキップ中表示
		[SetComponent("AutoImage")][SerializeField]private GameObject m_AutoImage;//オート中表示
		private ModeType m_mode = ModeType.None;

		public ModeType mode{
			get{
				return m_mode;
			}
		}
		public GameObject SkipImage{
			get{
				return m_SkipImage;
			}
		}
		public GameObject AutoImage{
			get{
				return m_AutoImage;
			}
		}
		public void SetModes(ModeType m){
			m_mode = m;
		}
	}
}
