using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.VirtualMatrix.Services.Common
{
    /// <summary>The virtual matrix service (the site's monitor wall, its keyboards and tours).</summary>
    public interface IVirtualMatrix
    {
        /// <summary>
        /// Checks that the keyboards (the "KeyboardBag" entries of the bag) and the PTZ cameras
        /// share no serial port; false, with the camera and the keyboard in conflict, when they do.
        /// </summary>
        bool ValidateSerialPorts(PropertyBag keyboards, out StringList errorList);
    }

    /// <summary>A layout a screen of the virtual matrix supports, and whether it is used.</summary>
    [Serializable]
    public class SupportedLayout
    {
        /// <summary>The layout.</summary>
        public LayoutType Layout { get; set; }

        /// <summary>True when the screen is set to use it.</summary>
        public bool ConfiguredToBeUsed { get; set; }
    }

    /// <summary>The names in the PTZ translator factory's property bag.</summary>
    public static class PtzTranslatorBagConstants
    {
        /// <summary>The bag of the translators of PTZ cameras.</summary>
        public const string AvailableCameraTranslators = "AvailableCameraTranslators";

        /// <summary>The bag of the translators of keyboards.</summary>
        public const string AvailableKeyboardTranslators = "AvailableKeyboardTranslators";

        /// <summary>A translator's name.</summary>
        public const string TranslatorName = "TranslatorName";
    }

    /// <summary>The virtual matrix's defaults.</summary>
    public static class AppConstants
    {
        /// <summary>How long (seconds) a tour shows each video source when the tour sets no time.</summary>
        public const int LastVPDefaultValue = 5;
    }

    /// <summary>The virtual matrix service is restarting and takes no request until it is back.</summary>
    [Serializable]
    public class VirtualMatrixRestartingException : Exception
    {
        /// <summary>The exception with its message.</summary>
        public VirtualMatrixRestartingException(string message)
            : base(message)
        {
        }

        /// <summary>Rebuilds the exception sent across a remoting boundary.</summary>
        protected VirtualMatrixRestartingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
