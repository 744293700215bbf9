/*
 * Callback signature receiving a single fixup object, returning nothing.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {

    public delegate void XmlSerializationFixupCallback(object fixup);    
}
