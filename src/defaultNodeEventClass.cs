/*
 * Node event handlers that branch on m_type, where only the Pre phase acts. SetDebugRoot and
 * eventFire redirect the next node from option strings and return 1 when they do. SetSceneMode
 * sets the recollection flag from the first option, SetInterMission returns 2, and the remaining
 * handlers return 0.
 */
using UnityEngine;
using RootManagers;

public class defaultNodeEventClass : RootManagerEvent
{
	public defaultNodeEventClass()
	{
	}



	public int SetDebugRoot()
	{
		switch( m_type ){
		case EventType.Pre:{
			//-------------------------------------
			if( gameDatas.debugLevel < m_option.Length ){
				m_savenode.nextNode.id = m_node.GetNodeId( m_option[gameDatas.debugLevel] );
				return 1;
			}
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}

		}
		return 0;
	}

	public int Temp()
	{
		switch( m_type ){
		case EventType.Pre:{
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}


	public int Temp2()
	{
		switch( m_type ){
		case EventType.Pre:{
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	public int Temp3()
	{
		switch( m_type ){
		case EventType.Pre:{
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	public int Node4()
	{
		switch( m_type ){
		case EventType.Pre:{
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	public int SetSceneMode()
	{
		switch( m_type ){
		case EventType.Pre:{
			//-------------------------------------
		        // Only the exact string "true" switches recollection mode on.
		        AvgSystem.AvgDataControl.sceneRecollectionMode = ( m_option[0] == "true") ? true : false;
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	public int eventFire()
	{

		switch( m_type ){
		case EventType.Pre:{
			//-------------------------------------
			if( gameDatas.Instance.userData.debugLevel == 1 ){
				// Each option entry is "node,count". The node goes to SetGoNode, and the count
				// replaces the matching entry's count, which selects the option used on the next
				// visit. For example, count 0 with options {"x,1","y,0"} goes to x and sets count
				// 1; a non-numeric count makes int.Parse throw.
				var ff = m_savenode.isNodes.Find( a => a.id == m_node.id );
				if( ff != null ){
					var ss = m_option[ff.count].Split(',');
					SetGoNode(ss[0]);
					ff.count = int.Parse(ss[1]);
					return 1;
					
				}
			}
			break;
		}
		case EventType.Post:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	/// <summary>
	/// クリア用のフラグ
	/// </summary>
	/// <returns>The clear quest.</returns>
	public int SetClearQuest()
	{
		switch( m_type ){
		case EventType.Post:{
			break;
		}
		case EventType.Pre:{
			break;
		}
		default:{
			break;
		}
		}
		return 0;
	}

	public int SetInterMission()
	{
		return 2;
	}
}
