/*
 * Carries the time of a displayed frame as event data. FrameTime has a public setter, so any code
 * that holds the args can change the value after construction.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class FrameDisplayEventArgs : EventArgs
    {
        #region Private Members

        DateTime m_FrameTime;

        #endregion // Private Members

        #region Constructors

        public FrameDisplayEventArgs(DateTime time)
        {
            m_FrameTime = time;
        }

        #endregion // Constructors

        #region Public Properties

        public DateTime FrameTime
        {
            get { return this.m_FrameTime; }
            set { this.m_FrameTime = value; }
        }

        #endregion // Public Properties
    }
}
