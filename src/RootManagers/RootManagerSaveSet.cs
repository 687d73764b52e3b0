/*
 * Serializable position in the node graph: the node now running, the node to go to next, a stack
 * list and a list of isNodeData entries, plus status, debug and name strings.
 * RootManagerEvent.SetGoNode writes nextNode.id from a node's output name.
 */
using System;
using System.Collections.Generic;

namespace RootManagers
{
    /// <summary>
    /// Where the player is in the node graph; saved with each slot.
    /// </summary>
    [Serializable]
    public class RootManagerSaveSet
    {
        [Serializable]
        public class isNodeData
        {
            public string file;
            public int id;
            public int count;

            public isNodeData()
            {
                file = string.Empty;
                id = 0;
                count = 0;
            }

            /// <summary>
            /// Copies all three fields, count included, unlike the Set overloads.
            /// </summary>
            public isNodeData(isNodeData d)
            {
                file = d.file;
                id = d.id;
                count = d.count;
            }

            /// <summary>
            /// Changes id and file only; count keeps whatever value it had.
            /// </summary>
            public void Set(int i, string f)
            {
                id = i;
                file = f;
            }

            public void Set(isNodeData d)
            {
                id = d.id;
                file = d.file;
            }

            /// <summary>
            /// Marks the entry empty with id -1, whereas the default constructor leaves id at 0.
            /// </summary>
            public void Reset()
            {
                file = string.Empty;
                id = -1;
                count = 0;
            }
        }

        public isNodeData currentNode;
        public isNodeData nextNode;
        public int status;
        public int debug;
        public string NodeName;
        public string loadSceneName;
        public string SaveName;
        public string SaveSubName;
        public string over;
        public List<isNodeData> stackList;
        public List<isNodeData> isNodes;

        public RootManagerSaveSet()
        {
            // Both nodes start at id 0 with an empty file, not the -1 that Reset gives.
            currentNode = new isNodeData();
            nextNode = new isNodeData();
            status = 0;
            // -1: no debug jump.
            debug = -1;
            NodeName = string.Empty;
            loadSceneName = string.Empty;
            SaveName = string.Empty;
            SaveSubName = string.Empty;
            over = string.Empty;
            addInit();
        }

        /// <summary>
        /// Creates only the lists that are null, so calling it again keeps the entries already
        /// present.
        /// </summary>
        public void addInit()
        {
            if (stackList == null) stackList = new List<isNodeData>();
            if (isNodes == null) isNodes = new List<isNodeData>();
        }
    }
}
