/*
 * Base component holding two bounded numeric values, a text and a format string, with the drawing
 * left to subclasses through drawValue. Most setters, and the Set, SetMin, SetMax and reset
 * methods, store their values and then call drawValue. Check calls it only when a value changed,
 * and the fix and TextTarget setters never do. SetAnimeted stores the target at once and lets a
 * coroutine shrink aniCount, so subclasses can count toward the target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Events;


namespace CoreSystem
{
	// 数値コントロール（カウント表示）
	// -------
	public class valueControl : MonoBehaviour
	{
		// Property /////////////////////////////////////////////////////
		public bool plusOne = false;					// +1する（0〜99表記を1〜100表記とかにするとき）

		[SerializeField] protected Text					m_TextTarget = null;

		/// <summary>
		/// When set, valueSetControl strips the number placeholders from its format once both shown
		/// values are 0.
		/// </summary>
		[SerializeField] protected bool					m_zeroNone = false;

		[SerializeField] protected double				m_value1 = 0;
		/// <summary>
		/// valueStaControl and valueClassControl treat a max of 0 as no upper limit, but
		/// valueSetControl treats it as a real bound of 0.
		/// </summary>
		[SerializeField] protected double				m_max1 = 0;
		[SerializeField] protected double				m_min1 = 0;
		[SerializeField] protected double				m_value2 = 0;
		[SerializeField] protected double				m_max2 = 0;
		[SerializeField] protected double				m_min2 = 0;

		[SerializeField] protected string				m_text = null;
		/// <summary>
		/// Format string with {0} to {3} placeholders used by the subclasses. The fix setter does
		/// not redraw, so a new format shows only on the next redraw.
		/// </summary>
		[SerializeField] protected string				m_fix = null;

		public Text	TextTarget {
			get{ return m_TextTarget; }
			set{ m_TextTarget = value; }
		}

		public bool	zeroNone {
			get{ return m_zeroNone; }
			set{ m_zeroNone = value; drawValue(); }
		}

		public double value1 {
			get { return m_value1; }
			set { m_value1 = value; drawValue(); } 
		}

		public double max1 {
			get { return m_max1; }
			set { m_max1 = value; drawValue(); } 
		}

		public double min1 {
			get { return m_min1; }
			set { m_min1 = value; drawValue(); } 
		}

		public double value2 {
			get { return m_value2; }
			set { m_value2 = value; drawValue(); } 
		}

		public double max2 {
			get { return m_max2; }
			set { m_max2 = value; drawValue(); } 
		}

		public double min2 {
			get { return m_min2; }
			set { m_min2 = value; drawValue(); } 
		}

		public string text {
			get { return m_text; }
			set { m_text = value; drawValue(); } 
		}

		public string fix {
			get { return m_fix; }
			set { m_fix = value; } 
		}

		/// <summary>
		/// aniCount is the part of the last animated change not yet shown, and subclasses subtract
		/// it from m_value1. maxCount is that change in full, and times is the run length in
		/// seconds.
		/// </summary>
		protected double				aniCount = 0;
		protected double				maxCount = 0;
		protected IEnumerator			countupCoroutine = null;
		protected float					times = 0.5f;



		// 数値の表示
		public virtual void drawValue()
		{
		}

		// 数値設定
		public void Set(string v1)
		{
			m_text = v1;
			drawValue();
		}

		// 数値設定
		public void Set(double v1)
		{
			m_value1 = v1;
			drawValue();
		}
		public void Set(int v1) { Set((double)v1); }
		public void Set(float v1) { Set((double)v1); }

		// 数値設定
		public void Set(double v1, double m1)
		{
			m_max1 = m1;
			m_value1 = v1;
			drawValue();
		}
		public void Set(int v1, int m1) { Set((double)v1, (double)m1); }
		public void Set(float v1, float m1) { Set((double)v1, (double)m1); }

		// 数値設定(2連)
		public void Set2(double v1, double v2)
		{
			m_value1 = v1; m_value2 = v2;
			drawValue();
		}
		public void Set2(int v1, int v2) { Set2((double)v1, (double)v2); }
		public void Set2(float v1, float v2) { Set2((double)v1, (double)v2); }

		public void Set2(double v1, double m1, double v2, double m2)
		{
			m_max1 = m1;
			m_value1 = v1;
			m_max2 = m2;
			m_value2 = v2;
			drawValue();
		}

		public void Set2(int v1, int m1, int v2, int m2) { Set2((double)v1, (double)m1, (double)v2, (double)m2); }
		public void Set2(float v1, float m1, float v2, float m2) { Set2((double)v1, (double)m1, (double)v2, (double)m2); }

		// 数値設定（Min・Max）
		public void SetMin() { m_value1 = m_min1; drawValue(); }
		public void SetMax() { m_value1 = m_max1; drawValue(); }

		// 表示切替
		public void SetActive(bool fl) { this.gameObject.SetActive(fl); }

		// 値の差分チェック
		public bool Check(double v1) { if( m_value1 != v1 ){ m_value1 = v1; drawValue(); return true; } return false; }
		public bool Check(int v1) { return Check((double)v1);	}	
		public bool Check(float v1) { return Check((double)v1);	}		
		
		public bool Check2(double v1) { if (m_value2 != v1) { m_value2 = v1; drawValue(); return true; } return false; }
		public bool Check2(int v1) { return Check2((double)v1); }
		public bool Check2(float v1) { return Check2((double)v1); }
		 
		public bool Check(double v1, double m1) { if( m_value1 != v1 || m_max1 != m1){ m_max1 = m1; m_value1 = v1; drawValue(); return true; } return false; }
		public bool Check(int v1, int m1) { return Check((double)v1, (double)m1);	}
		public bool Check(float v1, float m1) { return Check((double)v1, (double)m1); }

		public static bool CheckText(Text txt, string str) { return CheckText(txt, true, str); }
		/// <summary>
		/// Returns true whenever txt.text differs from str, even when b is false and the text is
		/// cleared instead. A repeat call then compares against the empty text and reports a change
		/// again unless str is empty.
		/// </summary>
		public static bool CheckText(Text txt, bool b, string str) { if( txt.text != str ){ if( b == true ){ txt.text = str; }else{ txt.text = string.Empty; } return true; } return false; }


		public void StopAnimeted()
		{	
			if(countupCoroutine != null)
			{
				// カウントダウンを停止する
				StopCoroutine(countupCoroutine);

				// Zeroing aniCount makes the next redraw show the stored target at once, since
				// m_value1 already holds it.
				aniCount = 0;
				maxCount = 0;

				drawValue();
			}
		}


		// コルーチン開始
		public void SetAnimeted(double num, float tm)
		{
			if(countupCoroutine != null)
			{
				// カウントダウンを停止する
				StopCoroutine(countupCoroutine);
			}

			// When the target equals the current value, an earlier run stopped above jumps to its
			// end, as StopAnimeted does.
			if( m_value1 == num ){ StopAnimeted(); return; }

			Debug.Log(	"--------------------------------------------------------------------"
						+ "" + m_value1
						+ "/" + num
						+ "/" + (num-m_value1)
					);

			times = tm;
			// maxCount is the gap still to animate. Going from 10 to 30, maxCount is 20 and
			// m_value1 becomes 30 at once, so the shown value starts at 30 - 20 = 10.
			maxCount = num - m_value1;
			aniCount = 0;
			m_value1 = num;

			// カウントダウンを開始する
			countupCoroutine = execCountUp();
			StartCoroutine(countupCoroutine);
		}

		protected IEnumerator execCountUp()
		{

			// 時間計測
			float time = 0f;

			// Yields before the first step, so nothing is redrawn in the frame the run starts, and
			// the text keeps its earlier content until the next frame.
			yield return 0;
			
			while (time <= times)
			{
				// 時間をカウントする
				time += UnityEngine.Time.deltaTime;
				// t is the elapsed share of times, capped at 1, so aniCount falls linearly from
				// maxCount to 0. With maxCount 20 and times 0.5, after 0.25 s aniCount is 10 and a
				// 10-to-30 run shows 20.
				float t = time/times;
				if (t > 1f) { t = 1f; }

				// 徐々に減算していく
				aniCount = (maxCount) * (1-t);

				drawValue();

				// 1フレーム待つ
				yield return 0;
			}

			// 最後に0にして終了
			aniCount = 0;
			maxCount = 0;

			// 描画
			drawValue();
		}

		// 数値設定
		public void ValueReset()
		{
			m_value1 = 0;
			m_value2 = 0;
			drawValue();
		}
		public void ValueResetMax()
		{
			m_value1 = 0;
			m_value2 = 0;
			m_max1 = 0;
			m_max2 = 0;
			drawValue();
		}


		// Check
		public int GetInt(double v)
		{
			// Floors rather than truncates, so -1.5 becomes -2 and 2.9 becomes 2.
			return (int)Math.Floor(v);
		}

		public double GetClamp(double v,double min,double max)
		{
			if( max < v ){ v = max; }
			if( min > v ){ v = min; }

			return v;
		}

		public string GetString(string fix,double v1,double v2,double v3,double v4,bool b)
		{
			if( fix == string.Empty ){ return string.Empty; }

			// With b true the four placeholders are removed, so only the text around them is
			// returned, with no numbers.
			if (b == true)
			{
				fix = fix.Replace("{0}", string.Empty); 
				fix = fix.Replace("{1}", string.Empty);
				fix = fix.Replace("{2}", string.Empty);
				fix = fix.Replace("{3}", string.Empty);
			}

			return GetString(fix,v1,v2,v3,v4);
		}

		public string GetString(string fix,double v1,double v2,double v3,double v4)
		{
			string str = string.Empty;

			if( fix == string.Empty ){ return string.Empty; }

			// Picks the Format overload by how many placeholders are present, counting up from
			// {0}. A string with {1} but no {0} is returned unformatted. Every value is floored
			// first, so 3.7 shows as 3.
			if( fix.IndexOf("{0}") != -1 && fix.IndexOf("{1}") != -1 && fix.IndexOf("{2}") != -1 && fix.IndexOf("{3}") != -1 )
			{
				str = string.Format(fix,Math.Floor(v1),Math.Floor(v2),Math.Floor(v3),Math.Floor(v4));
			}
			else if( fix.IndexOf("{0}") != -1 && fix.IndexOf("{1}") != -1 && fix.IndexOf("{2}") != -1 )
			{
				str = string.Format(fix,Math.Floor(v1),Math.Floor(v2),Math.Floor(v3));
			}
			else if( fix.IndexOf("{0}") != -1 && fix.IndexOf("{1}") != -1 )
			{
				str = string.Format(fix,Math.Floor(v1),Math.Floor(v2));
			}
			else if( fix.IndexOf("{0}") != -1 )
			{
				str = string.Format(fix,Math.Floor(v1));
			}
			else
			{
				str = fix;
			}

			return str;
		}
	}
}
