using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Types;

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol
{
	/// <summary>
	/// The message types the protocol reads with <see cref="BinaryObjectReader.ReadSpecific"/>: the
	/// streamer messages, outside the numbers of the standard VSIP messages (1 to 24) and of its XML
	/// messages (0xF0, 0xF1). The value is the header's message type byte.
	/// </summary>
	public enum VsipMessageIds : byte
	{
		/// <summary>A client asks the streamer to stream to it.</summary>
		VulcanStreamerRequest = 0xA0,
		/// <summary>The streamer's answer to a request.</summary>
		VulcanStreamerData = 0xA1,
	}

	/// <summary>
	/// A message that does not follow the protocol's layout.
	/// </summary>
	[Serializable]
	public class VsipProtocolException : SyravexException
	{
		/// <summary>An error with that message.</summary>
		public VsipProtocolException(string message)
			: base(message)
		{
		}

		/// <summary>Serialization constructor.</summary>
		protected VsipProtocolException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// The header that starts every message, 7 bytes in network order: the protocol version
	/// (2 bytes), the message type (1), the transaction number (2) and the length of the whole
	/// message, header included (2).
	/// </summary>
	public class VsipHeader
	{
		/// <summary>The header's size in bytes.</summary>
		public const int Size = 7;

		/// <summary>The protocol version this side speaks (VSIP_PROTOCOL_VERSION).</summary>
		public const ushort CurrentVersion = 0x100;

		/// <summary>The protocol version of the message.</summary>
		public ushort ProtocolVersion { get; private set; }

		/// <summary>The message's type.</summary>
		public VsipMessageIds MessageId { get; private set; }

		/// <summary>The number that pairs an answer with its request.</summary>
		public ushort TransactionNumber { get; private set; }

		/// <summary>The length of the whole message, header included.</summary>
		public ushort Length { get; private set; }

		/// <summary>
		/// Takes the header of a message of type <paramref name="msgId"/> from its 7 bytes.
		/// </summary>
		public void Initialize(VsipMessageIds msgId, byte[] header)
		{
			ProtocolVersion = (ushort)((header[0] << 8) | header[1]);
			MessageId = msgId;
			TransactionNumber = (ushort)((header[3] << 8) | header[4]);
			Length = (ushort)((header[5] << 8) | header[6]);
		}
	}

	/// <summary>
	/// A client's request to the streamer: 10 bytes in network order (reserved, the client's HTTP
	/// port, its ID and a last field), then the request's own bytes (the message's m_unknown).
	/// </summary>
	public class VsipVulcanStreamerRequest
	{
		/// <summary>A request with those fields.</summary>
		public VsipVulcanStreamerRequest(uint reserved, ushort httpPort, ushort clientId, ushort unknown2, string text)
		{
			Reserved = reserved;
			HttpPort = httpPort;
			ClientId = clientId;
			Unknown2 = unknown2;
			Text = text;
		}

		/// <summary>The reserved field.</summary>
		public uint Reserved { get; private set; }

		/// <summary>The HTTP port of the client.</summary>
		public ushort HttpPort { get; private set; }

		/// <summary>The client's ID.</summary>
		public ushort ClientId { get; private set; }

		/// <summary>The last field.</summary>
		public ushort Unknown2 { get; private set; }

		/// <summary>A text given with the request on this side; not on the wire (read as empty).</summary>
		public string Text { get; private set; }
	}

	/// <summary>
	/// The streamer's answer: 16 bytes in network order (the request's ID, the response time as a
	/// float, then 4, 2, 1 and 1 bytes), then the answer's own bytes (the message's m_unknown).
	/// </summary>
	public class VsipVulcanStreamerData
	{
		/// <summary>The ID of the request answered.</summary>
		public uint VulcanStreamerRequestId { get; private set; }

		/// <summary>The streamer's response time.</summary>
		public float ResponseTime { get; private set; }

		/// <summary>The 4-byte field.</summary>
		public int Unknown2 { get; private set; }

		/// <summary>The 2-byte field.</summary>
		public ushort Unknown3 { get; private set; }

		/// <summary>The first 1-byte field.</summary>
		public byte Unknown4 { get; private set; }

		/// <summary>The second 1-byte field.</summary>
		public byte Unknown5 { get; private set; }

		/// <summary>Takes those fields.</summary>
		public void Initialize(uint vulcanStreamerRequestId, float responseTime, int unknown2, ushort unknown3, byte unknown4, byte unknown5)
		{
			VulcanStreamerRequestId = vulcanStreamerRequestId;
			ResponseTime = responseTime;
			Unknown2 = unknown2;
			Unknown3 = unknown3;
			Unknown4 = unknown4;
			Unknown5 = unknown5;
		}
	}

	/// <summary>
	/// A message of the protocol: its header, the fields of its type and the bytes that follow
	/// them (<see cref="m_unknown"/>). It is written to a stream by <see cref="Write"/> and read
	/// from one by <see cref="Receive"/> (through <see cref="BinaryObjectReader.ReadSpecific"/>).
	/// </summary>
	public class VsipMessage
	{
		/// <summary>The header.</summary>
		public VsipHeader m_header = new VsipHeader();

		/// <summary>The bytes that follow the fields of the message's type.</summary>
		public ByteArray m_unknown = new ByteArray(0);

		/// <summary>The request's fields (a <see cref="VsipMessageIds.VulcanStreamerRequest"/>).</summary>
		public VsipVulcanStreamerRequest m_vulcanStreamerRequest;

		/// <summary>The answer's fields (a <see cref="VsipMessageIds.VulcanStreamerData"/>).</summary>
		public VsipVulcanStreamerData m_vulcanStreamerData = new VsipVulcanStreamerData();

		/// <summary>
		/// Writes the message as one of type <paramref name="msgId"/> with that transaction
		/// number, in the layout <see cref="BinaryObjectReader.ReadSpecific"/> reads, and takes
		/// that header.
		/// </summary>
		/// <exception cref="VsipProtocolException">The type's fields are not set, or the message is longer than its length field holds.</exception>
		public void Write(Stream stream, VsipMessageIds msgId, ushort transactionNumber)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(body);
			switch (msgId)
			{
				case VsipMessageIds.VulcanStreamerRequest:
					if (m_vulcanStreamerRequest == null)
						throw new VsipProtocolException("The request's fields are not set.");
					writer.Write(IPAddress.HostToNetworkOrder((int)m_vulcanStreamerRequest.Reserved));
					writer.Write(IPAddress.HostToNetworkOrder((short)m_vulcanStreamerRequest.HttpPort));
					writer.Write(IPAddress.HostToNetworkOrder((short)m_vulcanStreamerRequest.ClientId));
					writer.Write(IPAddress.HostToNetworkOrder((short)m_vulcanStreamerRequest.Unknown2));
					break;
				case VsipMessageIds.VulcanStreamerData:
					writer.Write(IPAddress.HostToNetworkOrder((int)m_vulcanStreamerData.VulcanStreamerRequestId));
					byte[] responseTime = BitConverter.GetBytes(m_vulcanStreamerData.ResponseTime);
					Array.Reverse(responseTime);
					writer.Write(responseTime);
					writer.Write(IPAddress.HostToNetworkOrder(m_vulcanStreamerData.Unknown2));
					writer.Write(IPAddress.HostToNetworkOrder((short)m_vulcanStreamerData.Unknown3));
					writer.Write(m_vulcanStreamerData.Unknown4);
					writer.Write(m_vulcanStreamerData.Unknown5);
					break;
			}
			writer.Write(m_unknown.Data, 0, m_unknown.Length);

			int length = VsipHeader.Size + (int)body.Length;
			if (length > ushort.MaxValue)
				throw new VsipProtocolException("The message is too long.");
			byte[] header = new byte[]
			{
				(byte)(VsipHeader.CurrentVersion >> 8), (byte)(VsipHeader.CurrentVersion & 0xFF),
				(byte)msgId,
				(byte)(transactionNumber >> 8), (byte)transactionNumber,
				(byte)(length >> 8), (byte)length,
			};
			m_header.Initialize(msgId, header);
			stream.Write(header, 0, header.Length);
			body.WriteTo(stream);
			stream.Flush();
		}

		/// <summary>
		/// Reads the next message from <paramref name="stream"/>: its header, then the rest of it,
		/// which <see cref="BinaryObjectReader.ReadSpecific"/> reads by its type. Null when the
		/// stream ends before a message starts.
		/// </summary>
		/// <exception cref="VsipProtocolException">The stream ends inside the message, its length is shorter than its header, or its type is not one the reader reads.</exception>
		public static VsipMessage Receive(Stream stream)
		{
			byte[] header = new byte[VsipHeader.Size];
			int read = ReadFully(stream, header, 0, header.Length);
			if (read == 0)
				return null;
			if (read < header.Length)
				throw new VsipProtocolException("The stream ended inside a message header.");

			int length = (header[5] << 8) | header[6];
			if (length < VsipHeader.Size)
				throw new VsipProtocolException("The message's length is shorter than its header.");
			byte[] message = new byte[length];
			Array.Copy(header, message, header.Length);
			if (ReadFully(stream, message, header.Length, length - header.Length) < length - header.Length)
				throw new VsipProtocolException("The stream ended inside a message.");

			VsipMessage msg = new VsipMessage();
			using (BinaryObjectReader reader = new BinaryObjectReader(new MemoryStream(message)))
			{
				if (!reader.ReadSpecific(msg, (VsipMessageIds)header[2], length, 0))
					throw new VsipProtocolException(string.Format("A message of type {0} could not be read.", header[2]));
			}
			return msg;
		}

		private static int ReadFully(Stream stream, byte[] buffer, int offset, int count)
		{
			int total = 0;
			while (total < count)
			{
				int read = stream.Read(buffer, offset + total, count - total);
				if (read == 0)
					break;
				total += read;
			}
			return total;
		}
	}
}
