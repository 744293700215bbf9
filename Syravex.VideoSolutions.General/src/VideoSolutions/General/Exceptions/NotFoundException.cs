using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.General.Exceptions
{
    /// <summary>Thrown when nothing is found under a key (a service id, a name...).</summary>
    [Serializable]
    public class NotFoundException<TKey> : Exception
    {
        /// <summary>Nothing was found under <paramref name="key"/>.</summary>
        public NotFoundException(TKey key, string message)
            : base(string.Format("{0} ({1})", message, key))
        {
            Key = key;
        }

        /// <summary>Serialization constructor.</summary>
        protected NotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Key = (TKey)info.GetValue("Key", typeof(TKey));
        }

        /// <summary>The key nothing was found under.</summary>
        public TKey Key { get; private set; }

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Key", Key, typeof(TKey));
        }
    }
}
