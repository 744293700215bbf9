/*
 * Carries the unknown-node, unknown-attribute, unknown-element and unreferenced-object callbacks
 * together with one sender object, so they travel as a single value.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    
    public struct XmlDeserializationEvents {
        public XmlNodeEventHandler onUnknownNode;
        public XmlAttributeEventHandler onUnknownAttribute;
        public XmlElementEventHandler onUnknownElement;
        public UnreferencedObjectEventHandler onUnreferencedObject;
        public object sender;
    }
}
