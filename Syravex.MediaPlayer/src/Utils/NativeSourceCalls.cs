using System;
using System.Collections;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Utils
{
    /// <summary>
    /// The calls on a native media source that the core service of each media framework passes on.
    /// </summary>
    internal static class NativeSourceCalls
    {
        /// <summary>
        /// The properties of a stream of the source (empty when there are none).
        /// </summary>
        public static Hashtable GetStreamProperties(IVMSMediaSource source, int index)
        {
            IVMSPropertySet set = source?.get_StreamPropertySet((uint)index);
            return set == null ? new Hashtable() : Utils.ConvertPropertySetToHashtable(set);
        }

        /// <summary>
        /// Sends a message to a source that takes messages.
        /// </summary>
        /// <exception cref="MediaSourceDoesntSupportMessages">The source takes no messages.</exception>
        /// <exception cref="MediaSourceCouldntSendMessage">The source failed to take it.</exception>
        public static void SendMessage(IVMSMediaSource source, MediaSourceGenericMessage msg)
        {
            IVMSMediaSourceMessages messages = source as IVMSMediaSourceMessages;
            if (messages == null)
                throw new MediaSourceDoesntSupportMessages(null);
            try
            {
                messages.SendMessage(msg.Object);
            }
            catch (Exception e)
            {
                throw new MediaSourceCouldntSendMessage(e);
            }
        }
    }
}
