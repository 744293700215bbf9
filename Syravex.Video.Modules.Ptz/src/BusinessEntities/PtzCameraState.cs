using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    /// <summary>
    /// Per-camera PTZ flags, plus the pattern being recorded and a counter.
    /// </summary>
    public class PtzCameraState
    {
        #region Private Variables

        bool m_MenuState = false;
        bool m_PatternState = false;
        bool m_LockState = false;
        IReviewPattern m_CurrentRecordedPattern = null;
        int m_Counter = 0;

        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// The recorded pattern always starts null and the counter always starts at zero, whatever
        /// flags are given.
        /// </summary>
        public PtzCameraState(bool menuState, bool patternState, bool lockState)
        {
            m_MenuState = menuState;
            m_PatternState = patternState;
            m_LockState = lockState;
            m_CurrentRecordedPattern = null;
            m_Counter = 0;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the PTZ Lock State flag.
        /// </summary>
        public bool LockState { get { return m_LockState; } set { m_LockState = value; } }

        /// <summary>
        /// Gets or sets the PTZ Menu State flag.
        /// </summary>
        public bool MenuState { get { return m_MenuState; } set { m_MenuState = value; } }

        /// <summary>
        /// Gets or sets the PTZ pattern State flag.
        /// </summary>
        public bool PatternState { get { return m_PatternState; } set { m_PatternState = value; } }

        /// <summary>
        /// Gets or sets the current pattern that is recorded.
        /// </summary>
        public IReviewPattern CurrentRecordedPattern { get { return m_CurrentRecordedPattern; } set { m_CurrentRecordedPattern = value; } }

        /// <summary>
        /// Gets or sets the counter.
        /// </summary>
        public int Counter { get { return m_Counter; } set { m_Counter = value; } }

        #endregion Public Properties
    }
}
