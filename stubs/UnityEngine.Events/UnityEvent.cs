// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with persistent (inspector-set) and runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		// persistent = calls set up in the editor (the host adds them with AddPersistentListener); runtime = AddListener.
		List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();
		public int GetPersistentEventCount() { return persistent.Count; }
		public void RemoveAllListeners() { runtime.Clear(); }
		protected void Add(Delegate call, bool persist) { (persist ? persistent : runtime).Add(call); }
		protected void Remove(Delegate call) { runtime.RemoveAll(d => d.Equals(call)); }
		// Persistent calls first, then runtime ones, on a snapshot so listeners may change the lists.
		protected List<Delegate> Calls() { var all = new List<Delegate>(persistent); all.AddRange(runtime); return all; }
		/// <summary>Stand-in only, for Instantiate: persistent calls are serialized and so copied; runtime listeners are not.
		/// The copied calls are the same delegates, so they still call the original objects, not the copies (Unity would remap
		/// targets inside the copied hierarchy).</summary>
		public UnityEventBase CloneForInstantiate()
		{
			var c = (UnityEventBase)MemberwiseClone();
			c.persistent = new List<Delegate>(persistent);
			c.runtime = new List<Delegate>();
			return c;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call, false); }
		/// <summary>Stand-in only: a call as the inspector stores it (counted by GetPersistentEventCount, kept by RemoveAllListeners).</summary>
		public void AddPersistentListener(UnityAction call) { Add(call, true); }
		public void Invoke() { foreach (UnityAction d in Calls()) d(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call, false); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void AddPersistentListener(UnityAction<T0> call) { Add(call, true); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> d in Calls()) d(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call, false); }
		public void AddPersistentListener(UnityAction<T0, T1> call) { Add(call, true); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> d in Calls()) d(arg0, arg1); }
	}
}
