/*
 * Base class for a media control that exposes play, pause, stop, seek and rate, and reports each
 * change through a single event connection point. Each state method checks whether it is already
 * in the target state. If not, it stores the old state and sets a transition state. It then raises
 * StateChanging, calls the abstract ChangeState, sets the final state and raises StateChanged.
 * Seeking and rate changes call virtual hooks that default to doing nothing. Derived classes
 * supply the media work, and the sink only observes it.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using Syravex.MediaCoreLib;
using System.Runtime.InteropServices;
namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    public abstract class VMSMediaControlImp
        : IVMSMediaControl, IConnectionPointContainer
    {
        /// <summary>
        /// Created in the constructor with this class as its container, and returned by
        /// FindConnectionPoint.
        /// </summary>
        private VMSMediaControlEvents m_controlEvents = null;

        // current state
        protected VMSControlState m_state = VMSControlState.vmsControlState_Stopped;
        /// <summary>
        /// The Rate getter returns this value until it is set; ChangeRate overrides read it from
        /// here.
        /// </summary>
        protected double m_rate = 1.0;

        /// <summary>
        /// When true, Position returns the current UTC time, and setting Position or Rate throws
        /// NotImplementedException.
        /// </summary>
        protected bool m_bLive = false;

        /// <summary>
        /// Receives the state held before the transition and the target state. If it throws,
        /// m_state is restored to the old state and the exception propagates.
        /// </summary>
        protected abstract void ChangeState(VMSControlState oldState, VMSControlState newState);

        public VMSMediaControlImp()
        {
            m_controlEvents = new VMSMediaControlEvents(this);
        }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = null;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Only the control-events IID is served; any other IID throws.
            if (riid != typeof(IVMSMediaControlEvents).GUID)
            {
                throw (new Exception(""));
            }
            ppCP = m_controlEvents;

        }


        /// <summary>
        /// ChangePosition and ChangeRate do nothing by default; override them to act on a seek or a
        /// rate change.
        /// </summary>
        protected virtual void ChangePosition(long position)
        { }
        protected virtual void ChangeRate()
        { }

        #region IVMSMediaControl Members

        public long Position
        {
            get
            {
                if (m_bLive)
                {
                    // The value is a Windows FILETIME, in 100-nanosecond ticks since 1601 UTC.
                    return DateTime.UtcNow.ToFileTimeUtc();

                }
                return 0;
            }
            set
            {
                if (m_bLive)
                {
                    throw new NotImplementedException();

                }
                // The seek runs SeekingStarted, then ChangePosition, then SeekedTo. An exception
                // at any step skips the steps after it, so SeekedTo is not raised when
                // ChangePosition throws.
                try
                {
                    m_controlEvents.SeekingStarted(value);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                try
                {
                    ChangePosition(value);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                try
                {
                    m_controlEvents.SeekedTo(value);
                }
                catch (Exception ex)
                {
                    throw ex;
                }


            }
        }       

        public double Rate
        {
            get
            {
                return m_rate;
            }
            set
            {
                if (m_bLive)
                {
                    throw new NotImplementedException();
                }
                // The field is assigned before ChangeRate runs so the override sees the new rate.
                // If ChangeRate throws, m_rate keeps the new value.
                m_rate = value;
                ChangeRate();
            }
        }

        public VMSControlState State
        {
            get
            {
                return m_state;
            }
        }

        public void Pause()
        {
            if (m_state == VMSControlState.vmsControlState_Paused)
            {
                return;
            }
            // For example, Pause from Played raises StateChanging(TransitionToPause), calls
            // ChangeState(Played, Paused), then raises StateChanged(Paused). A sink that throws
            // NotImplementedException is ignored. Any other sink exception restores oldState and
            // rethrows.
            VMSControlState oldState = m_state;
            m_state = VMSControlState.vmsControlState_TransitionToPause;
            try
            {
                m_controlEvents.StateChanging(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                m_state = oldState;

                throw ex;
            }

            try
            {
                ChangeState(oldState, VMSControlState.vmsControlState_Paused);
            }
            catch (Exception ex)
            {
                m_state = oldState;
                throw ex;
            }
            // The final state is set before StateChanged, so a sink reading State sees Paused. If
            // that sink throws, m_state reverts to oldState even though ChangeState has already
            // finished.
            m_state = VMSControlState.vmsControlState_Paused;
            try
            {
                m_controlEvents.StateChanged(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                m_state = oldState;
                throw (ex);
            }
        }

        public void Start()
        {
            // This mirrors Pause, using TransitionToPlay and Played.
            if (m_state == VMSControlState.vmsControlState_Played)
            {
                return;
            }
            VMSControlState oldState = m_state;
            m_state = VMSControlState.vmsControlState_TransitionToPlay;
            try
            {
                m_controlEvents.StateChanging(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                m_state = oldState;

                throw ex;
            }

            try
            {
                // ChangeState receives oldState, not TransitionToPlay, which is what m_state holds
                // during this call.
                ChangeState(oldState, VMSControlState.vmsControlState_Played);
            }
            catch (Exception ex)
            {
                m_state = oldState;
                throw ex;
            }

            m_state = VMSControlState.vmsControlState_Played;
            try
            {
                m_controlEvents.StateChanged(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                m_state = oldState;
                throw (ex);
            }
        }

        public void Stop()
        {
            // A new instance starts Stopped, so Stop returns without raising events until Start or
            // Pause has run.
            if (m_state == VMSControlState.vmsControlState_Stopped)
            {
                return;
            }

            VMSControlState oldState = m_state;

            m_state = VMSControlState.vmsControlState_TransitionToStop;

            try
            {
                m_controlEvents.StateChanging(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                m_state = oldState;

                throw (ex);
            }

            try
            {
                ChangeState(oldState, VMSControlState.vmsControlState_Stopped);
            }
            catch (Exception ex)
            {
                m_state = oldState;
                throw ex;
            }

            m_state = VMSControlState.vmsControlState_Stopped;

            try
            {
                m_controlEvents.StateChanged(m_state);
            }
            catch (NotImplementedException)
            {
                // do nothing, it is up to the container to decide here
            }
            catch (Exception ex)
            {
                // ChangeState has already stopped the media at this point, yet m_state goes back
                // to the old state.
                m_state = oldState;

                throw ex;
            }
        }
        #endregion
    }
}
