/*
 * Holds the serializable data models for the editor and the runtime: a Rect mirror, project and
 * scene-type records, global system settings (NodeEditSystemData), the live editor graph
 * (NodeEditData) and its saved form (NodeEditDataSave). NodeEditData keeps a list of nodes and a
 * dictionary index keyed by id. Every create, delete or load rebuilds the index through
 * createTemp, so findNodes stays in step with the list. NodeEditDataSave captures a NodeEditData
 * in its constructor and rebuilds one in set, creating new Node objects and a fresh index.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace RootManagers
{
    /// <summary>
    /// Mirrors a Rect's x, y, width and height as plain fields; the Rect constructor and toRect
    /// convert in both directions.
    /// </summary>
    [Serializable]
    public class RectSerializer
    {
        public float x;
        public float y;
        public float w;
        public float h;

        public RectSerializer()
        {
            x = 0;
            y = 0;
            w = 0;
            h = 0;
        }

        public RectSerializer(float x, float y, float w, float h)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
        }

        public RectSerializer(RectSerializer d)
        {
            this.x = d.x;
            this.y = d.y;
            this.w = d.w;
            this.h = d.h;
        }

        public RectSerializer(Rect d)
        {
            this.x = d.x;
            this.y = d.y;
            this.w = d.width;
            this.h = d.height;
        }

        public Rect toRect()
        {
            return new Rect(x, y, w, h);
        }

    }

    [Serializable]
    public class NodeEditProject
    {
        public string systemFile;
        public string rootFile;
        public List<string> subFile;

        public NodeEditProject()
        {
            systemFile = string.Empty;
            rootFile = string.Empty;
            subFile = new List<string>();
        }
    }

    [Serializable]
    public class NodeType
    {
        public string Types;
        public string Events;
        public string Files;

        public NodeType()
        {
            Types = string.Empty;
            Events = string.Empty;
            Files = string.Empty;
        }

        public NodeType(NodeType d)
        {
            Types = d.Types;
            Events = d.Events;
            Files = d.Files;
        }
    }

    /// <summary>
    /// This class carries no Serializable attribute; NodeEditDataSave is the form that gets stored.
    /// </summary>
    public class NodeEditData
    {
		public Node selection;
		public Node tagetSelection;
		public int connecting;
		/// <summary>
		/// The next id to hand out. nodeCreate uses it and then increments it, so nodeCreate never
		/// reuses the id of a deleted node.
		/// </summary>
		public int idcounter;
		public List<Node> nodes;
		public bool viewMemo;
		public bool subNode;

		public int addCount;

		/// <summary>
		/// Maps data.id to its node. It is rebuilt as a whole by createTemp and must be rebuilt
		/// after any change to nodes.
		/// </summary>
		[NonSerialized]
        public Dictionary<int, Node> tempnodes;

		public NodeEditData(NodeEditSystemData sd)
		{
			selection = null;
			tagetSelection = null;
			connecting = -1;
			idcounter = 0;
			nodes = new List<Node>();
			tempnodes = new Dictionary<int, Node>();
			subNode = false;
			addCount = 0;
		}

		public Node findNodes(int id)
		{
			// Returns null for ids that are not indexed, including -1.
			if (tempnodes.ContainsKey(id)) {
				return tempnodes[id];
			}
			return null;
		}

        public Node nodeCreate(float x, float y, string nm , NodeEditSystemData s)
        {
			RootManagerDataNode nd = new RootManagerDataNode(idcounter);
			nd.Name = nm;
			Node n = new Node(x, y, nd, this , s);
			nodes.Add(n);

			// Sorts by id through Node.CompareTo, then reindexes before the counter moves on.
			nodes.Sort();
			createTemp();
			idcounter++;
			// The logged counter has already been incremented, so it shows the next id and not the
			// new node's id.
			Debug.Log(string.Format("nodeCreate= {0}x{1}({2})={3}", x, y, nm , idcounter));

			return n;
        }

		public Node nodeReset(int i , string nm)
		{
			if (tempnodes.ContainsKey(i))
			{
				var n = tempnodes[i];
				// Swaps in fresh data that keeps only id i and the name. Position, group fields
				// and the cached TargetNodes list stay as they were.
				n.data = new RootManagerDataNode(i);
				n.data.Name = nm;

				return n;
			}

			return null;
		}

		public void nodeDelete(int d)
        {
            if (tempnodes.ContainsKey(d))
            {
                var n = tempnodes[d];
                // Every remaining node clears its link to the deleted node and refreshes its
                // cache, leaving a null in that slot, before the node is removed.
                foreach (var nx in nodes)
                {
                    nx.delTargets(n);
                    nx.TargetNodesUpdate();
                }
                nodes.Remove(n);
				createTemp();
			}
			// Logs even when the id was not found and nothing was deleted.
			Debug.Log("Delete= " + d);
		}

		public void nodeDelete(Node ts)
		{
			// Existence is checked by id, but the removal is done by the reference ts.
			int d = ts.data.id;

			if (tempnodes.ContainsKey(d))
			{
				foreach (var nx in nodes)
				{
					nx.delTargets(ts);
					nx.TargetNodesUpdate();
				}
				nodes.Remove(ts);
				createTemp();
			}
			Debug.Log("Delete= " + d);
		}

		public void createTemp()
        {
            tempnodes.Clear();
            foreach(var n in nodes)
            {
                // The indexer overwrites rather than throws, so with duplicate ids the last node
                // in the list wins.
                tempnodes[n.data.id] = n;
            }
        }
    }

	[Serializable]
	public class NodeEditSystemData
	{
		[Serializable]
		public class GameVersions
		{
			public int gameMajor;
			public int gameMiner;
			public string gameString;

			public int systemMajor;
			public int systemMiner;

			public GameVersions()
			{
				gameMajor = 0;
				gameMiner = 0;
				gameString = string.Empty;

				// New instances start with system values 1 and 5; Set copies all five fields from
				// another instance.
				systemMajor = 1;
				systemMiner = 5;
			}

			public void Set(GameVersions d)
			{
				gameMajor = d.gameMajor;
				gameMiner = d.gameMiner;
				gameString = d.gameString;

				systemMajor = d.systemMajor;
				systemMiner = d.systemMiner;
			}
		}

		public string startNode;
		public List<string> saveTitle;
		public List<NodeType> sceneTypes;
		public List<string> selectNames;
		public List<string> eventClass;
		public int[] sflg;
		public string[] ssflg;
		public GameVersions gameVersions;

		public string rootFile;
		public List<string> subFile;

		public int[] screenSize;

		public NodeEditSystemData()
		{
			// RootManager uses this string as the file of the first current node, with id 0.
			startNode		= "rootnode";
			saveTitle		= new List<string>();
			sceneTypes		= new List<NodeType>();
			selectNames		= new List<string>();
			eventClass		= new List<string>();
			// Both flag arrays have 50 slots. Set copies exactly 50 entries, so the source arrays
			// need at least that many.
			sflg			= new int[50];
			ssflg			= new string[50];
			gameVersions	= new GameVersions();
			rootFile		= string.Empty;
			subFile			= new List<string>();

			screenSize = new int[2];
			// Two entries, defaulting to 10000 by 10000.
			screenSize[0] = 10000;
			screenSize[1] = 10000;
		}

		/// <summary>
		/// Clears and refills the existing lists instead of replacing them, so outside references
		/// to these lists stay in use. NodeType entries are rebuilt through the copy constructor.
		/// startNode, rootFile and subFile are not touched.
		/// </summary>
		public void Set(NodeEditSystemData d)
		{
			saveTitle.Clear();
			foreach (var n in d.saveTitle)
			{
				saveTitle.Add(n);
			}

			selectNames.Clear();
			foreach (var n in d.selectNames)
			{
				selectNames.Add(n);
			}

			eventClass.Clear();
			foreach (var n in d.eventClass)
			{
				eventClass.Add(n);
			}

			sceneTypes.Clear();
			foreach (var n in d.sceneTypes)
			{
				sceneTypes.Add(new NodeType(n));
			}

			for (int i = 0; i < 50; i++)
			{
				sflg[i] = d.sflg[i];
			}

			for (int i = 0; i < 50; i++)
			{
				ssflg[i] = d.ssflg[i];
			}

			gameVersions.Set(d.gameVersions);

			screenSize[0] = d.screenSize[0];
			screenSize[1] = d.screenSize[1];
		}
	}


	[Serializable]
	public class NodeEditDataSave
	{
		[Serializable]
		public class NodeSave
		{
			public Vector2Serializer position;
			public List<int> groupList;
			public int group;
			public Vector2Serializer groupSize;
			public RootManagerDataNode data;

			public NodeSave()
			{
				position = null;
				data = null;
				groupList = null;
				group = -1;
				groupSize = null;
			}

			public NodeSave(Node n)
			{
				position = n.position;
				data = n.data;
				// groupList is the same List object as the node's own.
				groupList = n.groupList;
				group = n.group;
				groupSize = n.groupSize;
			}
		}

		public int idcounter;
		public List<NodeSave> nodes;
		public bool subNode;

		public NodeEditDataSave()
		{
			nodes = new List<NodeSave>();
			subNode = false;
		}

		public NodeEditDataSave(NodeEditData d)
		{
			idcounter = d.idcounter;
			subNode = d.subNode;
			nodes = new List<NodeSave>();
			foreach( var n in d.nodes)
			{
				nodes.Add(new NodeSave(n));
			}
		}

		/// <summary>
		/// Replaces d.nodes with new Node objects built from the saved entries. groupList entries
		/// are copied into each node's own list. A missing groupSize keeps the constructor's
		/// 200x200 default. createTemp runs last so that findNodes works. The TargetNodes caches
		/// stay empty until TargetNodesUpdate is called.
		/// </summary>
		public void set(NodeEditData d , NodeEditSystemData s)
		{
			d.idcounter = idcounter;
			d.subNode = subNode;
			d.nodes = new List<Node>();
			foreach (var n in nodes)
			{
				var nd = new Node(n.position.x, n.position.y, n.data, d ,s);
				if(n.groupList != null)
					foreach( var nx in n.groupList)
					{
						nd.groupList.Add(nx);
					}
				nd.group = n.group;

				if (n.groupSize != null)
				{
					nd.groupSize = new Vector2Serializer(n.groupSize);
				}

				d.nodes.Add(nd);
			}
			d.createTemp();
		}

		public NodeSave findNodes(int id)
		{
			// Returns null when no node has that id.
			return nodes.Find(new Predicate<NodeSave>((NodeSave a) => a.data.id == id));
		}

		public int findNodeIndex(string s)
		{
			// Returns the list index of the first node with that name, or -1; this is not an id.
			return nodes.FindIndex(new Predicate<NodeSave>((NodeSave a) => a.data.Name == s));
		}

		public RootManagerDataNode findNodeDatas(int id)
		{
			var n = nodes.Find(new Predicate<NodeSave>((NodeSave a) => a.data.id == id));
			if (n != null) return n.data;

			return null;
		}
	}
}
