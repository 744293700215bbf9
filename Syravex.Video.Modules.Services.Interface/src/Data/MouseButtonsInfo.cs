using System.Runtime.Serialization;
namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Defines the status of the mouse buttons
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum MouseButtonsInfo
    {
        /// <summary>
        /// No mouse buttons were pressed
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// Left mouse button was pressed
        /// </summary>
        [EnumMember]
        Left = 0x100000,
        /// <summary>
        /// Right mouse button was pressed
        /// </summary>
        [EnumMember]
        Right = 0x200000,
        /// <summary>
        /// Middle mouse button was pressed
        /// </summary>
        [EnumMember]
        Middle = 0x400000,
        /// <summary>
        /// XButton1 mouse button was pressed
        /// </summary>
        [EnumMember]
        XButton1 = 0x800000,
        /// <summary>
        /// XButton2 mouse button was pressed
        /// </summary>
        [EnumMember]
        XButton2 = 0x1000000,
    }
}
