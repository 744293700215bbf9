namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Defines a set of methods required for adjusting video color quality.
    /// </summary>
    public interface IVideoEnhancement
    {
        /// <summary>
        /// Adjust the hue or tint of the video image.
        /// </summary>
        /// <value>Value range is -128 to 127 , 0 = default</value>
        double Hue { set; get;}
        /// <summary>
        /// Adjust the difference between the minimum and maximum intensity level for each pixel.
        /// </summary>
        /// <value>Value range is -128 to 127 , 0 = default</value>
        double Contrast { set; get; }
        /// <summary>
        /// Adjust the depth of colors in the video image.
        /// </summary>
        /// <value>Value range is -128 to 127 , 0 = default</value>
        double Saturation { set; get; }
        /// <summary>
        /// Adjust the darkness or lightness of the video image.
        /// </summary>
        /// <value>Value range is -128 to 127 , 0 = default</value>
        double Brightness { set; get; }
        /// <summary>
        /// Adjust the sharpness of the video image.
        /// </summary>
        /// <value>Value range is -128 to 127 , 0 = default</value>
        double Sharpness { set; get; }
    }
}
