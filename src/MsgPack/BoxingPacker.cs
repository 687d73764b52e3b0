/*
 * Converts between MessagePack bytes and plain boxed .NET values. Packing walks an object
 * recursively and writes nil, primitives, maps for dictionaries and KeyValuePair arrays, and
 * arrays for other arrays; the public Pack overloads wrap a stream, or a new MemoryStream, in one
 * MsgPackWriter. Unpacking reads one value per call and recurses for array and map elements. It
 * returns boxed numbers, bools, null, byte arrays, object arrays or Dictionary<object, object>.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MsgPack
{
    public class BoxingPacker
    {
		#region -- Statics --

		/// <summary>
		/// Open generic KeyValuePair&lt;,&gt; definition, compared against array element types so
		/// that KeyValuePair arrays of any key and value types are packed as maps.
		/// </summary>
		private static Type KeyValuePairDefinitionType =
				typeof( KeyValuePair<object, object> ).GetGenericTypeDefinition();

		#endregion -- Statics --

        #region -- Serialization --

        public void Pack( System.IO.Stream strm, object o )
        {
            MsgPackWriter writer = new MsgPackWriter( strm );
            this.Pack( writer, o );
        }

        public byte[] Pack( object o )
        {
            // The whole value is written into the buffer before ToArray copies it out, and the
            // stream is disposed when the using block ends.
            using( System.IO.MemoryStream buffer = new System.IO.MemoryStream() ) {
                this.Pack( buffer, o );
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Only null, primitives, dictionaries and arrays are written; any other type, such as a
        /// string, throws NotSupportedException.
        /// </summary>
        private void Pack( MsgPackWriter writer, object o )
        {
            if( o == null ) {
                writer.WriteNil();
                return;
            }

            Type valueType = o.GetType();
            // Only the listed primitive types are written; char, IntPtr and UIntPtr are also
            // primitive and fall through to NotSupportedException.
            if( valueType.IsPrimitive ) {
                if( valueType.Equals( typeof( int ) ) ) {
                    writer.Write( ( int )o );
                } else if( valueType.Equals( typeof( uint ) ) ) {
                    writer.Write( ( uint )o );
                } else if( valueType.Equals( typeof( float ) ) ) {
                    writer.Write( ( float )o );
                } else if( valueType.Equals( typeof( double ) ) ) {
                    writer.Write( ( double )o );
                } else if( valueType.Equals( typeof( long ) ) ) {
                    writer.Write( ( long )o );
                } else if( valueType.Equals( typeof( ulong ) ) ) {
                    writer.Write( ( ulong )o );
                } else if( valueType.Equals( typeof( bool ) ) ) {
                    writer.Write( ( bool )o );
                } else if( valueType.Equals( typeof( byte ) ) ) {
                    writer.Write( ( byte )o );
                } else if( valueType.Equals( typeof( sbyte ) ) ) {
                    writer.Write( ( sbyte )o );
                } else if( valueType.Equals( typeof( short ) ) ) {
                    writer.Write( ( short )o );
                } else if( valueType.Equals( typeof( ushort ) ) ) {
                    writer.Write( ( ushort )o );
                } else {
                    throw new NotSupportedException();
                }
                return;
            }

            // Checked before the array case. Entries are written key then value, and Count sets
            // the header, so an empty dictionary gives a zero-size map.
            System.Collections.IDictionary dictionary = o as System.Collections.IDictionary;
            if( dictionary != null ) {
                // Map
                writer.WriteMapHeader( dictionary.Count );
                foreach( System.Collections.DictionaryEntry item in dictionary ) {
                    this.Pack( writer, item.Key );
                    this.Pack( writer, item.Value );
                }
                return;
            }
						
            if( valueType.IsArray ) {
                // Array
                System.Array array = ( System.Array )o;
	        Type itemType = valueType.GetElementType();
				
                // For example, a KeyValuePair<int,bool>[] of length 2 gets a map header of 2
                // followed by key, value, key, value, read through reflection on the Key and Value
                // properties.
                if( itemType.IsGenericType &&
				        itemType.GetGenericTypeDefinition().Equals( KeyValuePairDefinitionType ) ) {
                    PropertyInfo key = itemType.GetProperty( "Key" );
                    PropertyInfo value = itemType.GetProperty( "Value" );

                    writer.WriteMapHeader( array.Length );
                    for( int i = 0; i < array.Length; i++ ) {
                        object t = array.GetValue( i );
                        this.Pack( writer, key.GetValue( t, null ) );
                        this.Pack( writer, value.GetValue( t, null ) );
                    }
                } else {
                    // Elements are boxed by GetValue and packed recursively, so nested arrays and
                    // dictionaries are allowed.
                    writer.WriteArrayHeader( array.Length );
                    for( int i = 0; i < array.Length; i++ ) {
                        this.Pack( writer, array.GetValue( i ) );
                    }
                }
                return;
            }

            // Enums, List<T> and other non-array collections reach this point and throw.
            throw new NotSupportedException();
        }

        #endregion -- Serialization --

        #region -- Deserialization --

        public object Unpack( System.IO.Stream strm )
        {
            MsgPackReader reader = new MsgPackReader( strm );
            return Unpack( reader );
        }

        /// <summary>
        /// Reads from a MemoryStream over the given slice of buf; only the first value in the slice
        /// is read, and any bytes after it are ignored.
        /// </summary>
        public object Unpack( byte[] buf, int offset, int size )
        {
            using( System.IO.MemoryStream buffer =
                        new System.IO.MemoryStream( buf, offset, size ) ) {
                return Unpack( buffer );
            }
        }

        public object Unpack( byte[] buf )
        {
            return Unpack( buf, 0, buf.Length );
        }

        private object Unpack( MsgPackReader reader )
        {
            if( !reader.Read() ) {
                throw new System.FormatException();
            }

            switch( reader.Type ) {
            case TypePrefixes.Int8:
            case TypePrefixes.Int16:
            case TypePrefixes.Int32:
            case TypePrefixes.NegativeFixNum:
            case TypePrefixes.PositiveFixNum:
                // All signed widths up to 32 bits share ValueSigned, so the boxed type does not
                // show the encoded width.
                return reader.ValueSigned;
            case TypePrefixes.Int64:
                return reader.ValueSigned64;
            case TypePrefixes.UInt8:
            case TypePrefixes.UInt16:
            case TypePrefixes.UInt32:
                return reader.ValueUnsigned;
            case TypePrefixes.UInt64:
                return reader.ValueUnsigned64;
            case TypePrefixes.True:
                return true;
            case TypePrefixes.False:
                return false;
            case TypePrefixes.Float:
                return reader.ValueFloat;
            case TypePrefixes.Double:
                return reader.ValueDouble;
            case TypePrefixes.Nil:
                return null;
            case TypePrefixes.Raw16:
            case TypePrefixes.Raw32:
            case TypePrefixes.FixRaw:
                // Raw data is returned as bytes and is not decoded to a string; reader.Length
                // gives the byte count read into the new array.
                byte[] bytes = new byte[reader.Length];
                reader.ReadValueRaw( bytes, 0, bytes.Length );
                return bytes;
            case TypePrefixes.Array16:
            case TypePrefixes.Array32:
            case TypePrefixes.FixArray:
                // Each element is a full recursive Unpack, which consumes that element's nested
                // values before the next index is read.
                object[] a = new object[reader.Length];
                for( int i = 0; i < a.Length; i++ ) {
                    a[i] = this.Unpack( reader );
                }
                return a;
            case TypePrefixes.Map16:
            case TypePrefixes.Map32:
            case TypePrefixes.FixMap:
                IDictionary<object, object> m =
                        new Dictionary<object, object>( ( int )reader.Length );
                // The count is taken once before the loop because the nested Unpack calls move the
                // shared reader on; a repeated key makes Dictionary.Add throw ArgumentException.
                for( int i = ( int )reader.Length, j = 0; j < i; j++ ) {
                    object key = this.Unpack( reader );
                    object value = this.Unpack( reader );
                    m.Add( key, value );
                }
                return m;
            default:
                throw new System.FormatException();
            }
        }

        #endregion -- Deserialization --
    }
}
