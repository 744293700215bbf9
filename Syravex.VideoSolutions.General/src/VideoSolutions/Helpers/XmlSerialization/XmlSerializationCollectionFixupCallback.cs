/*
 * Callback signature receiving a collection and its items object, returning nothing.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {

    public delegate void XmlSerializationCollectionFixupCallback(object collection, object collectionItems);
}
