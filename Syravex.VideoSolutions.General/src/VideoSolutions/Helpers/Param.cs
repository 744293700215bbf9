using System;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>One named start parameter of a service (see <see cref="Initialization"/>).</summary>
    [Serializable]
    public class Param
    {
        /// <summary>The parameter's name.</summary>
        [XmlAttribute]
        public string name;

        /// <summary>The full type name of the value.</summary>
        [XmlAttribute]
        public string type;

        /// <summary>The value.</summary>
        [XmlIgnore]
        public object Value;

        /// <summary>The value as the XML holds it (its text).</summary>
        [XmlText]
        public string Text
        {
            get { return Value == null ? null : Value.ToString(); }
            set { Value = value; }
        }
    }
}
