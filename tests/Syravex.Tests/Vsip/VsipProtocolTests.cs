/*
 * Sends Vsip messages to a VsipDevice over loopback TCP and reads its answers back with
 * VsipMessage.Receive. They also write messages to a MemoryStream and read them back, and feed the
 * attribute-driven BinaryObjectReader hand-built byte sequences. The nested KeyHeader, Keyed and
 * Item classes give the reader a small layout: a byte-sized type key, two fields read only for a
 * matching type, an array prefixed by a ushort count, and a byte array that takes whatever is
 * left. The device tests need a fresh connection per test, while the stream tests need only the
 * stream positioned back at zero before reading.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol;
using VsipDeviceStandIn;
using Xunit;

namespace Syravex.Tests.Vsip
{
    /// <summary>
    /// The Vsip protocol (045): a message sent to a device (the stand-in on 127.0.0.1) and its
    /// answer read back, and the layouts the reader refuses.
    /// </summary>
    public class VsipProtocolTests
    {
        [Fact]
        public void StreamerRequestsAreAnsweredByTheDevice()
        {
            // VsipDevice is created with 0, and the client connects to whatever port the device
            // reports through Port.
            using (VsipDevice device = new VsipDevice(0))
            using (TcpClient client = new TcpClient("127.0.0.1", device.Port))
            {
                NetworkStream stream = client.GetStream();
                // Two transactions go over the same connection, so the device must answer each
                // request in turn and keep the connection open.
                for (ushort transaction = 41; transaction <= 42; transaction++)
                {
                    byte[] ask = Encoding.ASCII.GetBytes("camera " + transaction);
                    VsipMessage request = new VsipMessage();
                    // The ASCII tail goes into m_unknown. SetAvailableLength has to run before the
                    // copy so that Data is large enough and Length matches the text.
                    request.m_vulcanStreamerRequest = new VsipVulcanStreamerRequest(0, 8080, 7, 0, string.Empty);
                    request.m_unknown.SetAvailableLength(ask.Length);
                    Array.Copy(ask, request.m_unknown.Data, ask.Length);
                    // The transaction number is written into the header. The device has to echo it
                    // both in the answer header and as VulcanStreamerRequestId.
                    request.Write(stream, VsipMessageIds.VulcanStreamerRequest, transaction);

                    VsipMessage answer = VsipMessage.Receive(stream);

                    Assert.Equal(VsipMessageIds.VulcanStreamerData, answer.m_header.MessageId);
                    Assert.Equal(VsipHeader.CurrentVersion, answer.m_header.ProtocolVersion);
                    Assert.Equal(transaction, answer.m_header.TransactionNumber);
                    Assert.Equal((uint)transaction, answer.m_vulcanStreamerData.VulcanStreamerRequestId);
                    Assert.InRange(answer.m_vulcanStreamerData.ResponseTime, 0f, 5000f);
                    // The answer length is the echoed tail plus 23. For example, "camera 41" is 9
                    // bytes, so the expected length is 32.
                    Assert.Equal(ask.Length + 23, answer.m_header.Length);
                    Assert.Equal("camera " + transaction, Encoding.ASCII.GetString(answer.m_unknown.Data, 0, answer.m_unknown.Length));
                }
                // Requests counts what the device handled, so exactly one answer per request is
                // expected.
                Assert.Equal(2, device.Requests);
            }
        }

        [Fact]
        public void StreamerRequestsWithHighPortAndIdAreReadBack()
        {
            MemoryStream stream = new MemoryStream();
            VsipMessage request = new VsipMessage();
            // Every value is above 32767. A 16-bit field read as signed would not come back equal
            // to these ushort values.
            request.m_vulcanStreamerRequest = new VsipVulcanStreamerRequest(0, 49152, 40000, 50000, string.Empty);
            request.Write(stream, VsipMessageIds.VulcanStreamerRequest, 1);
            stream.Position = 0;

            VsipMessage read = VsipMessage.Receive(stream);

            Assert.Equal((ushort)49152, read.m_vulcanStreamerRequest.HttpPort);
            Assert.Equal((ushort)40000, read.m_vulcanStreamerRequest.ClientId);
            Assert.Equal((ushort)50000, read.m_vulcanStreamerRequest.Unknown2);
        }

        [Fact]
        public void MessagesOutsideTheLayoutAreRefused()
        {
            // A type the reader has no layout for, and a message that ends before its length.
            Assert.Throws<VsipProtocolException>(() => VsipMessage.Receive(new MemoryStream(new byte[] { 1, 0, 0x01, 0, 1, 0, 7 })));
            Assert.Throws<VsipProtocolException>(() => VsipMessage.Receive(new MemoryStream(new byte[] { 1, 0, 0xA0, 0, 1, 0, 30, 0, 0 })));
            // An empty stream gives null rather than an exception, so the caller sees no message
            // instead of a protocol error.
            Assert.Null(VsipMessage.Receive(new MemoryStream()));

            // An array whose count is more than the message holds.
            object message = new Keyed();
            byte[] bytes = { 0xA1, 0, 5, 0x03, 0xE8, 1, 2 };
            // The reader is built over an empty stream of its own. The bytes to parse are passed
            // to Read with their length.
            using (BinaryObjectReader reader = new BinaryObjectReader(new MemoryStream()))
            {
                Assert.Throws<VsipProtocolException>(() => reader.Read(ref message, new MemoryStream(bytes), bytes.Length, 0));
            }
        }

        [Fact]
        public void KeyedFieldsAreReadOnlyForTheirMessageType()
        {
            object message = new Keyed();
            // The header's type selects RequestId, so DataId is never read and keeps its default
            // of 0. The two bytes after the array go into Rest.
            byte[] bytes = { 0xA0, 0, 0, 0, 9, 0, 2, 0x0A, 0x0B, 0xEE, 0xFF };
            using (BinaryObjectReader reader = new BinaryObjectReader(new MemoryStream()))
            {
                reader.Read(ref message, new MemoryStream(bytes), bytes.Length, 0);
            }

            Keyed read = (Keyed)message;
            Assert.Equal(VsipMessageIds.VulcanStreamerRequest, read.Header.Type);
            Assert.Equal(9u, read.RequestId);
            Assert.Equal((ushort)0, read.DataId);
            Assert.Equal(new byte[] { 0x0A, 0x0B }, new[] { ((Item)read.Items[0]).Value, ((Item)read.Items[1]).Value });
            Assert.Equal(new byte[] { 0xEE, 0xFF }, read.Rest);
        }

        /// <summary>A header whose type keys the fields that follow it.</summary>
        public class KeyHeader
        {
            /// <summary>
            /// The type is stored as one byte on the wire and converted to VsipMessageIds. BOFKey
            /// names it "Type" so that later fields can be read conditionally on it.
            /// </summary>
            [BOFSimple(typeof(byte)), BOFKey("Type")]
            public VsipMessageIds Type;
        }

        /// <summary>A message laid out by the reader's attributes.</summary>
        public class Keyed
        {
            [BOFComplex]
            public KeyHeader Header;
            /// <summary>
            /// RequestId is read only when the key named "Type" equals VulcanStreamerRequest. The
            /// same rule applies to DataId with VulcanStreamerData.
            /// </summary>
            [BOFSimple("Type", VsipMessageIds.VulcanStreamerRequest)]
            public uint RequestId;
            [BOFSimple("Type", VsipMessageIds.VulcanStreamerData)]
            public ushort DataId;
            /// <summary>
            /// The array is preceded by a ushort count and each element is read as an Item. A count
            /// larger than the remaining bytes throws VsipProtocolException.
            /// </summary>
            [BOFArray(typeof(Item), typeof(ushort))]
            public ArrayList Items;
            /// <summary>
            /// Rest takes every byte left after the fields before it, as the keyed test shows.
            /// </summary>
            [BOFUnknownMessage]
            public byte[] Rest;
        }

        /// <summary>An element of the array.</summary>
        public class Item
        {
            /// <summary>
            /// Each Item is a single byte on the wire.
            /// </summary>
            [BOFSimple]
            public byte Value;
        }
    }
}
