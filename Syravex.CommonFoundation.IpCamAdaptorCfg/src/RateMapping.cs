/*
 * Readonly static tables of rate values, given in NTSC and PAL pairs. Every list starts at 1 and
 * rises strictly. The NTSC lists end at 30, and most PAL lists end at 25.
 */
namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Predefined rate mappings for existing devices
    /// </summary>
    internal static class RateMapping
    {
        /// <summary>
        /// readonly fixes only the field; the array elements can still be written, and any such
        /// write is seen by every reader of the field.
        /// </summary>
        public static readonly float[] DefaultNextivaNtscRates = new float[]{1f, 2f, 3f, 3.75f, 5f, 6f, 7.5f, 10f, 15f, 30f};
        public static readonly float[] DefaultNextivaPalRates = new float[]{1f, 2.08f, 3.13f, 4.17f, 5f, 6.25f, 8.33f, 12.5f, 25f};
        public static readonly float[] DefaultS5kNtscRates = new float[]{1f, 2f, 3f, 5f, 8f, 10f, 15f, 20f, 25f, 30f};
        public static readonly float[] DefaultS5kPalRates = new float[]{1f, 2f, 3f, 5f, 8f, 10f, 12f, 20f, 25f};
        public static readonly float[] DefaultIqeyeNtscRates = new float[]{1f, 2f, 3f, 4f, 5f, 7.5f, 10f, 15f, 30f};
        /// <summary>
        /// This is the same array instance as the NTSC list, so this PAL list ends at 30, and a
        /// change to one element changes both.
        /// </summary>
        public static readonly float[] DefaultIqeyePalRates = DefaultIqeyeNtscRates;
        public static readonly float[] DefaultSamsungNtscRates = new float[]{1f, 2f, 3f, 4f, 5f, 10f, 15f, 30f};
        public static readonly float[] DefaultSamsungPalRates = new float[]{1f, 2f, 3f, 4f, 5f, 10f, 15f, 25f};
        public static readonly float[] DefaultAxisNtscRates = new float[]{1f, 2f, 3f, 4f, 5f, 7f, 10f, 15f, 30f};
        public static readonly float[] DefaultAxisPalRates = new float[]{1f, 2f, 3f, 4f, 5f, 7f, 10f, 15f, 25f};
        public static readonly float[] DefaultDranetiaSarixNtscRates = new float[]{1f, 2f, 3f, 4f, 5f, 6f, 7.5f, 8f, 10f, 12f, 15f, 20f, 24f, 25f, 30f};
        public static readonly float[] DefaultDranetiaSarixPalRates = new float[]{1f, 2f, 2.5f, 3f, 4f, 5f, 6f, 8.33f, 10f, 12.5f, 15f, 20f, 24f, 25f};
        public static readonly float[] DefaultSonyNtscRates = new float[]{1f, 2f, 3f, 4f, 5f, 6f, 8f, 10f, 12f, 15f, 16f, 20f, 25f, 30f};
        public static readonly float[] DefaultSonyPalRates = new float[]{1f, 2f, 3f, 4f, 5f, 6f, 8f, 10f, 12f, 15f, 16f, 20f, 25f};
    }
}
