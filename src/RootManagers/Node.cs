/*
 * Runs a graph node in the editor. Each Node holds its own RootManagerDataNode object, a canvas
 * position, group fields and a cached list of the nodes its outgoing links point to.
 * TargetNodesUpdate fills that cache by looking up each outNode id through the owning
 * NodeEditData, so it has to run again after outNode changes. ConnectTo does this itself, but
 * delTargets does not. The Rect helpers build layout boxes from position and the fixed 128x15 row
 * size, scaled by pf. CompareTo orders nodes by data id, which is what NodeEditData.nodeCreate
 * relies on when it sorts its list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace RootManagers
{
    public class Node : IComparable
    {
		public Vector2Serializer position;
		/// <summary>
		/// Owning editor data; TargetNodesUpdate resolves link ids through its findNodes.
		/// </summary>
		NodeEditData m_nodeedit;
		NodeEditSystemData m_nodesystem;

		public RootManagerDataNode data;

		public List<int> groupList;
		public int group;
		public Vector2Serializer groupSize;

		public Color[] groupColors = new Color[] {
			Color.white,
			new Color(0.5f , 0.5f , 1f) ,
			new Color(0.8f , 0.5f , 1f) ,
			new Color(0.5f , 0.8f , 1) ,
			new Color(0.8f , 0.8f , 1) ,
			new Color(1f , 0.5f , 0.5f) ,
			new Color(1f , 0.8f , 0.5f) ,
			new Color(1f , 0.5f , 0.8f) ,
			new Color(1f , 0.8f , 0.8f) ,
			new Color(0.5f , 1f , 0.5f) ,
			new Color(0.8f , 1f , 0.5f) ,
			new Color(0.5f , 1f , 0.8f) ,
			new Color(0.8f , 1f , 0.8f) ,
			new Color(0.5f , 1f , 1) ,
			new Color(0.8f , 1f , 1) ,
			new Color(1f , 0.5f , 1f) ,
			new Color(1f , 0.8f , 1f) ,
			new Color(1f , 1f , 0.5f) ,
			new Color(0f , 0.8f , 0f)
		};

        public Node(float x, float y, RootManagerDataNode da, NodeEditData ow, NodeEditSystemData st)
        {
            // data is a new RootManagerDataNode built from da, not da itself.
            data = new RootManagerDataNode(da);

            position = new Vector2Serializer(x, y);

            m_nodeedit = ow;
            m_nodesystem = st;

			groupList = new List<int>();
			// -1 is the same default that NodeEditDataSave.NodeSave uses for a node with no saved
			// group.
			group = -1;
			groupSize = new Vector2Serializer(200f , 200f);
		}

        /// <summary>
        /// Has one entry per data.outNode entry, in the same order, so index i here matches link i.
        /// An entry is null when its id is not in the owner's index.
        /// </summary>
        private List<Node> TargetNodesList = new List<Node>();
		/// <summary>
		/// One row is 128 wide and 15 tall in unscaled canvas units; every rect helper multiplies
		/// by pf afterwards.
		/// </summary>
		public Vector2 nodeRect { get { return new Vector2(128 , 15); } }

		public Vector2 Position { get { return position.toVector2(); } set { position = new Vector2Serializer(value); } }

        public List<Node> TargetNodes()
        {
            return TargetNodesList;
        }

        public void TargetNodesUpdate()
        {
            TargetNodesList.Clear();
            foreach (var o in data.outNode)
            {
                // findNodes returns null for unknown ids, including the -1 that delTargets writes.
                // The null is still added to keep the indices aligned.
                var n = m_nodeedit.findNodes(o.id);
                TargetNodesList.Add(n);
            }
        }

        public int FindThisNodesIndex(Node n)
        {
            return data.outNode.FindIndex(a => a.id == n.data.id);
        }

        public bool TargetCheck(int n)
        {
            var i = data.outNode.FindIndex(a => a.id == n);
            if (i == -1) return false;
            return true;
        }

        public void ConnectTo(Node target , int n)
        {
            // A target that is already linked from any slot is ignored, so one node never links
            // twice to the same target.
            var i = data.outNode.FindIndex(a => a.id == target.data.id);
			if (i != -1) return;

			// An n inside the list overwrites that slot; anything else appends a new "next" link.
			// With 2 links, n=1 rewrites the second one, while n=5 adds a third.
			if (n < data.outNode.Count) {
				data.outNode[n].id = target.data.id;
				Debug.Log("ConnectTo= "+n);
			}
			else {
				data.outNode.Add(new OutNodes("next", target.data.id));
				Debug.Log("addConnectTo= " + data.outNode.Count);
			}
            TargetNodesUpdate();
        }

		public Rect getValusTarget(int n , bool b , float pf , float hf)
		{
			// Row n sits n+1 rows below the head. At pf=1 and n=0 it starts at position.y+15 and
			// is 15*hf tall.
			return new Rect((position.x) * pf, (position.y + nodeRect.y * (n+1)) * pf, nodeRect.x * pf, nodeRect.y *hf * pf);
		}

		public Rect getHeadRect(float pf)
		{
			return new Rect((position.x) * pf, (position.y) * pf, nodeRect.x * pf, nodeRect.y * pf);
		}

		public Rect getWindowHeadRect(float pf) {
			return new Rect((position.x) * pf, (position.y) * pf, nodeRect.x * pf, (nodeRect.y + 15) * pf);
		}

		public Rect getWindowRectValusTarget(int n , float pf)
		{
			// The height is 30 + 15*n + 20, so a node with 3 links at pf=1 gives a window 95 tall.
			return new Rect((position.x) * pf, (position.y) * pf, nodeRect.x * pf, (30 + nodeRect.y * n + 20) * pf);
		}

		public Rect getWindowValusTarget(int n , float pf)
		{
			return new Rect((position.x+4) * pf, (position.y + 21 + nodeRect.y * (n + 1)) * pf, nodeRect.x * pf, 13*pf);
		}

		public Rect getWindowBlankValusTarget(int n , float pf)
		{
			return new Rect((position.x+5) * pf, (position.y + 25 + nodeRect.y * (n + 1)) * pf, (nodeRect.x-10) * pf, 6*pf);
		}

		public Rect getHeadRectHit(float pf)
		{
			// Offset up and to the left of position and two rows tall. Position (100,100) at pf=1
			// gives (36, 77.5, 128, 30).
			return new Rect((position.x - nodeRect.x*0.5f) * pf, (position.y- nodeRect.y - nodeRect.y * 0.5f) * pf, nodeRect.x * pf, (nodeRect.y+ nodeRect.y) * pf);
		}

		public Rect getHeadRectGrp(float pf)
		{
			return new Rect((position.x) * pf, (position.y) * pf, groupSize.x * pf, groupSize.y * pf);
		}

		/// <summary>
		/// Divides the selection box by pf to get unscaled canvas units, then checks it for overlap
		/// against the node's unscaled window rect. For nodeModeType 8 it checks the group rect
		/// instead. The strict comparisons mean that edges which only touch do not count.
		/// </summary>
		public bool testBoxRect(Vector2 xy , Rect wh , Vector2 xwh , float pf)
		{
			float w = (wh.width - xwh.x) / pf;
			float h = (wh.height - xwh.y) / pf;

			float a = xy.x / pf;
			float b = xy.y / pf;

			Rect rtn = getWindowRectValusTarget(data.outNode.Count , 1.0f);
			if(data.nodeModeType == 8) rtn = getHeadRectGrp(1.0f);

			if (rtn.x + rtn.width > a && rtn.x < a + w && rtn.y + rtn.height > b && rtn.y < b + h)
			{
				return true;
			}

			return false;
		}

		public void delTargets(Node n)
        {
			int i = data.outNode.FindIndex(a => a.id == n.data.id);
			// The slot is kept with id -1 rather than removed, so the other links keep their
			// indices.
			if (i != -1) data.outNode[i].id = -1;
		}

		public void OnGUI(float pf)
		{
		}

		public void OnDrawBlock(float pf)
		{
		}
		public void DrugDrawConnection(Vector2 from , Vector2 to , int i , float pf)
		{
		}

		public void GetDrawConnectionNode(float pf, Texture2D al , Texture2D ar)
		{
			// One set is shared across all calls to GetDrawConnection in this pass.
			HashSet<Vector3> alist = new HashSet<Vector3>();

			for (int i = 0;i< TargetNodesList.Count; i++)
			{
				// Skips slots whose target was not found, such as links that were cleared to -1.
				if (TargetNodesList[i] == null) continue;

				GetDrawConnection(TargetNodesList[i], i, pf , al , ar , alist);
            }
		}

		public void GetDrawConnection(Node n , int i , float pf, Texture2D al, Texture2D ar , object alist)
		{
		}

        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            if (GetType() != obj.GetType())
            {
                throw new System.ArgumentException("別の型とは比較できません。", "obj");
            }

            // Gives a positive result when this id is larger and zero for equal ids.
            return data.id - ((Node)obj).data.id;
        }
    }
}
