/*
 * Callback signature taking a sender and System.Xml.Serialization's XmlNodeEventArgs for a node.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    using System.Xml.Serialization;

    public delegate void XmlNodeEventHandler(object sender, XmlNodeEventArgs e);
}
