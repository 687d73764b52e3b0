/*
 * Root start handlers that prepare the shared scenario data before a scenario runs, choosing its
 * file name and jump label from the options or from the node name.
 */
using UnityEngine;
using RootManagers;

public class defaultRootClass : RootManagerEvent
{
	public defaultRootClass()
	{
	}

	public int SetAvgStarter()
	{
		AvgSystem.avgDataControlUser user = gameDatas.Instance.avgDataUser;
		Debug.Log("controlData.jumpfile= "+user.jumpfile );
		Debug.Log("controlData.jumplabel= "+user.jumplabel );
		
		if( m_option.Length > 0 ){
			
			// An empty first option falls back to the node's name; an empty or missing second
			// option leaves the stored jump label unchanged.
			if( m_option[0] != string.Empty ){
				user.filename = m_option[0];
			}else{
				user.filename = m_node.Name;
			}
			if( (m_option.Length > 1) && ( m_option[1] != string.Empty ) ){
				user.jumplabel = m_option[1];
			}
			user.onLoaded = gameDatas.Instance.onLoaded;
			// indexNum is reset only when onLoaded is false, so after a load it keeps its value.
			if( gameDatas.Instance.onLoaded == false ){
				user.indexNum  = 0;
			}
		}
		return 0;
	}
	public int SetAvgStarterName()
	{
		AvgSystem.avgDataControlUser user = gameDatas.Instance.avgDataUser;
		
		if( m_option.Length > 0 ){
			user.filename = m_node.Name;
			user.onLoaded = gameDatas.Instance.onLoaded;
			if( gameDatas.Instance.onLoaded == false ){
				user.indexNum  = 0;
			}
		}
		return 0;
	}


	/// <summary>
	/// ダンジョンスターター
	/// </summary>
	/// <returns>The dgn starter.</returns>
	public int onDgnStarter()
	{
		return 0;
	}

	/// <summary>
	/// バトルスターター
	/// </summary>
	/// <returns>The bat starter.</returns>
	public int onBatStarter()
	{
		return 0;
	}

	/// <summary>
	/// トップスターター
	/// </summary>
	/// <returns>The top starter.</returns>
	public int onTopStarter()
	{
		return 0;
	}
}
