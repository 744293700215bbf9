/*
 * A settable container that pairs a list of review objects with a start and end time for video
 * attachments.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class VideoAttachmentsData
    {
        List<IReviewObject> m_CameraList;
        DateTime m_StartTime;
        DateTime m_EndTime;

        public VideoAttachmentsData(List<IReviewObject> camList , DateTime start , DateTime end)
        {
            // The given list reference is kept as is, so later changes made through the caller's
            // list also appear through CameraList.
            m_CameraList = camList;
            m_StartTime = start;
            m_EndTime = end;
        }

        public List<IReviewObject> CameraList
        {
            get
            {
                return m_CameraList;
            }
            set
            {
                m_CameraList = value;
            }
        }

        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

    }
}
