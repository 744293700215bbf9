/*
 * Event data naming a key, its value, its header and whether it is a list. Handlers may change
 * Key, Value and Header or set Cancel, and the code raising the event can read these after the
 * handlers return.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class PropertyItemEventArgs : EventArgs
    {

        private string m_Key;
        private string m_Value;
        private string m_Header;
        /// <summary>
        /// Starts false; the constructor never sets it.
        /// </summary>
        private bool m_Cancel;
        private bool m_IsList;


        /// <summary>
        /// The arguments come in the order key, value, header, isList, with header after value.
        /// </summary>
        public PropertyItemEventArgs(string key, string value, string header, bool isList)
        {
            m_Key = key;
            m_Value = value;
            m_IsList = isList;
            m_Header = header;
        }
        public string Header
        {
            get
            {
                return m_Header;
            }
            set
            {
                m_Header = value;
            }
        }
        
        public string Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        /// <summary>
        /// Read-only and fixed at construction.
        /// </summary>
        public bool IsList
        {
            get
            {
                return m_IsList;
            }
        }

        public bool Cancel
        {
            get
            {
                return m_Cancel;
            }
            set
            {
                m_Cancel = value;
            }
        }
    }
}
