namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Place holder for overlay information
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class OverlayInfo
    {
        /// <summary>
        /// Gets or sets the overlay caption
        /// </summary>
        [DataMember]
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the overlay icon
        /// </summary>
        [DataMember]
        public byte[] Icon { get; set; }
    }
}
