/*
 * Shows the current value, less any animation remainder, with an arrow and the gap to m_value2 as
 * Unity rich text.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（カウント表示＆最大値を表記）
	// -------
	[DisallowMultipleComponent]
	public class valueSta2Control : valueControl
	{
		[SerializeField] private string	m_mode = null;

		public string mode {
			get{ return m_mode; }
			set{ m_mode = value; }
		}

		// 数値の表示
		public override void drawValue()
		{
			double value1 = m_value1 - aniCount;
			double value2 = m_value2;

			if (m_TextTarget != null)
			{
				int current = (int)value1;
				int diff = (int)value2 - current;

				// {0,-3} left-aligns the value in three characters, so current 12 and value2 15
				// give "12  ↑3" in cyan. When both are 0 the text is empty.
				string strFix = "{0,-3}";
				if (diff > 0) { strFix = "{0,-3} <color=cyan>↑{1}</color>"; }
				else if (diff < 0) { strFix = "{0,-3} <color=red>↓{1}</color>"; }
				else if (current == 0 && diff == 0) { strFix = string.Empty; }

				m_TextTarget.text = string.Format(strFix, current, Mathf.Abs(diff));
			}

		}

	}
}
