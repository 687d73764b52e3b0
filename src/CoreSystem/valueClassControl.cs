/*
 * Shows a label and color for m_value1 on m_TextTarget each time the base class redraws, choosing
 * them from parallel lists of names, thresholds and colors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 分類表示
	// ---------
	[AddComponentMenu("Core/Value/valueClassControl")]
	[DisallowMultipleComponent]
	public class valueClassControl : valueControl
	{
		[SerializeField] private List<string>	m_ClassName;	// 分類値
		[SerializeField] private List<int>		m_ClassNum;		// 分類値表示
		[SerializeField] private List<Color>	m_ClassColor;	// 分類カラー


		public override void drawValue()
		{
			double value1 = m_value1;
			if( m_max1 < value1 && m_max1 != 0 ){ value1 = m_max1; }
			if( m_min1 > value1 ){ value1 = m_min1; }

			double value2 = m_value2;
			if( m_max2 < value2 && m_max2 != 0 ){ value2 = m_max2; }
			if( m_min2 > value2 ){ value2 = m_min2; }

			if (m_TextTarget != null)
			{

				Color	color = Color.white;
				string	str = string.Empty;

				// Each index whose threshold is above value1 overwrites the result, so the last
				// match wins. Thresholds 10, 50, 100 with value 30 give entry 2, and no match
				// leaves empty white text.
				for (int i = 0; i < m_ClassName.Count; i++)
				{
					if ( value1 < m_ClassNum[i] )
					{
						if (i < m_ClassName.Count) { str = m_ClassName[i]; }
						if (i < m_ClassColor.Count) { color = m_ClassColor[i]; }
					}

				}

				m_TextTarget.text = str;
				m_TextTarget.color = color;
			}
		}
	}
}
