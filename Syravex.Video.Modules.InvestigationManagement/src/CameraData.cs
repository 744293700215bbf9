/*
 * Holds a camera together with a local start and end time as one value. The constructor sets all
 * three, and the properties allow each one to be replaced later.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class CameraData
    {
        private IReviewCamera m_Camera;
        private DateTime m_LocalStart;
        private DateTime m_LocalEnd;

        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }
        public DateTime LocalStart
        {
            get { return m_LocalStart; }
            set { m_LocalStart = value; }
        }
        public DateTime LocalEnd
        {
            get { return m_LocalEnd; }
            set { m_LocalEnd = value; }
        }


        /// <summary>
        /// The values are stored exactly as given. Nothing checks that the start is before the end,
        /// or that the camera is not null.
        /// </summary>
        public CameraData(IReviewCamera camera, DateTime localStart, DateTime localEnd)
        {
            m_Camera = camera;
            m_LocalStart = localStart;
            m_LocalEnd = localEnd;
        }
    }
}
