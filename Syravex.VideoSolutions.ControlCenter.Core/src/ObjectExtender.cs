/*
 * Adds a deep-copy extension method. It serializes the value with BinaryFormatter into a
 * MemoryStream and then deserializes it back into a new object graph.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public static class ObjectExtender
    {
        public static T Clone<T>(this T source)
        {
            // The check uses the static type T, so it throws before the null test. This happens
            // even when source is null and T is not serializable.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Serialize leaves the stream position at the end, so the stream must be rewound
                // before Deserialize can read it.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
