/*
 * Callback signature receiving the object to write, returning nothing.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {

    public delegate void XmlSerializationWriteCallback(object o);
}
