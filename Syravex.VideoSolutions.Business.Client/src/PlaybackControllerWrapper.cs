/*
 * Controls playback of one stream, identified by a Guid, by forwarding each call to an
 * IntelliStreamManager along with that identifier. Each member follows the same pattern: call the
 * manager, let a ClientSDKException pass through unchanged, and hand any other exception to
 * _ProcessExceptions, which always throws. Most members first call CheckUsability. Close, Dispose
 * and the finalizer all reach InternalClose, which asks the manager to close the stream and then
 * drops the manager reference. After that, any member guarded by CheckUsability throws
 * UnusedPlaybackControllerException.
 */
using System;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
#region Syravex Libraries
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Business.Client.Managers;
#endregion
namespace Syravex.VideoSolutions.Business.Client
{
    internal class PlaybackControllerWrapper : ExpandoSkeleton, IDisposable, IPlaybackController
    {
        #region Fields

        /// <summary>
        /// Passed with every manager call so the manager knows which stream is meant; readonly, so
        /// it stays fixed for the wrapper's lifetime.
        /// </summary>
        readonly Guid UniqueID;
        /// <summary>
        /// A non-null value means the wrapper is open; InternalClose sets it to null, and
        /// CheckUsability tests exactly that.
        /// </summary>
        IntelliStreamManager Manager;

        #endregion

        #region Ctor/Dtor

        public PlaybackControllerWrapper(Guid _uniqueID, IntelliStreamManager _manager)
        {
            UniqueID = _uniqueID;
            Manager = _manager;
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization;
        /// Dispose(bool) ignores its flag, so this path also calls Manager.Close, on the finalizer
        /// thread.
        /// </summary>
        ~PlaybackControllerWrapper()
        {
            Dispose(false);
        }
        #endregion

        #region Public Members   

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, since m_disposed
            // would make it return at once.
            GC.SuppressFinalize(this);
        }

        #region IPlayback Members

        public void Play()
        {
            // Runs outside the try, so UnusedPlaybackControllerException reaches the caller as is
            // instead of being wrapped by _ProcessExceptions.
            CheckUsability();
            try
            {
                Manager.Play(UniqueID);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // _ProcessExceptions always throws, so execution never continues past this call.
                _ProcessExceptions(ex);
            }
        }

        public void Stop()
        {
            CheckUsability();
            try
            {
                Manager.Stop(UniqueID);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }

        public void Pause()
        {
            CheckUsability();
            try
            {
                Manager.Pause(UniqueID);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }

        public void StepBackward()
        {
            CheckUsability();
            try
            {
                Manager.StepBackward(UniqueID);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }

        public void StepForward()
        {
            CheckUsability();
            try
            {
                Manager.StepForward(UniqueID);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }

        public int TotalDuration
        {
            get
            {
                CheckUsability();
                // Only satisfies definite assignment: on an exception _ProcessExceptions throws,
                // so this 0 is never returned in place of a real value.
                int retValue = 0;
                try
                {
                    retValue = Manager.GetTotalDuration(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
        }

        public int Position
        {
            get
            {
                CheckUsability();
                int retValue = 0;
                try
                {
                    retValue = Manager.GetPosition(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
            set
            {
                CheckUsability();
                try
                {
                    Manager.SetPosition(UniqueID, value);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
            }
        }

        public DateTime AbsolutePosition
        {
            get
            {
                CheckUsability();
                // As with the integer getters, MinValue is never returned after a failure, because
                // the handler below always throws.
                DateTime retValue = DateTime.MinValue;
                try
                {
                    retValue = Manager.GetAbsolutePosition(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
            set
            {
                CheckUsability();
                try
                {
                    Manager.SetAbsolutePosition(UniqueID, value);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
            }
        }

        public double Rate
        {
            get
            {
                CheckUsability();
                double retValue = 0;
                try
                {
                    retValue = Manager.GetRate(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
            set
            {
                CheckUsability();
                try
                {
                    Manager.SetRate(UniqueID, value);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
            }
        }

        public DateTime Start
        {
            get
            {
                // No CheckUsability here; once closed, Manager is null, so GetStart raises a
                // NullReferenceException that _ProcessExceptions turns into the
                // GeneralErrorException.Wrap result.
                DateTime retValue = DateTime.MinValue;
                try
                {
                    retValue = Manager.GetStart(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
        }

        public DateTime End
        {
            get
            {
                // The default is MaxValue rather than MinValue, but as in the other getters it is
                // never returned after a failure.
                DateTime retValue = DateTime.MaxValue;
                try
                {
                    retValue = Manager.GetEnd(UniqueID);
                }
                catch (ClientSDKException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    _ProcessExceptions(ex);
                }
                return retValue;
            }
        }

        public void Seek(DateTime seekTime)
        {
            // Like Start and End, this has no usability check, so a closed wrapper fails through
            // the general exception path.
            try
            {
                Manager.Seek(UniqueID, seekTime);
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }

        public void Close()
        {
            try
            {
                // InternalClose already catches failures from Manager.Close itself, so these
                // handlers only see exceptions from logging or publishing. Close does not set
                // m_disposed, so a later Dispose calls InternalClose again, which then only logs.
                InternalClose();
            }
            catch (ClientSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _ProcessExceptions(ex);
            }
        }
        #endregion
        #endregion

        #region Private Members

        /// <summary>
        /// Static, so one logger serves every instance.
        /// </summary>
        static IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(PlaybackControllerWrapper));

        private void _ProcessExceptions(Exception ex)
        {
            // Remoting, socket, URI-format and security failures are grouped as the server being
            // unreachable, e.g. a SocketException from Manager.Play becomes
            // IntelliStreamNextivaServerCannotBeReachedOrRebootedException wrapping it; anything
            // else goes through GeneralErrorException.Wrap.
            if (ex is RemotingException || ex is SocketException || ex is UriFormatException || ex is System.Security.SecurityException)
            {
                throw new IntelliStreamNextivaServerCannotBeReachedOrRebootedException(ex);
            }
            throw GeneralErrorException.Wrap(ex);
        }

        private void InternalClose()
        {
            // The IsDebugEnabled check skips the Debug call when debug logging is off.
            if (s_logger.SystemLogger.IsDebugEnabled)
                s_logger.SystemLogger.Debug("InternalClose was called.");

            // A second close finds Manager null and skips the manager call, so closing repeatedly
            // asks the manager to close the stream only once.
            if (Manager != null)
            {
                try
                {
                    Manager.Close(UniqueID);
                }
                catch (Exception ex)
                {
                    // Publishing instead of rethrowing means a failing Manager.Close does not
                    // escape from Close, Dispose or the finalizer, and Manager is still cleared
                    // below.
                    ExceptionManager.PublishNow(ex);
                }
                // Clearing after the try means the wrapper counts as closed even when the manager
                // call failed.
                Manager = null;
            }
        }

        void CheckUsability()
        {
            // Thrown outside any try in the calling members, so callers see this exception type
            // directly.
            if (Manager == null)
                throw new UnusedPlaybackControllerException(null);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Ensures only the first Dispose, explicit or from the finalizer, runs InternalClose.
        /// </summary>
        bool m_disposed;
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                // Set before InternalClose, so if closing throws, a later Dispose does not retry
                // it.
                m_disposed = true;
                InternalClose();
            }
        }
        #endregion
    }
}
