/*
 * Pairs an in-memory image with a timestamp and can write the image to a file.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewImage : IReviewImage
    {
        private Image m_Image;
        DateTime m_Timestamp;

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public DateTime Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        /// <summary>
        /// When no image is set, this does nothing, so no file is written and no error is raised.
        /// </summary>
        public void Save(string _fileName)
        {
            if (Image != null)
                Image.Save(_fileName);
        }
    }

}
