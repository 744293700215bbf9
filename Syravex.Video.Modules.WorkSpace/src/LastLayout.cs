/*
 * Holds one saved layout entry: a layout string, the view name it belongs to and an on flag. Its
 * public read/write properties and parameterless constructor let XmlSerializer read and write it,
 * using the pregenerated serializer assembly named in the attribute.
 */
using System.Xml.Serialization;

namespace Syravex.Video.Modules.WorkSpace
{
    [XmlSerializerAssembly(CodeBase = "Syravex.Video.Modules.WorkSpace.XmlSerializers.dll")]
    public class LastLayout
    {
        #region Members

        private string m_Layout;
        private string m_ViewName;
        private bool m_On;
        #endregion

        #region Constructors
        /// <summary>
        /// The two-argument form sets the on flag to true.
        /// </summary>
        public LastLayout(string layout, string viewName)
            : this(layout, viewName, true)
        {
                        
        }

        public LastLayout(string layout, string viewName, bool state)
        {
            m_Layout = layout;
            m_ViewName = viewName;
            m_On = state;
        }

        /// <summary>
        /// XmlSerializer uses this constructor and then fills the properties; until then the
        /// strings are null and the flag is false.
        /// </summary>
        public LastLayout()
        {

        }
        #endregion

        #region Properties
        public string Layout
        {
            get { return m_Layout; }
            set { m_Layout = value; }
        }

        public string ViewName
        {
            get { return m_ViewName; }
            set { m_ViewName = value; }
        }

        public bool On
        {
            get { return m_On; }
            set { m_On = value; }
        }
        #endregion
    }
}
