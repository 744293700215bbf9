/*
 * Parses one RCP reply given as XML text into the command, payload type and direction it inherits,
 * plus an error code and an Output payload. The reader goes forward only: command/dec, then type,
 * then direction, then result. Inside result, an optional len element is followed by one value
 * element whose name picks how the value is decoded. Error stays Success unless that element is
 * err.
 */
using System;
using System.IO;
using System.Xml;

namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    public class RcpResponse : RcpCall
    {
        public RcpErrorCodes Error { get; private set; }

        /// <summary>
        /// Stays empty, with Size 0, when the reply carries an error instead of a value.
        /// </summary>
        public RcpPayload Output = new RcpPayload();


        public RcpResponse(string response)
        {
            // Both null and empty input are rejected before any parsing.
            if (string.IsNullOrEmpty(response))
                throw new System.ArgumentException("Cannot process empty xml response");


            int xmlLen = 0;

            // parse the buffer xml to ascertain what the response is
            Error = RcpErrorCodes.Success;

            using (XmlReader reader = XmlReader.Create(new StringReader(response)))
            {
                reader.ReadToFollowing("command");
                reader.ReadToDescendant("dec");
                Command = (RcpOpCodes)reader.ReadElementContentAsInt();

                // Reading the dec content can leave the reader already on the next element. In
                // that case ReadToFollowing would skip past type, so it is only called when the
                // reader is not already there.
                if (reader.Name.Equals("type") == false)
                    reader.ReadToFollowing("type");
                PayloadType = (RcpType)Enum.Parse(typeof(RcpType), reader.ReadElementContentAsString());

                if (reader.Name.Equals("direction") == false)
                    reader.ReadToFollowing("direction");
                Direction = (RcpDirection)Enum.Parse(typeof(RcpDirection), reader.ReadElementContentAsString());

                reader.ReadToFollowing("result");
                reader.ReadStartElement("result");
                // Skips whitespace and text so the reader stops on the first child element of
                // result.
                while (reader.NodeType != XmlNodeType.Element && !reader.EOF)
                    reader.Read();

                // read response here
                try
                {
                    // When the first child is not len, an XmlException is raised and swallowed,
                    // and xmlLen remains 0.
                    reader.ReadStartElement("len");
                    xmlLen = reader.ReadContentAsInt();
                    reader.ReadEndElement();
                }
                catch (XmlException)
                {
                }

                // read the elements
                while (reader.NodeType != XmlNodeType.Element && !reader.EOF)
                    reader.Read();

                // The element name is matched to ResultType while ignoring case, so "Err" and
                // "err" both match. An unknown name makes Enum.Parse throw.
                ResultType result = (ResultType)Enum.Parse(typeof(ResultType), reader.Name, true);
                switch (result)
                {
                    case ResultType.Err:
                        // The error element's content is parsed as hexadecimal.
                        Error = (RcpErrorCodes)Convert.ToInt32(reader.ReadElementContentAsString(), 16);
                        break;
                    case ResultType.Dec:
                        Output.WriteUInt((uint)(reader.ReadElementContentAsLong()));
                        break;
                    case ResultType.Hex:
                        Output.WriteUInt(Convert.ToUInt32(reader.ReadElementContentAsString(), 16));
                        break;
                    case ResultType.Str:
                        if (PayloadType == RcpType.P_OCTET)
                        {
                            // Without a positive len, up to 1000 bytes are decoded. Reads use a
                            // chunk of at most 4096 bytes, so a len of 10000 arrives as 4096, 4096
                            // and 1808.
                            xmlLen = xmlLen > 0 ? xmlLen : 1000;
                            using (MemoryStream data = new MemoryStream())
                            {
                                byte[] chunk = new byte[Math.Min(xmlLen, 4096)];
                                int total = 0;
                                int read;
                                while (total < xmlLen &&
                                    (read = reader.ReadElementContentAsBinHex(chunk, 0, Math.Min(chunk.Length, xmlLen - total))) > 0)
                                {
                                    data.Write(chunk, 0, read);
                                    total += read;
                                }
                                byte[] buf = data.ToArray();
                                Output.WriteByteArray(buf, 0, buf.Length);
                            }
                        }
                        else
                        {
                            // Any payload type other than P_OCTET keeps the string as UTF-8 text,
                            // which the numeric reads later decode as hex digits.
                            Output.WriteString(reader.ReadElementContentAsString());
                        }
                        break;
                }
            }
        }

        public bool isError()
        {
            // Any code other than Success counts as an error.
            return (Error == RcpErrorCodes.Success ? false : true);
        }

        /// <summary>
        /// The member names match the value element names inside result.
        /// </summary>
        public enum ResultType
        {
            Err = 0,
            Dec = 1,
            Hex = 2,
            Str = 3
        }
    }
}
