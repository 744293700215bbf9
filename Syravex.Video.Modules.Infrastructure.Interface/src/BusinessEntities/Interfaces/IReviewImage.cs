using System;
using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review Image abstraction
    /// </summary>
    public interface IReviewImage
    {
        /// <summary>
        /// Image
        /// </summary>
        Image Image { get; set; }

        /// <summary>
        /// Timestamp image
        /// </summary>
        DateTime Timestamp { get; }

        /// <summary>
        /// Save image to file
        /// </summary>
        /// <param name="_fileName">File Name</param>
        void Save(string _fileName);
    }
}
