/*
 * Kinds of type the XML serialization helpers tell apart, with fixed values from Root at 0 to
 * Serializable at 12.
 */
namespace Syravex.VideoSolutions.Helpers.XmlSerialization {
    using System;

    internal enum TypeKind {
        Root = 0,
        Primitive = 1,
        Enum = 2,
        Struct = 3,
        Class = 4,
        Interface = 5,
        Array = 6,
        Collection = 7,
        Enumerable = 8,
        Void = 9,

        Node = 10,
        Attribute = 11,
        Serializable = 12,
    }
}
