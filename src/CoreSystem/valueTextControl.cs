/*
 * Shows m_text through m_fix when m_fix has a {0} placeholder, and otherwise shows m_fix alone,
 * ignoring m_text.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// テキスト表示
	// ---------
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueTextControl")]
	public class valueTextControl : valueControl
	{
		public override void drawValue()
		{
			if( m_fix.IndexOf("{0}") != -1 )
			{
				m_TextTarget.text = string.Format(m_fix,m_text);

			}
			else
			{
				m_TextTarget.text = m_fix;
			}
		}
	}
}
