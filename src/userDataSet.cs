/*
 * Serializable per-user data: 200 integer flags, a debug level and a read flag, plus lifecycle
 * hooks. Only OnDataResetData acts, by clearing the scenario log, and OnRestor forwards to
 * OnUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;



[System.Serializable]
public class userDataSet
{

	public int[] Flags;

	public int debugLevel;

	public bool unitDataRead;



    public userDataSet()
    {


		debugLevel = 0;
		Flags = new int[200];
    }

    public void OnInit()
    {
        
    }

    /// <summary>
    /// Runs before deserialization by any serializer that honours OnDeserializing, and only logs.
    /// </summary>
    [OnDeserializing]
    internal void OnDeserializingMethod(StreamingContext context)
    {
        Debug.Log("This value was set after deserialization.");
    }


    public void OnDataReset()
    {
    }


    public void OnDataResetData(List<bool> b)
    {
		gameDatas.Instance.avgDataUser.scenarioLog.Clear();
    }

    public void OnRestor()
    {
        OnUpdate();
    }

    public void OnUpdate()
    {
    }

    public void OnCreateData()
    {
    }
	
	
	public void OnExternalLoad( gameDatas gamedatas )
	{
	}
}
