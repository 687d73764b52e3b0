/*
 * Handlers for scene events: callFunction stores a view root, stage data, a selection index,
 * option strings and an event type, then passes the name and options to execFunction. The handlers
 * use those fields to rewrite image names across all cuts or to set the window text, and each
 * returns -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvgEventUser : coreEventClassBase
{
	private avgViewControlRoot			m_cuts;
	private avgViewControlData			m_stage;
	private int							m_select;
	private List<string>				m_option;
	protected EventType 				m_type;

	/// <summary>
	/// arg is read by position and cast directly, so it needs five entries in this order; a
	/// mismatched type throws InvalidCastException.
	/// </summary>
	public override int callFunction(string name, object[] arg, object[] option) {
		m_cuts						= (avgViewControlRoot)arg[0];
		m_stage                     = (avgViewControlData)arg[1];
		m_select                    = (int)arg[2];
		m_option                    = (List<string>)arg[3];
		m_type              		= (EventType)((int)arg[4]);

		return execFunction(name,option);
	}

	public int testEvent()
	{
		Debug.Log("testEvent= "+m_type);
		return -1;
	}
	public int testEvent2()
	{
		return -1;
	}
	public int selectEvent()
	{
		switch( m_type ){
		case EventType.Pre:{
			break;
		}
		case EventType.Post:{
			break;
		}
		case EventType.Select:{
			break;
		}
		}
		return -1;
	}

	public int OnLoadData()
	{
		foreach( var dt in m_cuts.cuts ){
			foreach( var ms in dt.mainimage ){
				ms.image = ms.image.Replace("cn15_","cn11_");
				ms.addimage[0] = ms.addimage[0].Replace("fn15_","fn11_");
				ms.addimage[1] = ms.addimage[1].Replace("fn15_","fn11_");
			}
		}
		return -1;
	}
	public int ExchangeItem()
	{
		foreach( var dt in m_cuts.cuts ){
			foreach( var ms in dt.mainimage ){
				ms.image = ms.image.Replace("cn15_","cn11_");
			}
		}
		return -1;
		
	}
	public int ExchangeText()
	{
		m_stage.window.text = m_option[0];
		return -1;
		
	}
	public int ExchangeText2()
	{
		m_stage.window.text = m_stage.window.str[0];
		return -1;
		
	}
	public int ReplaceText()
	{
		// Replaces every occurrence of m_option[0] with m_option[1].
		m_stage.window.text = m_stage.window.text.Replace(m_option[0],m_option[1]);
		return -1;
		
	}
}
