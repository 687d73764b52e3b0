// Stand-in for the MsgPack library's MsgPackWriter: writes MessagePack bytes (smallest form, big-endian) to a stream.
using System;
using System.IO;

namespace MsgPack
{
	public class MsgPackWriter
	{
		readonly Stream s;
		public MsgPackWriter(Stream s) { this.s = s; }

		public void WriteNil() { s.WriteByte(0xc0); }
		public void Write(bool x) { s.WriteByte(x ? (byte)0xc3 : (byte)0xc2); }
		public void Write(byte x) { Write((ulong)x); }
		public void Write(ushort x) { Write((ulong)x); }
		public void Write(uint x) { Write((ulong)x); }
		public void Write(sbyte x) { Write((long)x); }
		public void Write(short x) { Write((long)x); }
		public void Write(int x) { Write((long)x); }
		public void Write(float x) { Put(0xca, BitConverter.SingleToUInt32Bits(x), 4); }
		public void Write(double x) { Put(0xcb, BitConverter.DoubleToUInt64Bits(x), 8); }

		public void Write(ulong x)
		{
			if (x < 0x80) s.WriteByte((byte)x);
			else if (x <= byte.MaxValue) Put(0xcc, x, 1);
			else if (x <= ushort.MaxValue) Put(0xcd, x, 2);
			else if (x <= uint.MaxValue) Put(0xce, x, 4);
			else Put(0xcf, x, 8);
		}

		public void Write(long x)
		{
			if (x >= 0) Write((ulong)x);
			else if (x >= -32) s.WriteByte((byte)x);
			else if (x >= sbyte.MinValue) Put(0xd0, (ulong)x, 1);
			else if (x >= short.MinValue) Put(0xd1, (ulong)x, 2);
			else if (x >= int.MinValue) Put(0xd2, (ulong)x, 4);
			else Put(0xd3, (ulong)x, 8);
		}

		public void WriteMapHeader(int n) { Header(n, 0x80, 0xde); }
		public void WriteArrayHeader(int n) { Header(n, 0x90, 0xdc); }

		void Header(int n, int fix, int prefix16)
		{
			if (n < 16) s.WriteByte((byte)(fix | n));
			else if (n <= ushort.MaxValue) Put(prefix16, (ulong)n, 2);
			else Put(prefix16 + 1, (ulong)n, 4);
		}

		void Put(int prefix, ulong v, int size)
		{
			s.WriteByte((byte)prefix);
			for (int i = size - 1; i >= 0; i--) s.WriteByte((byte)(v >> (8 * i)));
		}
	}
}
