/*
 * Deserializes VSIP protocol messages from a stream into objects, reading big-endian wire values
 * and converting them to host order. Read resets the byte counter and calls _Read, which walks the
 * type hierarchy base-first. For each public field it looks up cached BOF attributes and sends the
 * field to the simple, string, byte array, complex or array reader, while m_length counts the
 * bytes consumed against the message length in m_streamLength. Fields marked with a key attribute
 * record their values so that later conditional fields are read only when their key matches.
 * ReadSpecific parses two message ids by hand without reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Text;
using System.Net;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Types;

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol
{
	/// <summary>
	/// Summary description for BinaryObjectReader.
	/// </summary>
	public class BinaryObjectReader: IDisposable
	{
		private BinaryReader    m_reader;
		private Stream          m_stream;
		/// <summary>
		/// Upper bound for the current message, checked against m_length. The single-argument Read
		/// leaves it at its previous value, which is zero on a new reader.
		/// </summary>
		private int             m_streamLength;
        
		/// <summary>
		/// Bytes consumed so far in the current message; every reader method advances it by the
		/// size it reads.
		/// </summary>
		private int             m_length;
		
		/// <summary>
		/// Four-byte scratch buffer for the byte-reversed float in ReadSpecific.
		/// </summary>
		private ByteArray       m_buffer = new ByteArray(4);
		/// <summary>
		/// Holds the raw header bytes, which are passed to the message header only after a
		/// successful parse.
		/// </summary>
		private ByteArray       m_header = new ByteArray(VsipHeader.Size);

		private bool			m_disposed;

		public BinaryObjectReader(Stream stream)
		{
			m_stream = stream;
			m_reader = new BinaryReader(m_stream);

			m_length = 0;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// m_disposed is set before taking the lock, so a second call returns at once; the reader
		/// and stream are closed only when called from Dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				m_disposed = true;
				lock (this)
				{
					if (disposing)
					{
						Close();
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Static cache of parsed attributes keyed by "runtime type.field name", shared by all
		/// readers and guarded by its SyncRoot lock.
		/// </summary>
		static Hashtable m_BofAttributes = new Hashtable();

		public long Length
		{
			get { return m_length; }
		}

		#region Read objects
		public void Close()
		{
			if (m_reader != null)
			{
				m_reader.Close();
			}

			if (m_stream != null)
			{
                m_stream.Close();
			}
		}

		/// <summary>
		/// o must be non-null, since its runtime type drives the reflection; a fresh keys table
		/// means no key values carry over between messages.
		/// </summary>
		public void Read(ref object o)
		{
			m_length = 0;
			Hashtable        keys = new Hashtable();
			Type             type = o.GetType();

			_Read(o, type, ref keys);
		}

		/// <summary>
		/// Swaps in a new stream and reader positioned at seekPosition; length becomes the bound
		/// that leftover, byte array and array checks use.
		/// </summary>
		public void Read(ref object o, Stream stream, int length, int seekPosition)
		{
            m_stream = stream;

            m_stream.Seek(seekPosition, SeekOrigin.Begin);

			m_reader = new BinaryReader(m_stream);

			m_length = 0;

			m_streamLength = length;
			Hashtable        keys = new Hashtable();
			Type             type = o.GetType();

			_Read(o, type, ref keys);
		}

		/// <summary>
		/// Uses the reader built earlier and returns true only for the two handled ids; other ids
		/// read the header but leave msg untouched. Any exception is published and turns into
		/// false.
		/// </summary>
		public bool ReadSpecific(VsipMessage msg, VsipMessageIds msgId, int length, int seekPosition)
		{
            bool retVal = false;

			m_stream.Seek(seekPosition, SeekOrigin.Begin);

			m_streamLength = length;

			try
			{
				m_reader.Read(m_header.Data, 0, VsipHeader.Size);
                switch (msgId)
                {
                    case VsipMessageIds.VulcanStreamerRequest:
                        {
                            // BinaryReader reads little-endian, so HostToNetworkOrder swaps the
                            // bytes on a little-endian host; the unchecked casts keep the bit
                            // pattern for the unsigned fields.
                            uint reserved = unchecked((uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32()));
                            ushort httpPort = unchecked((ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));
                            ushort clientId = unchecked((ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));
                            ushort unknown2 = unchecked((ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));

                            // The fixed part after the header is 4+2+2+2 = 10 bytes, and the rest
                            // of the message goes to m_unknown.
                            msg.m_unknown.SetAvailableLength(m_streamLength - 10 - VsipHeader.Size);
                            m_reader.Read(msg.m_unknown.Data, 0, m_streamLength - 10 - VsipHeader.Size);

                            msg.m_vulcanStreamerRequest = new VsipVulcanStreamerRequest(
                                reserved,
                                httpPort,
                                clientId,
                                unknown2,
                                string.Empty);

                            retVal = true;
                        } break;

                    case VsipMessageIds.VulcanStreamerData:
                        {
                            uint vulcanStreamerRequestId = unchecked((uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32()));

                            // We have to convert the bytes in order to have little endian format.

                            m_reader.Read(m_buffer.Data, 0, 4);
                            // BinaryReader has no big-endian float read, so the four bytes are
                            // reversed in place before BitConverter reads them.
                            _ConvertToLittleEndian(m_buffer.Data);

                            float responseTime = BitConverter.ToSingle(m_buffer.Data, 0);
                            int unknown2 = IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
                            ushort unknown3 = unchecked((ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));
                            byte unknown4 = m_reader.ReadByte();
                            byte unknown5 = m_reader.ReadByte();

                            msg.m_vulcanStreamerData.Initialize(
                                vulcanStreamerRequestId,
                                responseTime,
                                unknown2,
                                unknown3,
                                unknown4,
                                unknown5);

                            // Fixed fields here total 4+4+4+2+1+1 = 16 bytes, and the remainder
                            // after the header goes to m_unknown.
                            msg.m_unknown.SetAvailableLength(m_streamLength - 16 - VsipHeader.Size);
                            m_reader.Read(msg.m_unknown.Data, 0, m_streamLength - 16 - VsipHeader.Size);

                            retVal = true;
                        } break;
                }

                if (retVal == true)
                {
                    msg.m_header.Initialize(msgId, m_header.Data);
                }
            }
			catch (Exception exc)
			{
				ExceptionManager.PublishNow(exc);
				retVal = false;
			}

			return(retVal);
		}

        /// <summary>
        /// Reverses the first four bytes in place, e.g. {0x3F,0x80,0x00,0x00} becomes
        /// {0x00,0x00,0x80,0x3F}; bytes past index 3 are untouched.
        /// </summary>
        private void _ConvertToLittleEndian(byte[] buffer)
        {
            byte tmp = buffer[0];

            buffer[0] = buffer[3];
            buffer[3] = tmp;

            tmp = buffer[1];
            buffer[1] = buffer[2];
            buffer[2] = tmp;

            return;
        }

		/// <summary>
		/// Recursing into the base type first reads base-class fields before derived ones;
		/// DeclaredOnly stops inherited fields from being read twice.
		/// </summary>
		private void _Read(object o, Type type, ref Hashtable keys)
		{
			if (type.BaseType != null && type.BaseType.ToString() != "System.Object")
			{
				_Read(o, type.BaseType, ref keys);
			}

			BofAttributes attr = new BofAttributes();

			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);

			foreach (FieldInfo field in fields)
			{
				Type       fieldtype = field.FieldType;

				// The cache key uses o's runtime type, not the level type, so base-level fields
				// are cached under the derived type's name.
				GetBofAttributes(field, o.GetType().ToString(), ref attr);

				if (attr.m_BOField != null)
				{
					// Fields that are skipped still reach the key step below, which then records
					// their current value.
					if (!ShouldSkipThisField(attr.m_BOField, keys, field, attr.m_unknownField))
					{
						// Dispatch is by the attribute's type name; any other BOF attribute falls
						// to default and consumes no bytes.
						switch (attr.m_BOField.GetType().ToString())
						{
							default:
								break;
							case "Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol.BOFSimpleAttribute":
								ProcessSimpleField(attr.m_BOField, o, field);
								break;
							case "Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol.BOFStringAttribute":
								ProcessStringField(o, field, attr.m_BOField);
								break;
							case "Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol.BOFByteArrayAttribute":
								ProcessByteArrayField(o, field, attr.m_BOField);
								break;
							case "Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol.BOFComplexAttribute":
                                // The field type needs a public parameterless constructor; the new
                                // instance is filled recursively with the same keys table.
                                object b = Activator.CreateInstance(fieldtype);
                                field.SetValue(o, b);
								_Read(field.GetValue(o), fieldtype, ref keys);
								break;
							case "Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol.BOFArrayAttribute":
								ProcessArrayOfValues(o, field, attr.m_BOField, keys);
								break;
						}
					}					
				}

				// The key is recorded after the field is read, so only fields that come later can
				// depend on it; a repeated key name replaces the older value.
				if (attr.m_addThisFieldToKeys)
				{
					if (keys.ContainsKey(attr.m_theKeyAttribute.KeyName))
					{
						keys.Remove(attr.m_theKeyAttribute.KeyName);
					}

					keys.Add(attr.m_theKeyAttribute.KeyName, field.GetValue(o));
				}
			} 

			// attr holds the attributes of the last field examined, so leftover bytes are captured
			// only when the unknown-message field is the last public field of this level.
			ProcessLeftOvers(attr.m_unknownField, keys, o);
		}

		/// <summary>
		/// Puts every unread byte of the message into the unknown field, e.g. m_streamLength 50 and
		/// m_length 42 gives 8 bytes; nothing is captured when m_streamLength is zero.
		/// </summary>
		private void ProcessLeftOvers(FieldInfo unknownField, Hashtable keys, object o)
		{
			if (unknownField != null)
			{
				if (m_length < m_streamLength)
				{
					int    amountLeftover = m_streamLength - m_length;

					byte[]  leftovers = m_reader.ReadBytes(amountLeftover);

					m_length += amountLeftover;

					unknownField.SetValue(o, leftovers);
				}
			}
		}

		private void ProcessSimpleField(BOFAttribute BOField, object o, FieldInfo field)
		{
			BOFSimpleAttribute BOFField = BOField as BOFSimpleAttribute;

			if (BOFField.TypeOverride == null)
			{
				ReadField(o, field);
			}
			else
			{
				ReadFieldAndConvert(o, field, BOFField.TypeOverride);
			}
		}

		/// <summary>
		/// A conditional field is compared by string form with the recorded key, and it is always
		/// read while no key has been recorded. Once any key exists, its KeyName must be present or
		/// the lookup is null. The unknown field is always skipped because ProcessLeftOvers fills
		/// it.
		/// </summary>
		private static bool ShouldSkipThisField(BOFAttribute BOField, Hashtable keys, FieldInfo field, FieldInfo unknownField)
		{
			//while it is ugly, i think this is the most efficient way to code it. Given that it's
			//executed over and over, this is an important piece of code
			bool skipThisField = false;
			if (BOField.KeyName != null && BOField.KeyValue != null)
			{
				if (keys.Count > 0)
				{
					skipThisField = (keys[BOField.KeyName].ToString() != BOField.KeyValue.ToString());
				}
			}

			if (field == unknownField)
			{
				skipThisField = true;
			}

			return(skipThisField);
		}

		/// <summary>
		/// Computes each field's attributes only once; if several BOF attributes are present the
		/// last one wins, and the cached object is returned to every caller.
		/// </summary>
		private static void GetBofAttributes(FieldInfo field, string parentType, ref BofAttributes attr)
		{
			lock (m_BofAttributes.SyncRoot)
			{
				//check to see if I've already computed these attribute for this particular Field level.
				string key = parentType + "." + field.Name;
				if (m_BofAttributes.ContainsKey(key))
				{
					attr = m_BofAttributes[key] as BofAttributes;
				}
				else
				{
					//this is the first time looking at this key type.
					attr = new BofAttributes();
      
					//parse the attributes on the field.
					object[] customAttrs = field.GetCustomAttributes(true);
					foreach(object attribute in customAttrs)
					{
						BOFAttribute BOFAttr = attribute as BOFAttribute;
						if (BOFAttr != null)
						{
							attr.m_BOField = BOFAttr;
						}
						else
						{
							BOFKeyAttribute theKeyAttribute = attribute as BOFKeyAttribute;
							if (theKeyAttribute != null)
							{
								attr.m_addThisFieldToKeys = true;
								attr.m_theKeyAttribute = theKeyAttribute;
							}
							else
							{
								BOFUnknownMessageAttribute unknownAttribute = attribute as BOFUnknownMessageAttribute;
								if (unknownAttribute != null)
								{
									attr.m_unknownField = field;
								}
							}
						}
					}
  
					m_BofAttributes[key] = attr;
				}
			}
		}

		/// <summary>
		/// Reads a count of the given width followed by that many chars. If no bytes remain, a
		/// counter read fails or the counter type is not UInt16 or UInt32, length stays 0 and the
		/// field gets "".
		/// </summary>
		private void ProcessStringField(object o, FieldInfo field, BOFAttribute BOField)
		{
			BOFStringAttribute BOFField = BOField as BOFStringAttribute;

			//Get the string length.
			int	length = 0;
			if (m_length < m_streamLength)
			{
				try
				{
					switch (BOFField.CounterType.ToString())
					{
						case ("System.UInt16"):
						{
							// The short is sign-extended, so a count of 0x8000 or more becomes
							// negative and yields an empty string.
							length = IPAddress.HostToNetworkOrder(m_reader.ReadInt16());
							m_length += 2;
						}
							break;
						case ("System.UInt32"):
						{
							length = IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
							m_length += 4;
						}
							break;
					}
				}
				catch (Exception)
				{
				}
			}

			if (length > 0)
			{
				char[] chars = null;
				try
				{
					chars = m_reader.ReadChars(length);
					// m_length advances by the character count, which matches the bytes consumed
					// only when each character takes one byte in the reader's encoding.
					m_length += length;
				}
				catch (Exception exc)
				{
					ExceptionManager.PublishNow(exc);
				}

				//chars to string
				string str = new string(chars);
				if (str.Length != length)
				{
					throw new VsipProtocolException("Error unserializing string.");
				}
				
				field.SetValue(o, str);
			}
			else
			{
				field.SetValue(o,"");
			}
		}

		private void ProcessByteArrayField(object o, FieldInfo field, BOFAttribute BOField)
		{
			BOFByteArrayAttribute BOFField = BOField as BOFByteArrayAttribute;

			//Get the Array length.
			int length = 0;
			if (m_length < m_streamLength)
			{
				try
				{
					switch (BOFField.CounterType.ToString())
					{
						case ("System.UInt16"):
						{
							// Masking keeps 16-bit counts unsigned, so 0xFFFF gives 65535 rather
							// than -1.
							length = ((ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16())) & 0xffff;
							m_length += 2;
						}
							break;
						case ("System.UInt32"):
						{
							length = IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
							m_length += 4;
						}
							break;
					}
				}
				catch (Exception)
				{
				}
			}

			// The array must fit in the bytes left, e.g. m_streamLength 20, m_length 12 and length
			// 10 throws. With m_streamLength zero, any positive length throws.
			if (length > m_streamLength - m_length)
			{
				throw new VsipProtocolException("Error unserializing byte array.");
			}

			if (length > 0)
			{
				//bytes read
				byte[] bytes = null;
				try
				{
					bytes = m_reader.ReadBytes(length);
					m_length += length;
				}
				catch (Exception exc)
				{
					ExceptionManager.PublishNow(exc);
				}

				if( bytes == null)
				{
					throw new VsipProtocolException("Error unserializing byte array.");
				}

				if (bytes.Length != length)
				{
					throw new VsipProtocolException("Error unserializing byte array.");
				}

				field.SetValue(o, bytes);
			}
			else
			{
				field.SetValue(o, new byte[0]);
			}
		}

		/// <summary>
		/// Picks the read by the field's type name; integers and Single are byte-swapped from
		/// network order, Double is read as-is, and an unlisted type leaves the field unchanged
		/// with nothing consumed.
		/// </summary>
		private void ReadField(object o, FieldInfo field)
		{
			if (field.FieldType.ToString() == "System.Single")
			{
				float f = m_reader.ReadSingle();

				//convert the f to bits, flip them and then back to a float
				byte[] bits = BitConverter.GetBytes(f);
				int f2 = BitConverter.ToInt32(bits, 0);
				f2 = IPAddress.HostToNetworkOrder(f2);
				bits = BitConverter.GetBytes(f2);
				f = BitConverter.ToSingle(bits, 0);

				field.SetValue(o, f);
				m_length += 4;
			}
			else if (field.FieldType.ToString() == "System.UInt16")
			{
				field.SetValue(o, (ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));
				m_length += 2;
			}
			else if (field.FieldType.ToString() == "System.UInt32")
			{
				field.SetValue(o, (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32()));
				m_length += 4;
			}
			else if (field.FieldType.ToString() == "System.UInt64")
			{
				field.SetValue(o, (ulong)IPAddress.HostToNetworkOrder(m_reader.ReadInt64()));
				m_length += 8;
			}
			else if (field.FieldType.ToString() == "System.Int16")
			{
				field.SetValue(o, IPAddress.HostToNetworkOrder(m_reader.ReadInt16()));
				m_length += 2;
			}
			else if (field.FieldType.ToString() == "System.Int32")
			{
				field.SetValue(o, IPAddress.HostToNetworkOrder(m_reader.ReadInt32()));
				m_length += 4;
			}
			else if (field.FieldType.ToString() == "System.Int64")
			{
				field.SetValue(o, IPAddress.HostToNetworkOrder(m_reader.ReadInt64()));
				m_length += 8;
			}
			else if (field.FieldType.ToString() == "System.Byte")
			{
				field.SetValue(o, m_reader.ReadByte());
				m_length++;
			}
			else if (field.FieldType.ToString() == "System.Boolean")
			{
				field.SetValue(o, m_reader.ReadBoolean());
				m_length++;
			}
			else if (field.FieldType.ToString() == "System.Double")
			{
				field.SetValue(o, m_reader.ReadDouble());
				m_length += 8;
			}
			else if (field.FieldType.ToString() == "System.Guid")
			{
				//GUIDs are send in a odd way so we have to read it accordingly to msg spec.
				byte[] guidBytes = m_reader.ReadBytes(16);

				// The first three groups arrive big-endian and are swapped into host values.
				// Formatting a string and parsing it avoids the Guid byte constructor, which
				// treats those groups as little-endian. The last eight bytes keep wire order.
				int data1 = IPAddress.HostToNetworkOrder(BitConverter.ToInt32(guidBytes, 0));
				short data2 = IPAddress.HostToNetworkOrder(BitConverter.ToInt16(guidBytes, 4));
				short data3 = IPAddress.HostToNetworkOrder(BitConverter.ToInt16(guidBytes, 6));

				string guidStr = String.Format(
					"{0:X8}-{1:X4}-{2:X4}-{3:X2}{4:X2}-{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}",
					data1, data2, data3,
					guidBytes[8],
					guidBytes[9],
					guidBytes[10],
					guidBytes[11],
					guidBytes[12],
					guidBytes[13],
					guidBytes[14],
					guidBytes[15]);

				Guid guid = new Guid(guidStr);
				field.SetValue(o, guid);

				m_length += 16;
			}
		}

		/// <summary>
		/// Reads the wire value as typeOverride and then stores it in the field, parsing enums from
		/// the number's text, e.g. UInt16 3 becomes the member with value 3. An unlisted override
		/// stores null without consuming bytes.
		/// </summary>
		private void ReadFieldAndConvert(object o, FieldInfo field, Type typeOverride)
		{
			object value = null;

			switch (typeOverride.ToString())
			{
				case "System.Single":
				{
					float f = m_reader.ReadSingle();

					//convert the f to bits, flip them and then back to a float
					byte[] bits = BitConverter.GetBytes(f);
					int f2 = BitConverter.ToInt32(bits, 0);
					f2 = IPAddress.HostToNetworkOrder(f2);
					bits = BitConverter.GetBytes(f2);
					f = BitConverter.ToSingle(bits, 0);

					value = f;
					m_length += 4;
				}
					break;
				case "System.UInt16":
				{
					value = (ushort)IPAddress.HostToNetworkOrder(m_reader.ReadInt16());
					m_length += 2;
				}
					break;
				case "System.UInt32":
				{
					value = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
					m_length += 4;
				}
					break;
				case "System.UInt64":
				{
					value = (ulong)IPAddress.HostToNetworkOrder(m_reader.ReadInt64());
					m_length += 8;
				}
					break;
				case "System.Int16":
				{
					value = IPAddress.HostToNetworkOrder(m_reader.ReadInt16());
					m_length += 2;
				}
					break;
				case "System.Int32":
				{
					value = IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
					m_length += 4;
				}
					break;
				case "System.Int64":
				{
					value = IPAddress.HostToNetworkOrder(m_reader.ReadInt64());
					m_length += 8;
				}
					break;
				case "System.Byte":
				{
					value = m_reader.ReadByte();
					m_length++;
				}
					break;
				case "System.Boolean":
				{
					value = m_reader.ReadBoolean();
					m_length++;
				}
					break;
				case "System.Double":
				{
					value = m_reader.ReadDouble();
					m_length += 8;
				}
					break;
				case "System.String":
				{
					// ReadString takes its own length prefix from the stream; the counter adds the
					// character count plus 2.
					value = m_reader.ReadString();
					m_length += ((string)value).Length + 2;
				}
					break;
				default:
					break;
			}

			if (field.FieldType.IsEnum)
			{
				value = Enum.Parse(field.FieldType, string.Format("{0}", value));
			}

			field.SetValue(o, value);
		}

		/// <summary>
		/// The empty list is assigned to the field first and filled afterwards. The count width
		/// comes from CounterType, and an unlisted type gives zero elements.
		/// </summary>
		private void ProcessArrayOfValues(object o, FieldInfo field, BOFAttribute BOField, Hashtable keys)
		{
			BOFArrayAttribute BOFField = BOField as BOFArrayAttribute;
			//create the array
			ArrayList arrayList = new System.Collections.ArrayList();
			field.SetValue(o, arrayList);

			//add all of the array values
			uint   ctr = 0;
			switch (BOFField.CounterType.ToString())
			{
				case ("System.UInt16"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt16());
					m_length += 2;
				}
					break;
				case ("System.UInt32"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
					m_length += 4;
				}
					break;
				case ("System.UInt64"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt64());
					m_length += 8;
				}
					break;
				case ("System.Int16"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt16());
					m_length += 2;
				}
					break;
				case ("System.Int32"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt32());
					m_length += 4;
				}
					break;
				case ("System.Int64"):
				{
					ctr = (uint)IPAddress.HostToNetworkOrder(m_reader.ReadInt64());
					m_length += 8;
				}
					break;
			}

			// The count must not exceed the bytes left, e.g. 10 remaining with ctr 12 throws;
			// negative signed counts become huge uints and also throw. The check runs only when
			// m_streamLength is set.
			if (m_streamLength > 0)
			{
				//every element takes at least one byte of the message
				long remaining = (long)m_streamLength - m_length;
				if ((long)ctr > remaining)
				{
					throw new VsipProtocolException("Error unserializing array.");
				}
			}

			for (int i = 0; i < ctr; i++)
			{
				if (BOFField != null)
				{
					// Each element needs a public parameterless constructor and is read
					// recursively with the shared keys, so keys set inside elements affect later
					// fields.
					object newObject = Activator.CreateInstance(BOFField.Type);
					_Read(newObject, BOFField.Type, ref keys);
					arrayList.Add(newObject);
				}
			}
		}
		#endregion
	}
}
