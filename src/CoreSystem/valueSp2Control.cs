/*
 * Draws a row of slot images, each shown while its index is below floor(m_max1), whose bars fill
 * to m_value1: the slots below it full and the slot it falls in partly filled.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（Sp表示＆最大値を表記）
	// -------
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueSp2Control")]
	public class valueSp2Control : valueControl
	{
		[SerializeField] protected Image[]	m_ImageTarget = null;
		[SerializeField] protected Image[]	m_BarTarget = null;

		// 数値の表示
		public override void drawValue()
		{
			double value1 = m_value1;
			if( m_max1 < value1 ){ value1 = m_max1; }
			if( m_min1 > value1 ){ value1 = m_min1; }

			int	imgCount = (int)Mathf.Floor((float)m_value1);

			for(int i=0;i < m_ImageTarget.Length;i++)
			{
				if( m_ImageTarget[i] == null ){ continue; }

				bool flag = (i < Mathf.Floor((float)m_max1))? true: false;

				if( m_value1 > i )
				{
					m_BarTarget[i].fillAmount = 1;
				}
				else
				{
					m_BarTarget[i].fillAmount = 0;
				}

				m_ImageTarget[i].gameObject.SetActive(flag);
			}

			if (imgCount >= 0 && imgCount < m_BarTarget.Length)
			{
				// Runs after the loop so it overrides the full bar just set. With m_value1 2.4,
				// bars 0 to 2 are first set full, then bar 2 becomes 0.4.
				m_BarTarget[imgCount].fillAmount = (float)(m_value1 % 1);
			}
		}
	}
}
