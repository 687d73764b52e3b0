using System;
using System.Reflection;

/// <summary>
/// Script hooks called by name: execFunction runs the public int method of that name on the
/// derived class and returns its result, or -1 when the name is empty or unknown.
/// </summary>
public class coreEventClassBase
{
	public enum EventType
	{
		Pre,
		Post,
		Select,
		Load,
		Init,
		Scene,
		End,
	}

	public virtual int callFunction(string name, object[] arg, object[] option)
	{
		return execFunction(name, option);
	}

	protected int execFunction(string name, object[] option)
	{
		if(string.IsNullOrEmpty(name)) return -1;

		MethodInfo mi = GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
		if(mi == null || mi.ReturnType != typeof(int)) return -1;

		return (int)mi.Invoke(this, option);
	}
}
