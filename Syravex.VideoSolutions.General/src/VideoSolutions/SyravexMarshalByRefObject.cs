using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Base of the objects the services hand out by reference (pins, sinks): disposing one
    /// disconnects it from remoting, so remote callers can no longer reach it.
    /// </summary>
    public abstract class SyravexMarshalByRefObject : MarshalByRefObject, IDisposable
    {
        /// <summary>Disposes the object.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disconnects the object from remoting when called from <see cref="Dispose()"/>;
        /// overrides release their own resources and call the base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemotingServices.Disconnect(this);
            }
        }
    }

    /// <summary>
    /// The remoting reference of a <see cref="SyravexMarshalByRefObject"/> that the object hands
    /// out of its CreateObjRef.
    /// </summary>
    [Serializable]
    public class SyravexObjRef : ObjRef
    {
        /// <summary>The reference to the given object, as the given type.</summary>
        public SyravexObjRef(MarshalByRefObject o, Type requestedType)
            : base(o, requestedType)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected SyravexObjRef(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
