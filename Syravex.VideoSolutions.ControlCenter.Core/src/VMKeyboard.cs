/*
 * Describes a keyboard by id, name, serial port and protocol name. All four are settable, and the
 * protocol name is stored without a trailing .xml extension.
 */
using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class VMKeyboard 
    {
        // Members
        private int m_id;
        private string m_name;
        private string m_serialPortGuid;
        private string m_protocolName;
        
        // Constructors
        public VMKeyboard(int id, string name, string serialPortGuid, string keyboardProtocolName)
        {
            m_id = id;
            m_name = name;
            m_serialPortGuid = serialPortGuid;
            // Goes through the setter so the extension is stripped at construction too.
            this.ProtocolName = keyboardProtocolName;
        }

        // Properties
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string SerialPort
        {
            get { return m_serialPortGuid; }

            set
            {
                 m_serialPortGuid = value; 
            }
        }

        public string ProtocolName
        {
            get { return this.m_protocolName ; }
            set 
            {
                // Case-insensitive check: "Keys.Xml" is stored as "Keys", and other names are kept
                // unchanged; a null value throws here.
                if (value.ToUpper().EndsWith(".XML"))
                {
                    m_protocolName = value.Remove(value.Length - 4, 4);
                }
                else
                    m_protocolName = value;
            }
        }

    }
}
