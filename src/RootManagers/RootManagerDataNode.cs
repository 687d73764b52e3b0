/*
 * Serializable graph node with two constructors: one gives every string an empty value and every
 * list a new, empty list; the other makes a copy that shares no list with its source. GetNodeId
 * resolves an output name to the id it points at, and RootManagerEvent.SetGoNode stores that
 * result straight into the save set's nextNode.id, so a -1 from a missing output ends up there.
 */
using System;
using System.Collections.Generic;

namespace RootManagers
{
    /// <summary>
    /// One node of the graph: its outputs, the scene it loads and its "function@argument" hooks.
    /// </summary>
    [Serializable]
    public class RootManagerDataNode
    {
        public int id;
        public string Name;
        public List<OutNodes> outNode;
        public int nodeModeType;
        public bool loadImage;
        public string loadImageFile;
        public string sceneName;
        public int sceneType;
        public string sceneOption;
        public int saveTitle;
        public bool skipScreen;
        public string subFile;
        public List<string> options;

        /// <summary>
        /// Every string starts empty and both lists start new and empty, so no field is null after
        /// construction.
        /// </summary>
        public RootManagerDataNode(int i)
        {
            id = i;
            Name = string.Empty;
            outNode = new List<OutNodes>();
            nodeModeType = 0;
            loadImage = false;
            loadImageFile = string.Empty;
            sceneName = string.Empty;
            sceneType = 0;
            sceneOption = string.Empty;
            saveTitle = 0;
            skipScreen = false;
            subFile = string.Empty;
            options = new List<string>();
        }

        public RootManagerDataNode(RootManagerDataNode d)
        {
            id = d.id;
            Name = d.Name;
            // Each OutNodes entry goes through its own copy constructor, and options gets a new
            // list, so adding to or editing the copy's lists leaves d unchanged; the strings are
            // immutable and can be shared.
            outNode = d.outNode.ConvertAll(a => new OutNodes(a));
            nodeModeType = d.nodeModeType;
            loadImage = d.loadImage;
            loadImageFile = d.loadImageFile;
            sceneName = d.sceneName;
            sceneType = d.sceneType;
            sceneOption = d.sceneOption;
            saveTitle = d.saveTitle;
            skipScreen = d.skipScreen;
            subFile = d.subFile;
            options = new List<string>(d.options);
        }

        /// <summary>
        /// The id the output named outName leads to; -1 when there is no such output.
        /// </summary>
        public int GetNodeId(string outName)
        {
            // Find returns the first output with a matching name, so when two outputs share a name
            // the earlier one wins; a miss gives null.
            var o = outNode.Find(a => a.name == outName);
            return (o != null) ? o.id : -1;
        }
    }
}
