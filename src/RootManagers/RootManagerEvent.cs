using System;

namespace RootManagers
{
	/// <summary>
	/// Hooks of the node graph. The argument array is { save set, node, event type, option string,
	/// previous result }; the option string is split on ';' into m_option.
	/// </summary>
	public class RootManagerEvent : coreEventClassBase
	{
		protected RootManagerSaveSet m_savenode;
		protected RootManagerDataNode m_node;
		protected EventType m_type;
		protected string[] m_option;

		public int callFunction(string name, object[] arg)
		{
			return callFunction(name, arg, null);
		}

		public override int callFunction(string name, object[] arg, object[] option)
		{
			m_savenode = (RootManagerSaveSet)arg[0];
			m_node = (RootManagerDataNode)arg[1];
			m_type = (EventType)arg[2];
			m_option = ((string)arg[3]).Split(';');

			return execFunction(name, option);
		}

		/// <summary>
		/// Leaves the node through the output named target.
		/// </summary>
		protected void SetGoNode(string target)
		{
			m_savenode.nextNode.id = m_node.GetNodeId(target);
		}
	}
}
