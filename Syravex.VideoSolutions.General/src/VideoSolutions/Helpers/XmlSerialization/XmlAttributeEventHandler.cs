/*
 * Callback signature taking a sender and System.Xml.Serialization's XmlAttributeEventArgs for an
 * attribute.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    using System.Xml.Serialization;

    public delegate void XmlAttributeEventHandler(object sender, XmlAttributeEventArgs e);
}
