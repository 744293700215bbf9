/*
 * Callback signature taking a sender and System.Xml.Serialization's XmlElementEventArgs for an
 * element.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    using System.Xml.Serialization;

    public delegate void XmlElementEventHandler(object sender, XmlElementEventArgs e);
}
