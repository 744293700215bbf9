/*
 * Static helpers for the player: finding the video and audio stream consumers of a single media
 * source or a group, turning an object into Base64 text and back with the binary formatter,
 * copying a property set into a Hashtable, and turning a four-character code, given as an integer
 * or as a GUID's first field, into text. The methods share no state and can be called in any
 * order.
 */
using System;
using System.Collections;
using Syravex.DirectShow;
using System.IO;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.Utils
{
    public class Utils
    {
        public static void GetStreamConsumer(IMediaSource mediaSource, out object videoStreamConsumer, out object audioStreamConsumer)
        {
            // Both outputs start null, so a consumer that cannot be found stays null; when
            // mediaSource is neither a single source nor a group, both come back null.
            videoStreamConsumer = null;
            audioStreamConsumer = null;
            //get the stream consumer of the player.
            InternalMediaSource player = mediaSource as InternalMediaSource;
            // A single source gives only the video consumer, and the null-conditional chain leaves
            // it null when the source, its service provider or its consumer service is missing.
            if (player?.MediaFrameworkServiceProvider?.PlayerStreamConsumerService != null)
            {
                videoStreamConsumer = player.MediaFrameworkServiceProvider.PlayerStreamConsumerService.StreamConsumer;
            }

            //in case of a group -
            MediaSourceGroup playerGroup = mediaSource as MediaSourceGroup;
            if (playerGroup != null)
            {
                //get the stream consumer of the video player and the audio player.

                //if the video player is not initialized, then try to get it from the first player in the group.
                if (videoStreamConsumer == null)
                {
                    // Fallback for a group: the video consumer comes from the member at index 0.
                    InternalMediaSource internalMediaSourceExisting = playerGroup.GetMediaSourceByIndex(0) as InternalMediaSource;
                    IMediaFrameworkPlayerStreamConsumerService service = internalMediaSourceExisting?.MediaFrameworkServiceProvider?.PlayerStreamConsumerService;
                    if (service != null)
                    {
                        videoStreamConsumer = service.StreamConsumer;
                    }
                }
                //in group audio is allway the 2nd player in the group.
                InternalMediaSource internalMediaSource = playerGroup.GetMediaSourceByIndex(1) as InternalMediaSource;
                // The audio consumer is only read for a group; a single source never yields one.
                if (internalMediaSource?.MediaFrameworkServiceProvider?.PlayerStreamConsumerService != null)
                {
                    audioStreamConsumer = internalMediaSource.MediaFrameworkServiceProvider.PlayerStreamConsumerService.StreamConsumer;
                }
            }
        }

        public static String SerializeObject(Object o)
        {
            string rep;

            var memStream = new MemoryStream();
            try
            {
                var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryFormatter.Serialize(memStream, o);
                // Base64FormattingOptions.None keeps the text on one line, and DeserializeObject
                // reverses exactly these steps: Base64 decode, then the binary formatter.
                rep = Convert.ToBase64String(memStream.ToArray(), Base64FormattingOptions.None);
            }
            catch (Exception)
            {
                throw;
            }

            return rep;
        }

        public static object DeserializeObject(string rep)
        {
            // The text must be Base64 as written by SerializeObject; Convert.FromBase64String
            // throws FormatException otherwise.
            MemoryStream memStream = new MemoryStream(Convert.FromBase64String(rep));

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            return binaryFormatter.Deserialize(memStream);
        }

        public static Hashtable ConvertPropertySetToHashtable(IVMSPropertySet propSet)
        {
            Hashtable media_sources_properties = new Hashtable();
            // The count is read again on each pass, and indexes run from 0 to count-1.
            for (uint i = 0; i < propSet.GetPropertyCount(); ++i)
            {
                string szPropertyName;
                object propvalue;
                // Hashtable.Add throws on a key already present, and the empty catch then skips
                // that property, as it does any property whose read fails; the loop goes on with
                // the next index.
                try
                {
                    Guid propguid = Guid.Empty;
                    propSet.GetPropertyByIndex(i,
                         out propguid,
                         out szPropertyName,
                         out propvalue);

                    // A property with a name is keyed by that string and one without by its GUID,
                    // so one table may hold both kinds of key.
                    if (!String.IsNullOrEmpty(szPropertyName))
                    {
                        media_sources_properties.Add(szPropertyName, propvalue);
                    }
                    else
                    {
                        media_sources_properties.Add(propguid, propvalue);
                    }
                }
                catch (Exception)
                {
                }
            }

            return media_sources_properties;
        }

        public static string Fourcc2Str(uint fourcc)
        {
            char ch0, ch1, ch2, ch3;

            // The low byte becomes the first character: 0x34333231 yields "1234".
            ch0 = (char)(fourcc & 0xFF);
            ch1 = (char)((fourcc >> 8) & 0xFF);
            ch2 = (char)((fourcc >> 16) & 0xFF);
            ch3 = (char)((fourcc >> 24) & 0xFF);

            return string.Format("{0}{1}{2}{3}", ch0, ch1, ch2, ch3);
        }

        public static string Fourcc2Str(Guid codec)
        {
            byte[] arr = codec.ToByteArray();
            // Guid.ToByteArray puts the GUID's first 32-bit field first in little-endian order, so
            // on a little-endian machine i is that field, which is then read as a four-character
            // code.
            int i = BitConverter.ToInt32(arr, 0);
            return Fourcc2Str((uint)i);
        }
    }
}
