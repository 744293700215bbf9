/*
 * Immutable event data that pairs a tour change status with the tour item it concerns; both values
 * are set only by the constructor.
 */
using System;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class TourChangeEventArgs : EventArgs
    {
        private TourChangedStatus m_Status;
        private ITourItem m_TourItem;


        public TourChangeEventArgs(TourChangedStatus status, ITourItem tourItem)
        {
            m_Status = status;
            m_TourItem = tourItem;
        }


        public TourChangedStatus Status
        {
            get { return m_Status; }
        }

        public ITourItem TourItem
        {
            get { return m_TourItem; }
        }
    }
}
