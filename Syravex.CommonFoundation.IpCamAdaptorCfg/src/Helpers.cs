/*
 * Static helpers. They read an enum member's DescriptionAttribute through reflection, which is
 * also how compression-mode enums become strings, and map a string back to a legacy compression
 * mode. They also convert an object array to a typed array and add an item to a collection only if
 * it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// Helper class for use within the driver
    /// </summary>
    public static class Helpers
    {
        ///<summary>
        ///Helper to get description of an enum item.
        ///</summary>
        ///<param name="val">Enum item</param>
        ///<returns>Description of the enum item or the item interpreted as string if no description has been specified</returns>
        public static string ToString(Enum val)
        {
            return GetEnumDescription(val);
        }

        internal static T[] ConvertObjectArrayToTArray<T>(object[] array)
        {
            T[] convertedArray = new T[array.Length];
            // CopyTo casts each element to T and throws if an element cannot be stored as a T.
            array.CopyTo(convertedArray, 0);
            return convertedArray;
        }

        internal static bool AddNotNullOnceToCollection<T>(ICollection<T> list, T obj) where T : class
        {
            // Returns false for null or for an item the collection's Contains already reports, so
            // a collection filled only through this method holds no nulls or duplicates.
            if (obj == null || list.Contains(obj)) return false;
            list.Add(obj);
            return true;
        }

        private static string GetEnumDescription(Enum value)
        {
            var val = value.ToString();
            var field = value.GetType().GetField(val);
            var attr = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without a DescriptionAttribute, the member's name is returned as the text.
            return (attr.Length == 0 ? val : ((DescriptionAttribute)attr[0]).Description);
        }

        internal static string ConvertVideoCompressionModeToString(VideoCompressionMode compressionMode)
        {
            return ToString(compressionMode);
        }

        internal static VideoCompressionMode ConvertStringToVideoCompressionMode(string compressionModeAsString)
        {
            // The checks run in this order, and all except PCM_9_6MSec are substring tests: any
            // input contained in the MJPEG description maps to MJPEG before the later modes are
            // tried. Input that matches nothing falls back to PCM_9_6MSec.
            if (ToString(VideoCompressionMode.MJPEG).Contains(compressionModeAsString))
            {
                return VideoCompressionMode.MJPEG;
            }
            if (ToString(VideoCompressionMode.PCM_9_6MSec) == compressionModeAsString)
            {
                return VideoCompressionMode.PCM_9_6MSec;
            }
            if (ToString(VideoCompressionMode.PCM_9_6KBitsSec_Multicast).Contains(compressionModeAsString))
            {
                return VideoCompressionMode.PCM_9_6KBitsSec_Multicast;
            }
            if (ToString(VideoCompressionMode.MPEG_4).Contains(compressionModeAsString))
            {
                return VideoCompressionMode.MPEG_4;
            }
            return VideoCompressionMode.PCM_9_6MSec;
        }
    }
}
