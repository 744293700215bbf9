/*
 * Callback signature taking a sender and System.Xml.Serialization's UnreferencedObjectEventArgs,
 * for deserialized objects that nothing references.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    using System.Xml.Serialization;

    public delegate void UnreferencedObjectEventHandler(object sender, UnreferencedObjectEventArgs e);
}
