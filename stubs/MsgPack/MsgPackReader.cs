// Stand-in for the MsgPack library's MsgPackReader: reads one MessagePack header/value per Read() from a stream.
using System;
using System.IO;

namespace MsgPack
{
	public class MsgPackReader
	{
		readonly Stream s;
		public MsgPackReader(Stream s) { this.s = s; }

		public TypePrefixes Type { get; private set; }
		public int ValueSigned { get; private set; }
		public long ValueSigned64 { get; private set; }
		public uint ValueUnsigned { get; private set; }
		public ulong ValueUnsigned64 { get; private set; }
		public float ValueFloat { get; private set; }
		public double ValueDouble { get; private set; }
		// Byte count of a raw, item count of an array, pair count of a map.
		public uint Length { get; private set; }

		public bool Read()
		{
			int b = s.ReadByte();
			if (b < 0) return false;
			if (b <= 0x7f) { Type = TypePrefixes.PositiveFixNum; ValueSigned = b; }
			else if (b >= 0xe0) { Type = TypePrefixes.NegativeFixNum; ValueSigned = (sbyte)b; }
			else if (b <= 0x8f) { Type = TypePrefixes.FixMap; Length = (uint)(b & 0x0f); }
			else if (b <= 0x9f) { Type = TypePrefixes.FixArray; Length = (uint)(b & 0x0f); }
			else if (b <= 0xbf) { Type = TypePrefixes.FixRaw; Length = (uint)(b & 0x1f); }
			else {
				Type = (TypePrefixes)b;
				switch (Type) {
				case TypePrefixes.Float: ValueFloat = BitConverter.UInt32BitsToSingle((uint)Big(4)); break;
				case TypePrefixes.Double: ValueDouble = BitConverter.UInt64BitsToDouble(Big(8)); break;
				case TypePrefixes.UInt8: ValueUnsigned = (uint)Big(1); break;
				case TypePrefixes.UInt16: ValueUnsigned = (uint)Big(2); break;
				case TypePrefixes.UInt32: ValueUnsigned = (uint)Big(4); break;
				case TypePrefixes.UInt64: ValueUnsigned64 = Big(8); break;
				case TypePrefixes.Int8: ValueSigned = (sbyte)Big(1); break;
				case TypePrefixes.Int16: ValueSigned = (short)Big(2); break;
				case TypePrefixes.Int32: ValueSigned = (int)Big(4); break;
				case TypePrefixes.Int64: ValueSigned64 = (long)Big(8); break;
				case TypePrefixes.Raw16: case TypePrefixes.Array16: case TypePrefixes.Map16: Length = (uint)Big(2); break;
				case TypePrefixes.Raw32: case TypePrefixes.Array32: case TypePrefixes.Map32: Length = (uint)Big(4); break;
				}
			}
			return true;
		}

		// Reads the raw payload that follows a Raw header.
		public int ReadValueRaw(byte[] buf, int offset, int count)
		{
			return s.ReadAtLeast(buf.AsSpan(offset, count), count, false);
		}

		ulong Big(int size)
		{
			ulong v = 0;
			for (int i = 0; i < size; i++) {
				int b = s.ReadByte();
				if (b < 0) throw new FormatException();
				v = (v << 8) | (uint)b;
			}
			return v;
		}
	}
}
