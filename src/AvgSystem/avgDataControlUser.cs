using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// The scenario position of one play (file, cut, pending jump), its GOSUB call stack and its
    /// text log; saved with each slot.
    /// </summary>
    [Serializable]
    public class avgDataControlUser
    {
        [Serializable]
        public class CALLSTACKS
        {
            public string file;
            public int index;

            public CALLSTACKS(string f, int i)
            {
                file = f;
                index = i;
            }
        }

        [Serializable]
        public class SCENARIOLOG
        {
            public string name;
            public string text;
            public string voice;

            public SCENARIOLOG(string n, string t, string v)
            {
                name = n;
                text = t;
                voice = v;
            }
        }

        public string filename;
        public string jumpfile;
        public string jumplabel;
        public int indexNum;
        public int indexMax;
        public bool onLoaded;
        public List<CALLSTACKS> callStacks;
        public List<SCENARIOLOG> scenarioLog;

        public avgDataControlUser()
        {
            filename = string.Empty;
            jumpfile = string.Empty;
            jumplabel = string.Empty;
            indexNum = 0;
            indexMax = 0;
            onLoaded = false;
            callStacks = new List<CALLSTACKS>();
            scenarioLog = new List<SCENARIOLOG>();
        }

        public void stackCall(string file, int index)
        {
            callStacks.Add(new CALLSTACKS(file, index));
        }

        /// <summary>
        /// Pops the latest stackCall. With an empty stack it returns (no file, indexNum), so play
        /// goes on at the next cut.
        /// </summary>
        public CALLSTACKS returnCall()
        {
            if (callStacks.Count == 0)
            {
                return new CALLSTACKS(string.Empty, indexNum);
            }
            CALLSTACKS c = callStacks[callStacks.Count - 1];
            callStacks.RemoveAt(callStacks.Count - 1);
            return c;
        }
    }
}
