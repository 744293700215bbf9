/*
 * Parameterless callback signature that returns the object it read.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {

    public delegate object XmlSerializationReadCallback();
    
}
