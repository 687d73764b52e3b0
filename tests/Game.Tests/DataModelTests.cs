// The node-graph model and BoxingPacker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgPack;
using RootManagers;
using Xunit;

public class DataModelTests
{
	[Fact]
	public void NodeGraphCreateConnectDeleteSaveRestore()
	{
		var sys = new NodeEditSystemData();
		var ed = new NodeEditData(sys);
		var a = ed.nodeCreate(10, 20, "a", sys);
		var b = ed.nodeCreate(0, 0, "b", sys);
		var c = ed.nodeCreate(0, 0, "c", sys);
		a.group = 2;
		a.ConnectTo(b, 0);
		a.ConnectTo(c, 5);				// past the end: a new output
		a.ConnectTo(b, 1);				// already linked: ignored
		Assert.Equal(new[] { 1, 2 }, a.data.outNode.Select(o => o.id));
		Assert.Equal(new[] { b, c }, a.TargetNodes());
		ed.nodeDelete(b.data.id);		// the link is cleared, the slot stays
		Assert.Equal(new[] { -1, 2 }, a.data.outNode.Select(o => o.id));
		Assert.Null(ed.findNodes(1));
		Assert.Equal(3, ed.nodeCreate(0, 0, "d", sys).data.id);	// ids are never reused
		Assert.Equal(new[] { 0, 2, 3 }, ed.nodes.Select(n => n.data.id));

		string file = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N") + ".dat");
		try
		{
			binaryLoad.SaveToBinaryFileZip(new NodeEditDataSave(ed), file);
			var back = new NodeEditData(sys);
			binaryLoad.LoadFromBinaryFileZip<NodeEditDataSave>(file).set(back, sys);
			Assert.Equal(4, back.idcounter);
			var a2 = back.findNodes(0);
			Assert.Equal(("a", 10f, 20f, 2), (a2.data.Name, a2.position.x, a2.position.y, a2.group));
			Assert.Equal(new[] { -1, 2 }, a2.data.outNode.Select(o => o.id));
			Assert.Equal("d", back.findNodes(3).data.Name);
			// a file holding a type that no data file holds does not load
			binaryLoad.SaveToBinaryFileZip(new HashSet<string> { "a" }, file);
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => binaryLoad.LoadFromBinaryFileZip<object>(file));
			new AvgSystem.avgDataSaveLoad().SaveToBinaryFile(new HashSet<string> { "a" }, file);
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new AvgSystem.avgDataSaveLoad().LoadFromBinaryFile(file));
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void PackerRoundTripsNumbersArraysAndMaps()
	{
		var p = new BoxingPacker();
		// small ints come back as int, larger positive ones as the unsigned width written
		object[] v = { 5, -200, 300, 1.5f, 2.25, true, null, 5000000000L, -5000000000L, (short)-2, new object[0] };
		Assert.Equal(new object[] { 5, -200, 300u, 1.5f, 2.25, true, null, 5000000000ul, -5000000000L, -2, new object[0] }, (object[])p.Unpack(p.Pack(v)));
		var map = (IDictionary<object, object>)p.Unpack(p.Pack(new Dictionary<object, object> { { 1, new object[] { 2, false } }, { -1, null } }));
		Assert.Equal(new object[] { 2, false }, (object[])map[1]);
		Assert.Null(map[-1]);
		// an array of key/value pairs is written as a map
		var kv = (IDictionary<object, object>)p.Unpack(p.Pack(new[] { new KeyValuePair<object, object>(7, 8) }));
		Assert.Equal(8, kv[7]);
	}

	[Fact]
	public void PackerRejectsUnsupportedAndTruncatedInput()
	{
		var p = new BoxingPacker();
		Assert.Throws<NotSupportedException>(() => p.Pack('c'));
		Assert.Throws<NotSupportedException>(() => p.Pack(new object[] { 1, "text" }));	// not left out of a counted array
		Assert.Throws<FormatException>(() => p.Unpack(new byte[] { 0x92, 0x01 }));
	}
}
