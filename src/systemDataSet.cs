/*
 * Serializable system-wide settings: display mode, current user slot and page, scenario control
 * data, 100 integer flags and a debug level.
 */
using UnityEngine;


[System.Serializable]
public class systemDataSet
	
{
	public bool fullScreen;
	
	public int currentUserNo;
	public string currentUserName; 
	public int newUserNo;
	public int currentUserPage;
	
	public AvgSystem.avgDataControlSystem avgDataControl;
	
	public int[] Flags;
	
	public int debugLevel;

	public systemDataSet()
	
	{
		fullScreen = false;
		currentUserNo = 1;
		currentUserName = string.Empty;
		newUserNo = -1;
		currentUserPage = 0;
		avgDataControl = new AvgSystem.avgDataControlSystem();
		debugLevel = 0;
		Flags = new int[100];
	}
	
	public int GetSaveTarget(int n)
	{
		if (currentUserNo > 0)
		{
			// Maps user numbers from 1 upward onto slots 1 to n cyclically; for example, user 5
			// with n 3 gives (4 % 3) + 1 = 2, and a user of 0 or below gives 0.
			return ((currentUserNo - 1) % n + 1);
		}
		else
		{
			return 0;
		}
	}
}
