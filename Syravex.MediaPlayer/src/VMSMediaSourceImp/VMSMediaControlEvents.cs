/*
 * Forwards IVMSMediaControlEvents notifications to the sink registered through the inherited
 * connection point. Each method passes its argument on only when a sink is advised, so raising an
 * event with no sink does nothing.
 */
using System.Runtime.InteropServices.ComTypes;
using Syravex.MediaCoreLib;
namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    class VMSMediaControlEvents
        : ConnectionPointImplmentation<IVMSMediaControlEvents>
    {
        public VMSMediaControlEvents(IConnectionPointContainer container)
            : base(container, false)
            { }
        public void RateChanged(double dRate)
        {
            if (m_connection != null)
            {
                m_connection.RateChanged(dRate);
            }
        }
        public void RateChanging(double dRate)
        {
            if (m_connection != null)
            {
                m_connection.RateChanging(dRate);
            }
        }
        public void SeekedTo(long tTime)
        {
            if (m_connection != null)
            {
                m_connection.SeekedTo(tTime);
            }
        }
        public void SeekingStarted(long tTime)
        {
            if (m_connection != null)
            {
                m_connection.SeekingStarted(tTime);
            }
        }
        /// <summary>
        /// VMSMediaControlImp raises StateChanging with a transition state and then StateChanged
        /// with the settled state.
        /// </summary>
        public void StateChanged(VMSControlState NewState)
        {
            if (m_connection != null)
            {
                m_connection.StateChanged(NewState);
            }
        }
        public void StateChanging(VMSControlState NewState)
        {
            if (m_connection != null)
            {
                m_connection.StateChanging(NewState);
            }
        }
    }
}
