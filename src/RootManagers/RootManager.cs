/*
 * Drives playback of the node graph at runtime. Static fields keep the system settings, the loaded
 * graph and the event dispatchers across scene loads. The system data loads once, and the graph
 * file reloads only when the current file name changes. Each time the component starts, Start
 * prepares this data and StartExec waits one frame, then handles the current node according to
 * mode: 0 for initial entry, 1 for entering a node (subgraph call or return, Pre events, choosing
 * and loading a scene), 2 for finishing a node and advancing, and 99 for a debug jump. Advancing
 * sets currentNode in the shared save set and reloads the "RootManagerStart" scene, which starts
 * the cycle again.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;


namespace RootManagers
{
    /// <summary>
    /// One outgoing link; id -1 marks a slot with no target.
    /// </summary>
    [Serializable]
    public class OutNodes
    {
        public string name;
		public string memo;
        public int id;

        public OutNodes()
        {
            name = string.Empty;
			memo = string.Empty;
			id = -1;
        }

        public OutNodes(string n, int i)
        {
            name = n;
            id = i;
			memo = string.Empty;
        }

        public OutNodes(OutNodes d)
        {
            name = d.name;
            id = d.id;
			memo = d.memo;
		}
	}

    public class RootManager : MonoBehaviour
    {
		/// <summary>
		/// Name of the graph file currently held in m_nodedatas, compared against the save set's
		/// current file.
		/// </summary>
		private static  string backupFile = "none";
		public static readonly string titleSceneName = "TitleScene";
		public static bool isStart;

		/// <summary>
		/// Selects the StartExec branch: 0, 1, 2 or 99.
		/// </summary>
		public int mode;

        private static NodeEditDataSave         m_nodedatas;
        private static NodeEditSystemData       m_nodesystemdatas;

		public static NodeEditDataSave nodedatas { get { return m_nodedatas; } }

        public static NodeEditSystemData nodesystemdatas { get { return m_nodesystemdatas; } }

        gameDatas m_gdata { get { return gameDatas.Instance; } }

        private static defaultNodeEventClass m_nodeEvent;
		private static defaultRootClass m_sceneEvent;

        public static defaultNodeEventClass nodeEvent { get { return m_nodeEvent; } }
        public static defaultRootClass sceneEvent { get { return m_sceneEvent; } }

        [SerializeField]
		private Image m_CanvasImage;

        private RootManagerSaveSet m_rmsav { get { return gameDatas.Instance.rootManagerSave; } }

        [SerializeField]
        private Image m_progressBar;

        void Start()
		{
			this.FullScreenCheck();

			isStart = true;

            gameDatas.GetInstance();

            // Runs only on the first start. The save set is pointed at node 0 of the startNode
            // file and nextNode is reset.
            if (m_nodesystemdatas == null)
            {
                m_nodesystemdatas = binaryLoad.LoadFromBinaryFileZip<NodeEditSystemData>(Application.streamingAssetsPath + "/data/nodesystem.dat");
				gameDatas.Instance.gameVersion = m_nodesystemdatas.gameVersions.gameMajor + "."+ m_nodesystemdatas.gameVersions.gameMiner + " " + m_nodesystemdatas.gameVersions.gameString;

                m_rmsav.nextNode.Reset();
				m_rmsav.currentNode.Set(0, m_nodesystemdatas.startNode);
			}

			// The graph reloads only when the current file differs from the one last loaded.
			if(backupFile != m_rmsav.currentNode.file)
			{
				backupFile = m_rmsav.currentNode.file;
				m_nodedatas = binaryLoad.LoadFromBinaryFileZip<NodeEditDataSave>(Application.streamingAssetsPath + "/data/" + backupFile + ".dat");
			}

			// With an empty graph, findNodeDatas returns null and StartExec does nothing.
			if (m_nodedatas == null)
            {
				m_nodedatas = new NodeEditDataSave();
			}

			if (m_nodeEvent == null)
			{
				m_nodeEvent = new defaultNodeEventClass();
			}

			if (m_sceneEvent == null)
			{
				m_sceneEvent = new defaultRootClass();
			}

			Debug.Log("RootManager.Start -----> " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ")");

			// The loading image stays hidden unless the current node asks for it.
			if (m_CanvasImage != null) m_CanvasImage.gameObject.SetActive(false);
			StartCoroutine(StartExec());
		}

		IEnumerator StartExec()
        {
			yield return new WaitForEndOfFrame();
			var nd = m_nodedatas.findNodeDatas(m_rmsav.currentNode.id);
			// An id that is not in the loaded graph leaves everything unchanged.
			if (nd != null)
			{
				switch (mode)
				{
					case 0:

						if (nd.loadImage && m_CanvasImage != null)
						{
							m_CanvasImage.gameObject.SetActive(true);

							if (m_CanvasImage != null && nd.loadImageFile != string.Empty)
							{
								m_CanvasImage.GetComponent<Image>().sprite = binaryLoad.Load<Sprite>(nd.loadImageFile, binaryLoad.LoadType.Auto);
							}
						}

						gameDatas.Instance.saveloadUserCheckAll();

						SetIsNode();

						m_rmsav.status = 1;
						m_rmsav.NodeName = nd.Name;
						m_rmsav.loadSceneName = nd.sceneName;
						// A saveTitle of 0 leaves SaveName unchanged; any other value indexes the
						// system saveTitle list directly.
						if (nd.saveTitle != 0)
							m_rmsav.SaveName = m_nodesystemdatas.saveTitle[nd.saveTitle];
						// Init events run while status is 1; status becomes 2 afterwards.
						eventCalls(nd, coreEventClassBase.EventType.Init);

						m_rmsav.status = 2;
						if (m_rmsav.loadSceneName != string.Empty)
							StartCoroutine(loadStart());
						break;
					case 1:
						CoreSystem.SoundManager5.Instance.StopBgmFadeCut(0.5f);
						CoreSystem.SoundManager5.Instance.StopSoundAll();
						if (nd.loadImage && m_CanvasImage != null)
						{
							m_CanvasImage.gameObject.SetActive(true);

							if (m_CanvasImage != null && nd.loadImageFile != string.Empty)
							{
								m_CanvasImage.GetComponent<Image>().sprite = binaryLoad.Load<Sprite>(nd.loadImageFile, binaryLoad.LoadType.Auto);
							}
						}

						SetIsNode();

						m_rmsav.status = 3;
						if (nd.saveTitle != 0)
						{
							m_rmsav.SaveName = m_nodesystemdatas.saveTitle[nd.saveTitle];
						}
						m_rmsav.NodeName = nd.Name;

						// By default the next node is the first link, in the same file; onEndNode
						// may override this.
						if (nd.outNode.Count > 0)
						{
							m_rmsav.nextNode.id = nd.outNode[0].id;
						}
						m_rmsav.nextNode.file = m_rmsav.currentNode.file;

						Debug.Log("RootManager.InNode " + m_rmsav.nextNode.file + "(" + m_rmsav.nextNode.id + ") --> "+
									m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ")");

						// Type 7 pushes the return point, which is this node's next node, then
						// restarts at node 0 of subFile.
						if (nd.nodeModeType == 7)
						{
							Debug.Log("RootManager.SubNext " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " +
									nd.subFile + "(0)");

							m_rmsav.stackList.Add(new RootManagerSaveSet.isNodeData(m_rmsav.nextNode));
							m_rmsav.currentNode.Set(0 , nd.subFile);
							startRootNode();
							yield return null;
							break;
						}
						else if (nd.nodeModeType == 6)
						{
							if (m_rmsav.stackList.Count > 0)
							{
								int i = m_rmsav.stackList.Count - 1;

								Debug.Log("RootManager.SubRetrun " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " +
											m_rmsav.stackList[i].file + "(" + m_rmsav.stackList[i].id + ")");
								m_rmsav.currentNode.Set(m_rmsav.stackList[i]);
								m_rmsav.stackList.RemoveAt(i);
							}
							startRootNode();
							yield return null;
							break;
						}

						bool eventSkip = nd.skipScreen;

						// Pre events run only when onLoaded is false. A result of 1 forces a skip;
						// 2 ends the node without Post events and advances.
						if (!m_gdata.onLoaded)
						{
							int r1 = eventCalls(nd, coreEventClassBase.EventType.Pre);
							if (r1 == 1)
							{
								eventSkip = true;
							}

							if (r1 == 2)
							{
								onEndNode(nd, false);
								startRootNode();
								yield return null;
								break;
							}
						}
						Debug.Log("eventSkip1= " + eventSkip);

						// The scene comes from the node's sceneType; the node's own sceneName
						// overrides it unless it is empty or "-".
						if (nd.sceneType < m_nodesystemdatas.sceneTypes.Count)
						{
							m_rmsav.loadSceneName = m_nodesystemdatas.sceneTypes[nd.sceneType].Files;
						}
						else
						{
							m_rmsav.loadSceneName = string.Empty;
						}

						if(nd.sceneName != string.Empty && nd.sceneName != "-")
						{
							m_rmsav.loadSceneName = nd.sceneName;
						}
						Debug.Log("loadSceneName= [" + m_rmsav.loadSceneName + "]");

						// With no scene to load, the node is treated as skipped.
						if (m_rmsav.loadSceneName == string.Empty) eventSkip = true;
						Debug.Log("eventSkip2= " + eventSkip);

						if (!eventSkip && nd.sceneType < m_nodesystemdatas.sceneTypes.Count)
						{
							// The scene-type event can also request a skip by returning a positive
							// value.
							int r2 = m_sceneEvent.callFunction(m_nodesystemdatas.sceneTypes[nd.sceneType].Events,
								new object[] { m_rmsav, nd, coreEventClassBase.EventType.Scene, nd.sceneOption, -1 });

							if (r2 > 0)
							{
								eventSkip = true;
							}
						}

						if (!eventSkip)
						{
							m_rmsav.status = 4;
							m_gdata.onLoaded = false;
							StartCoroutine(loadStart());
							yield return null;
						}
						else
						{
							// A skipped node with links ends with Post events and advances. A node
							// without links stays where it is.
							if (nd.outNode.Count > 0)
							{
								onEndNode(nd, true);
								startRootNode();
								yield return null;
							}
							else
							{
								yield return null;
							}
						}
						break;
					// Finishes the node after its scene: Post events run, then playback advances.
					case 2:
						m_gdata.onLoaded = false;
						onEndNode(nd, true);
						startRootNode();
						yield return null;
						break;

					// Runs End events on the current node, then jumps to the id stored in debug
					// and clears it to -1. saveTitle is indexed here even when it is 0.
					case 99:
						m_rmsav.status = 1;
						m_rmsav.NodeName = nd.Name;
						m_rmsav.loadSceneName = nd.sceneName;
						m_rmsav.SaveName = m_nodesystemdatas.saveTitle[nd.saveTitle];
						eventCalls(nd, coreEventClassBase.EventType.End);

						m_rmsav.currentNode.id = m_rmsav.debug;
						m_rmsav.debug = -1;

						startRootNode();
						yield return null;
						break;

				}

				yield return null;
			}
		}

        /// <summary>
        /// Saves system data and clears onLoaded. With links it sets status 5, optionally runs Post
        /// events, lets a pending over name pick the link through GetNodeId, moves currentNode to
        /// nextNode and returns 1. Without links it sets status 6, leaves currentNode unchanged and
        /// returns 0.
        /// </summary>
        int onEndNode(RootManagerDataNode nd , bool ev)
        {
            gameDatas.Instance.saveSystemDatas();
			m_gdata.onLoaded = false;

			if ( nd.outNode.Count > 0)
			{
				m_rmsav.status = 5;
				if(ev) eventCalls(nd, coreEventClassBase.EventType.Post);

				// 指定で次が指定できる。
				if(m_rmsav.over != string.Empty) {
					m_rmsav.nextNode.id = nd.GetNodeId(m_rmsav.over);
				}
				m_rmsav.over = string.Empty;

				Debug.Log("RootManager.Next " + m_rmsav.currentNode.file + "(" + m_rmsav.currentNode.id + ") --> " +
											m_rmsav.nextNode.file + "(" + m_rmsav.nextNode.id + ")");

				m_rmsav.currentNode.Set(m_rmsav.nextNode);
				return 1;
			}
			else
			{
				m_rmsav.status = 6;
			}

			return 0;
		}

        /// <summary>
        /// Each option of the form "name@arg" calls name with arg and the previous result; options
        /// with no '@' are skipped. For options ["A@x","memo","B@y"], A gets -1, B gets A's result,
        /// and B's result is returned. The result is -1 when nothing is called.
        /// </summary>
        int eventCalls(RootManagerDataNode nd , coreEventClassBase.EventType tp)
        {
            int r = -1;
            foreach (var n1 in nd.options)
            {
                if(n1.IndexOf('@') == -1)
                {
                    continue;
                }

                string[] n2 = n1.Split('@');

                r = m_nodeEvent.callFunction(n2[0],
                                        new object[] { m_rmsav, nd, tp, n2[1], r });
            }

            return r;
        }

        /// <summary>
        /// Scene activation is held back, and Unity reports progress up to 0.9 while it waits. The
        /// bar follows the progress each frame, and activation is allowed after a further one
        /// second.
        /// </summary>
        IEnumerator loadStart()
        {
				AsyncOperation async = SceneManager.LoadSceneAsync(m_rmsav.loadSceneName);
				async.allowSceneActivation = false;

				while (async.progress < 0.9f)
				{
				if(m_progressBar != null) m_progressBar.fillAmount = async.progress;
				yield return new WaitForEndOfFrame();
				}

				yield return new WaitForSeconds(1.0f);

				async.allowSceneActivation = true;

				yield return null;
		}

        void Update()
        {
        }

		/// <summary>
		/// Records the current file and id once in the visited list; addInit is called before the
		/// lookup.
		/// </summary>
		public void SetIsNode()
        {
            m_rmsav.addInit();

            var e = m_rmsav.isNodes.Find(a =>
            {
                return a.file == m_rmsav.currentNode.file && a.id == m_rmsav.currentNode.id;
            });
            if (e != null) return;

            m_rmsav.isNodes.Add(new RootManagerSaveSet.isNodeData(m_rmsav.currentNode));
        }

        /// <summary>
        /// Maps a node name in the loaded graph to its id, or -1 when no node has that name.
        /// </summary>
        public static int GetNodeNo(string s)
        {
            int i = m_nodedatas.findNodeIndex(s);
            return i == -1 ? -1 : m_nodedatas.nodes[i].data.id;

        }

        public static void startRootNode()
        {
            SceneManager.LoadScene("RootManagerStart");
        }

        /// <summary>
        /// A value of -1 or an empty string keeps that part of the current node; the scene reloads
        /// only when at least one part is given.
        /// </summary>
        public static void startRootNode(int n , string s)
        {
			if (n != -1) gameDatas.Instance.rootManagerSave.currentNode.id = n;
			if (s != string.Empty) gameDatas.Instance.rootManagerSave.currentNode.file = s;
			if (n != -1 || s != string.Empty) SceneManager.LoadScene("RootManagerStart");
		}
        public static void startRootNode(string m , string s)
        {
            // An unknown name gives -1, which keeps the current id.
            int n = GetNodeNo(m);
            Debug.Log("-------------------->" + n + "/"+s);
            startRootNode(n, s);
        }

        public static void goRootNode()
        {
            SceneManager.LoadScene("RootManagerEnd");
        }
        public static void goRootNode(string s)
        {
			// Stores the link name for onEndNode to follow, then loads the end scene. nextRootNode
			// stores the name without loading.
			gameDatas.Instance.rootManagerSave.over = s;
			SceneManager.LoadScene("RootManagerEnd");
        }

        public static void nextRootNode(string s)
        {
            gameDatas.Instance.rootManagerSave.over = s;
        }

		public static void OnReturnTitle()
		{
			SceneManager.LoadScene(titleSceneName);
		}

		private void FullScreenCheck()
		{
			// Forces 1280x720 whenever the size differs, keeping the current full-screen setting.
			if (Screen.width != 1280 || Screen.height != 720)
			{
				Screen.SetResolution(1280, 720, Screen.fullScreen);
			}
		}
    }
}
