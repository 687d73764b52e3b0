using UnityEngine;
using System;
using System.IO;
using RootManagers;

/// <summary>
/// The game's data. System data and options outlive a play (systemdata.dat, optiondata.dat);
/// a slot (userdataNNN.dat) holds one play: scenario position, node position, user flags and its
/// header. Slot 0 is the quick save, slots page*10+1..10 the pages 0-10. Files are under
/// Application.persistentDataPath, written by binaryLoad.SaveToBinaryFileZip.
/// </summary>
public class gameDatas
{
	[Serializable]
	public class SaveLoadAttach
	{
		public userSavedataAttach datas;
		public byte[] image;			// PNG of the 320x180 thumbnail; null without one
	}

	[Serializable]
	class UserSaveData
	{
		public SaveLoadAttach attach;
		public AvgSystem.avgDataControlUser avgDataUser;
		public RootManagerSaveSet rootManagerSave;
		public userDataSet userData;
	}

	const int saveSlotMax = 111;

	private static gameDatas m_instance;
	public static gameDatas Instance { get { return GetInstance(); } }

	public static int debugLevel;

	public AvgSystem.avgDataControlUser avgDataUser;
	public systemDataSet systemData;
	public OptionDataSet optoinData;
	public userDataSet userData;
	public RootManagerSaveSet rootManagerSave;
	public SaveLoadAttach[] savedataList;

	public DateTime startPlayTimes;
	public long gamePlayTimes;				// ticks played before startPlayTimes
	public bool onLoaded;

	public string gameVersion;
	public string systemVersion;

	/// <summary>
	/// The first call loads the system data and the slot headers; a missing file gives defaults.
	/// </summary>
	public static gameDatas GetInstance()
	{
		if(m_instance == null){
			m_instance = new gameDatas();
			m_instance.loadSystemDatas();
			m_instance.saveloadUserCheckAll();
		}
		return m_instance;
	}

	public gameDatas()
	{
		avgDataUser		= new AvgSystem.avgDataControlUser();
		systemData		= new systemDataSet();
		optoinData		= new OptionDataSet();
		userData		= new userDataSet();
		rootManagerSave	= new RootManagerSaveSet();
		savedataList	= new SaveLoadAttach[saveSlotMax];
		startPlayTimes	= DateTime.Now;
		gamePlayTimes	= 0;
		onLoaded		= false;

		var v = new NodeEditSystemData.GameVersions();
		gameVersion		= string.Empty;
		systemVersion	= v.systemMajor + "." + v.systemMiner;
	}

	string systemFile { get { return Application.persistentDataPath + "/systemdata.dat"; } }
	string optionFile { get { return Application.persistentDataPath + "/optiondata.dat"; } }
	string userFile(int n) { return Application.persistentDataPath + string.Format("/userdata{0:000}.dat", n); }

	void loadSystemDatas()
	{
		systemData = binaryLoad.LoadFromBinaryFileZip<systemDataSet>(systemFile) ?? new systemDataSet();
		optoinData = binaryLoad.LoadFromBinaryFileZip<OptionDataSet>(optionFile) ?? new OptionDataSet();
	}

	public void saveSystemDatas()
	{
		binaryLoad.SaveToBinaryFileZip(systemData, systemFile);
		binaryLoad.SaveToBinaryFileZip(optoinData, optionFile);
	}

	/// <summary>
	/// Fresh play data; the node graph file is kept.
	/// </summary>
	void initUserDatas()
	{
		string f = rootManagerSave.currentNode.file;
		avgDataUser		= new AvgSystem.avgDataControlUser();
		rootManagerSave	= new RootManagerSaveSet();
		rootManagerSave.currentNode.file = f;
		onLoaded		= false;
		gamePlayTimes	= 0;
		startPlayTimes	= DateTime.Now;
	}

	/// <summary>
	/// Title "init save": starts the play data afresh (user flags as the caller reset them) and
	/// saves the system data.
	/// </summary>
	public void saveInitUserDatas()
	{
		initUserDatas();
		saveSystemDatas();
	}

	/// <summary>
	/// New game: fresh play data, then the node after the title node (node 0's first output) of
	/// the start graph. Without a loaded graph system RootManager picks its start node itself.
	/// </summary>
	public void loadProcessStart()
	{
		initUserDatas();
		userData = new userDataSet();

		RootManagerDataNode nd = null;
		if(RootManager.nodesystemdatas != null){
			rootManagerSave.currentNode.file = RootManager.nodesystemdatas.startNode;
			NodeEditDataSave g = binaryLoad.LoadFromBinaryFileZip<NodeEditDataSave>(Application.streamingAssetsPath + "/data/" + rootManagerSave.currentNode.file + ".dat");
			if(g != null) nd = g.findNodeDatas(0);
		}
		if(nd != null && nd.outNode.Count > 0){
			rootManagerSave.currentNode.id = nd.outNode[0].id;
		}
		RootManager.startRootNode();
	}

	/// <summary>
	/// Restores slot n and enters its node; RootManager and SetAvgStarter resume its scenario line.
	/// </summary>
	public void loadProcess(int n)
	{
		UserSaveData d = binaryLoad.LoadFromBinaryFileZip<UserSaveData>(userFile(n));
		if(d == null) return;

		avgDataUser		= d.avgDataUser;
		rootManagerSave	= d.rootManagerSave;
		userData		= d.userData;
		gamePlayTimes	= d.attach.datas.playTime;
		startPlayTimes	= DateTime.Now;
		onLoaded		= true;
		RootManager.startRootNode();
	}

	public void saveUserDatas(int n, Texture2D shot)
	{
		UserSaveData d = new UserSaveData();
		d.attach = new SaveLoadAttach();
		d.attach.datas = new userSavedataAttach();
		d.attach.datas.setData(this, false);
		if(shot != null){
			d.attach.image = shot.EncodeToPNG();
		}
		d.avgDataUser		= avgDataUser;
		d.rootManagerSave	= rootManagerSave;
		d.userData			= userData;
		binaryLoad.SaveToBinaryFileZip(d, userFile(n));

		// The save screen marks this slot as new and opens on it next time.
		if(n > 0){
			systemData.currentUserNo = n;
			systemData.newUserNo = n;
		}
	}

	public void deleteSaveUserDatas(int n)
	{
		File.Delete(userFile(n));
	}

	public void saveloadUserCheckAdd(int n)
	{
		UserSaveData d = binaryLoad.LoadFromBinaryFileZip<UserSaveData>(userFile(n));
		savedataList[n] = (d != null) ? d.attach : null;
	}

	public void saveloadUserCheckAll()
	{
		for(int i = 0; i < saveSlotMax; i++){
			saveloadUserCheckAdd(i);
		}
	}
}
