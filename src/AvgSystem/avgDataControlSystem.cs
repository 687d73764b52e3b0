using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// What every play has seen, kept with the system data: read cuts per scenario file, gallery
    /// images, BGM and scenes.
    /// </summary>
    [Serializable]
    public class avgDataControlSystem
    {
        public Dictionary<string, List<int>> readLog;
        public List<string> imageLog;
        public List<string> bgmLog;
        public List<string> sceneLog;

        public avgDataControlSystem()
        {
            readLog = new Dictionary<string, List<int>>();
            imageLog = new List<string>();
            bgmLog = new List<string>();
            sceneLog = new List<string>();
        }

        public bool GetReadLog(string file, int index)
        {
            List<int> l;
            return readLog.TryGetValue(file, out l) && l.Contains(index);
        }

        /// <summary>
        /// Marks the cut as read; returns whether it was read before.
        /// </summary>
        public bool SetReadLog(string file, int index)
        {
            if (GetReadLog(file, index)) return true;

            if (!readLog.ContainsKey(file)) readLog[file] = new List<int>();
            readLog[file].Add(index);
            return false;
        }

        public void SetImageLog(string name)
        {
            if (!imageLog.Contains(name)) imageLog.Add(name);
        }

        public void SetBgmLog(string file)
        {
            if (!bgmLog.Contains(file)) bgmLog.Add(file);
        }

        /// <summary>
        /// The logged images of gallery panel key (names starting with key), sorted by name.
        /// </summary>
        public List<string> GetImageLog2(string key)
        {
            List<string> l = imageLog.FindAll(a => a.StartsWith(key, StringComparison.Ordinal));
            l.Sort(string.CompareOrdinal);
            return l;
        }

        public bool CheckImageLog2(string key)
        {
            return imageLog.Exists(a => a.StartsWith(key, StringComparison.Ordinal));
        }

        public bool GetSceneLogCheck(string key)
        {
            return sceneLog.Contains(key);
        }

        /// <summary>
        /// Records the scene tags of fileTag: ';'-separated, less the "saveTagControl;" mark that
        /// SaveFileTag appends.
        /// </summary>
        public void sceneSkipSave(string fileTag, AvgOptionDataSet options)
        {
            foreach (string s in fileTag.Replace("saveTagControl;", string.Empty).Split(';'))
            {
                if (s != string.Empty && !sceneLog.Contains(s)) sceneLog.Add(s);
            }
        }

        /// <summary>
        /// True when a scene tag of fileTag was recorded and scene skip is on.
        /// </summary>
        public bool sceneSkipCheck(string fileTag, AvgOptionDataSet options)
        {
            if (options.sceneSkipS == 0 && options.sceneSkipH == 0) return false;

            foreach (string s in fileTag.Replace("saveTagControl;", string.Empty).Split(';'))
            {
                if (s != string.Empty && sceneLog.Contains(s)) return true;
            }
            return false;
        }
    }
}
