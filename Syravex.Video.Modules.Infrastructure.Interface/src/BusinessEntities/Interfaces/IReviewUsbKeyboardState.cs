using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review Usb Keyboard State abstraction
    /// </summary>
    public interface IReviewUsbKeyboardState
    {
        /// <summary>
        /// X percent
        /// </summary>
        double XPercent { get; }
        /// <summary>
        /// Y percent
        /// </summary>
        double YPercent { get; }
        /// <summary>
        /// Z percent
        /// </summary>
        double ZPercent { get; }
        /// <summary>
        /// X Absolute value from the center
        /// </summary>
        int XAbsolute { get; }
        /// <summary>
        /// Y Absolute value from the center
        /// </summary>
        int YAbsolute { get; }
        /// <summary>
        /// Z Absolute value from the center
        /// </summary>
        int ZAbsolute { get; }
        /// <summary>
        /// Collection of pressed keys
        /// </summary>
        IList<ReviewUsbKey> PressedKeys { get; }
    }
}
