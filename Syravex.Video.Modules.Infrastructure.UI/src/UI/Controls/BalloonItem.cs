/*
 * Pairs the text a Ballon shows as its status line with an optional payload that Ballon hands back
 * through its click events; both are fixed at construction.
 */
#region Using Directives
#endregion

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class BalloonItem
    {
        #region Private Member Vars

        private string m_Message;
        /// <summary>
        /// Not read by Ballon; only returned to event subscribers.
        /// </summary>
        private object m_Data;

        #endregion

        #region Constructor

        public BalloonItem(string message, object data)
        {
            m_Message = message;
            m_Data = data;
        }
        #endregion

        #region Public Values

        public string Message
        {
            get
            {
                return m_Message;
            }
        }

        public object Data
        {
            get
            {
                return m_Data;
            }
        }

        #endregion
    }
}
