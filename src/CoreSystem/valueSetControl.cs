/*
 * Shows m_value1 and m_value2 with their maxima through the m_fix format, counting toward an
 * animated target by subtracting aniCount.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（カウント表示＆最大値を表記）
	// -------
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueSetControl")]
	public class valueSetControl : valueControl
	{
		[SerializeField] protected string	m_mode = null;

		public string mode {
			get{ return m_mode; }
			set{ m_mode = value; }
		}


		// 数値の表示
		public override void drawValue()
		{
			// Bounds apply even when 0, so with max1 at 0 any positive value shows as 0.
			double value1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);
			double value2 = GetClamp(m_value2					, m_min2, m_max2);

			bool zeroOne =
				(m_zeroNone == true &&
				 value1 == 0 && value2 == 0
				)?
				  true
				 :false;


			if (m_TextTarget != null)
			{
				if (plusOne == true)
				{
					// plusOne adds 1 before flooring, so 0 to 99 reads as 1 to 100, and the maxima
					// are shifted too.
					m_TextTarget.text = GetString(m_fix,GetInt(value1+1),GetInt(max1+1),GetInt(value2+1),GetInt(max2+1),zeroOne);
				}
				else
				{
					m_TextTarget.text = GetString(m_fix,GetInt(value1),GetInt(max1),GetInt(value2),GetInt(max2),zeroOne);
				}

			}
		}
	}
}
