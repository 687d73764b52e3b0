/*
 * Fills two images as shares of m_SpMax, one for the floored maximum and one for the floored,
 * clamped current value.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（Sp表示＆最大値を表記）
	// -------
	[DisallowMultipleComponent]
	public class valueSpControl : valueControl
	{
		[SerializeField] protected Image		m_ImageTarget1 = null;
		[SerializeField] protected Image		m_ImageTarget2 = null;
		[SerializeField] protected int			m_SpMax = 0;

		// 数値の表示
		public override void drawValue()
		{
			double value1 = m_value1;
			if( m_max1 < value1 ){ value1 = m_max1; }
			if( m_min1 > value1 ){ value1 = m_min1; }
			
			
			if (m_ImageTarget1 != null)
			{
				m_ImageTarget1.fillAmount = (float)(Math.Floor(m_max1) / m_SpMax);
			}

			if (m_ImageTarget2 != null)
			{
				// With m_SpMax 10, max 6 and value 4.7, the fills are 0.6 and 0.4.
				m_ImageTarget2.fillAmount = (float)(Math.Floor(value1) / m_SpMax);
			}
		}
	}
}
