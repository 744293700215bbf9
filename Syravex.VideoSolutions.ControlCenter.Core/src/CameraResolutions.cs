using System.Collections.Generic;
using Res = Syravex.VideoSolutions.Property.StandardPropertyValues.VideoEncoder.Resolution;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// The cameras' resolutions the settings name by ID, in the order of their size: the standard
    /// definition formats (IDs 1 to 5), then the high resolutions from VGA (ID 100); HD720 is 120.
    /// </summary>
    public static class CameraResolutions
    {
        private static readonly KeyValuePair<int, string>[] s_resolutions =
        {
            Pair(1, Res.eQCIF, "176x144"), Pair(2, Res.eCIF, "352x288"), Pair(3, Res.e2CIF, "704x288"), Pair(4, Res.e4CIF, "704x576"),
            Pair(5, Res.eD1, "720x576"), Pair(100, Res.eVGA, "640x480"), Pair(105, Res.eHiRes854x480, "854x480"),
            Pair(110, Res.eHiRes800x600, "800x600"), Pair(112, Res.eHiRes1024x600, "1024x600"), Pair(115, Res.eHiRes1024x768, "1024x768"),
            Pair(120, Res.eHiRes1280x720, "1280x720"), Pair(125, Res.eHiRes1280x800, "1280x800"), Pair(130, Res.eHiRes1280x1024, "1280x1024"),
            Pair(135, Res.eHiRes1680x1050, "1680x1050"), Pair(140, Res.eHiRes1600x1200, "1600x1200"), Pair(145, Res.eHiRes1920x1080, "1920x1080"),
            Pair(150, Res.eHiRes1920x1200, "1920x1200"), Pair(155, Res.eHiRes2048x1536, "2048x1536"), Pair(160, Res.eHiRes2560x1600, "2560x1600"),
            Pair(165, Res.eHiRes2560x1920, "2560x1920"), Pair(170, Res.eHiRes2560x2048, "2560x2048"), Pair(175, Res.eHiRes3648x2752, "3648x2752"),
        };

        private static KeyValuePair<int, string> Pair(int id, string code, string size)
        {
            return new KeyValuePair<int, string>(id, code + " (" + size + ")");
        }

        /// <summary>The IDs of the resolutions, smallest first.</summary>
        public static List<int> GetResolutionIDs()
        {
            return new List<KeyValuePair<int, string>>(s_resolutions).ConvertAll(r => r.Key);
        }

        /// <summary>The names of the resolutions, smallest first.</summary>
        public static List<string> GetResolutionStrings()
        {
            return new List<KeyValuePair<int, string>>(s_resolutions).ConvertAll(r => r.Value);
        }

        /// <summary>The name of the resolution <paramref name="id"/> (its code and size); null for an unknown ID.</summary>
        public static string GetResolutionString(int id)
        {
            foreach (KeyValuePair<int, string> resolution in s_resolutions)
            {
                if (resolution.Key == id)
                {
                    return resolution.Value;
                }
            }
            return null;
        }
    }
}
