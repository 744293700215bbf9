/*
 * COM-visible wrapper that forwards IVMSMediaControl calls to a control held by the VMSProxy base.
 * Each member takes the shared reader lock, so it cannot run while the base's ProxyObject setter
 * holds the writer lock to swap or detach the target. Calls log an ETW entry tagged with the video
 * control id and a per-instance context, forward only when a target exists, and log then swallow
 * any exception. If the target is missing or fails, getters fall back to a position of 0, a rate
 * of 1.0 and the stopped state.
 */
using System;
using Syravex.MediaPlayer.MediaFramework;
using System.Runtime.InteropServices;
using Syravex.MediaCoreLib;
using System.Threading;
using Syravex.Diagnostics;

namespace Syravex.MediaPlayer.VMSMediaSourceImp
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented interfaces to COM clients, and the
    /// fixed Guid gives the class a stable COM identity.
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    Guid("C2AF0CB0-9F5A-472e-85FA-68B508EECC8B")]
    public class VMSMediaControlProxy : VMSProxy<IVMSMediaControl, IVMSMediaControlEvents>, IVMSMediaControl
    {
        private int m_videoControlId;
        /// <summary>
        /// Taken once from ContextIdGenerator.New and passed with every log entry, so entries from
        /// this instance can be grouped together.
        /// </summary>
        private UInt32 m_context;
        #region IMediaControlProxy
        /// <summary>
        /// Passing true sets the release flag for the base's event connection point; a null locker
        /// makes the base create a private lock.
        /// </summary>
        public VMSMediaControlProxy(IVMSMediaControl vmsMediaControl, ReaderWriterLock locker, int videoControlId)
            :base(vmsMediaControl, locker, true)
        {
            this.m_videoControlId = videoControlId;
            m_context = ContextIdGenerator.New;
        }

        #region IMediaControl methods
        public void Pause() // Pause playback as soon as possible
        {
            // A timeout of -1 waits without limit; the release sits in finally, so a throwing call
            // never leaves the lock held.
            m_locker.AcquireReaderLock(-1);
            try
            {
                EtwLogger.EtwLog(5, 371, m_videoControlId, m_context);
                if (m_ProxyObject != null)
                    m_ProxyObject.Pause();
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so a caller cannot tell a failed pause
                // from a successful one.
                EtwLogger.EtwError(5, 432, m_videoControlId, m_context, ex.Message);
            }
            finally
            {
                m_locker.ReleaseReaderLock(); 
            }
        }

        public long Position // the current position of playback
        {
            get
            {
                m_locker.AcquireReaderLock(-1);
                try
                {
                    if (m_ProxyObject != null)
                        return m_ProxyObject.Position;
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(5, 433, m_videoControlId, m_context, ex.Message);
                }
                finally
                {
                    m_locker.ReleaseReaderLock(); 
                }
                // Reached when there is no target or the call threw; callers see 0 in both cases.
                return 0;
            }
            set
            {
                m_locker.AcquireReaderLock(-1);
                try
                {
                    if (m_ProxyObject != null)
                    {
                        m_ProxyObject.Position = value;
                    }

                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(5, 434, m_videoControlId, m_context, ex.Message);
                }
                finally
                {
                    m_locker.ReleaseReaderLock(); 
                }
            }
        }

        public double Rate // Get or set the playback rate. A Rate of 1.0 is normal speed (100%), Rate of 2.0 is double speed (200%) Rate of -3.5 is 3.5 times normal speed playing backward.
        {
            get
            {
                m_locker.AcquireReaderLock(-1);
                try
                {
                    EtwLogger.EtwLog(5, 372, m_videoControlId, m_context);
                    // Unlike Position, a successful read is logged before the value is returned.
                    return m_ProxyObject != null ? m_ProxyObject.Rate : 1.0;
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(5, 435, m_videoControlId, m_context, ex.Message);
                }
                finally
                {
                    m_locker.ReleaseReaderLock(); 
                }
                // Reached only after an exception, because a missing target already returns 1.0
                // above.
                return 1.0;
            }
            set
            {
                m_locker.AcquireReaderLock(-1);
                try
                {
                    // The last argument records whether a target was present (1) or absent (0)
                    // when the rate was set.
                    EtwLogger.EtwLog(5, 391, m_videoControlId, m_context, (m_ProxyObject != null) ? 1 : 0);
                    if (m_ProxyObject != null)
                    {
                        m_ProxyObject.Rate = value;
                    }
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(5, 436, m_videoControlId, m_context, ex.Message);
                }
                finally
                {
                    m_locker.ReleaseReaderLock(); 
                }
            }
        }

        public void Start() // Play back as soon as possible and continue until state changes
        {
            m_locker.AcquireReaderLock(-1);
            try
            {
                EtwLogger.EtwLog(5, 250, m_videoControlId, m_context);
                if (m_ProxyObject != null)
                    m_ProxyObject.Start();
            }
            catch (Exception ex)
            {
                EtwLogger.EtwError(5, 437, m_videoControlId, m_context, ex.Message);
            }
            finally
            {
                m_locker.ReleaseReaderLock(); 
            }
        }
        public VMSControlState State // Get the playback state
        {
            get
            {
                m_locker.AcquireReaderLock(-1);
                try
                {
                    // Reports Stopped when no target is attached, the same value returned on
                    // failure.
                    return m_ProxyObject != null ? m_ProxyObject.State : VMSControlState.VMSControlState_Stopped;
                }
                catch (Exception ex)
                {
                    EtwLogger.EtwError(5, 438, m_videoControlId, m_context, ex.Message);
                }
                finally
                {
                    m_locker.ReleaseReaderLock(); 
                }
                return VMSControlState.VMSControlState_Stopped;
            }
        }

        public void Stop() // Stop playback as soon as possible
        {
            m_locker.AcquireReaderLock(-1);
            try
            {
                EtwLogger.EtwLog(5, 420, m_videoControlId, m_context);
                if (m_ProxyObject != null)
                    m_ProxyObject.Stop();
            }
            catch (Exception ex)
            {
                // As with every other member here, the failure is logged under its own event id
                // and then swallowed.
                EtwLogger.EtwError(5, 439, m_videoControlId, m_context, ex.Message);
            }
            finally
            {
                m_locker.ReleaseReaderLock(); 
            }
        }
        #endregion

        #endregion
    }
}
