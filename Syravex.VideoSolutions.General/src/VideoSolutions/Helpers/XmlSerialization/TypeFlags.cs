/*
 * Flag values describing how the XML serialization helpers may treat a type. Each member is a
 * distinct single bit, so members combine with bitwise OR and are tested with AND.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {

    internal enum TypeFlags {
        Abstract = 0x1,
        Reference = 0x2,
        Special = 0x4,
        CanBeAttributeValue = 0x8,
        CanBeTextValue = 0x10,
        CanBeElementValue = 0x20,
        HasCustomFormatter = 0x40,
        AmbiguousDataType = 0x80,
        IgnoreDefault = 0x200,
        HasIsEmpty = 0x400,
        HasDefaultConstructor = 0x800,
        XmlEncodingNotRequired = 0x1000,
    }
}
