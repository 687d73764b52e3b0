/*
 * Writes two signed values into m_fix as sign and magnitude, optionally prefixed by an arrow for
 * the direction of m_value2. A max of 0 leaves a value uncapped.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（カウント表示＆最大値を表記）
	// -------
	[DisallowMultipleComponent]
	public class valueStaControl : valueControl
	{
		[SerializeField] private string	m_mode = null;
		[SerializeField] private bool	m_upd = false;

		public string mode {
			get{ return m_mode; }
			set{ m_mode = value; }
		}

		// 数値の表示
		public override void drawValue()
		{
			double value1 = m_value1 - aniCount;
			if( m_max1 < value1 && m_max1 != 0){ value1 = m_max1; }
			if( m_min1 > value1 ){ value1 = m_min1; }

			double value2 = m_value2;
			if( m_max2 < value2 && m_max2 != 0){ value2 = m_max2; }
			if( m_min2 > value2 ){ value2 = m_min2; }


			// A value of 0 gets +.
			string str1 = "+";
			if( value1 < 0 ){ str1 = "-"; }

			string str2 = "+";
			if( value2 < 0 ){ str2 = "-"; }
			// The sign is taken before this, so m_fix gets each sign and magnitude as separate
			// arguments: sign1, |value1|, sign2, |value2|.
			value1 = Mathf.Abs((int)value1);
			// The cast truncates toward zero before Abs, so -3.7 becomes sign - and magnitude 3.
			value2 = Mathf.Abs((int)value2);
			

			if (m_TextTarget != null)
			{
				string str = string.Format(m_fix,str1,(int)value1,str2,(int)value2);


				string strUpd = string.Empty;
				if( m_upd == true )
				{
					// The arrow follows the raw m_value2, not the clamped value, and nothing is
					// added when it is 0.
					if( m_value2 > 0 )			{ strUpd = "<color=cyan>↑</color>"; }
					else if( m_value2 < 0 )		{ strUpd = "<color=red>↓</color>"; }
				}

				m_TextTarget.text = strUpd + str;
			}
		}
	}
}
