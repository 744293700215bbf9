/*
 * Exposes pan, tilt, zoom, focus, iris, position and capability queries for PTZ cameras, and turns
 * each request into a call on the SDK command manager that belongs to the camera. Each
 * Review-level method first resolves a basic or extended command manager through the inherited
 * GetPtzManagerSync and PtzManagers. It then calls the SDK, and on failure logs a message and
 * rethrows in a form that depends on the method. Focus and iris commands also fire named event
 * topics within this WorkItem once the SDK call has returned. The service-contract methods take a
 * NextivaWS.CameraID, look up the business camera and, for most of them, require and select an
 * open live tile before delegating to the Review-level methods. Enum values cross between Review
 * and SDK types by member name, and between service and Review types by number.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;
using Syravex.VideoSolutions.Business.Client;
using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
using Syravex.Video.Modules.Services.Interface.Services;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Syravex.Video.Modules.Ptz.Services
{
    #region PtzCommandsService

    /// <summary>
    /// Relies on members inherited from PtzServiceBase: WorkItem, m_WorkItem, PtzManagers and
    /// GetPtzManagerSync. It keeps no per-camera state of its own. Every call looks up the camera's
    /// manager again, so the only state it holds between calls is the cached user information
    /// service.
    /// </summary>
    public class PtzCommandsService : PtzServiceBase, IPtzCommandsService, IPtzCommandServiceContract
    {
        /// <summary>
        /// Backing field for UserImformationService. It stays null until the property is first read
        /// or a value is assigned through the setter.
        /// </summary>
        private IUserInformationService userImformationService;

        public IUserInformationService UserImformationService
        {
            get
            {
                // Resolved lazily on first use, and only needed in the logging paths. A value set
                // through the setter is used instead of the lookup.
                if (userImformationService == null)
                {
                    // A null result from the lookup is stored as null, so the next read of the
                    // property repeats the lookup instead of keeping the failure.
                    userImformationService = WorkItem.Services.Get<IUserInformationService>();
                }
                return userImformationService;
            }
            set { userImformationService = value; }
        }
        #region IPtzCommandService Members

        /// <summary>
        /// Switches the camera's automatic panning on or off through a single SDK call and raises
        /// no event. The SDK catch recognises four denial codes: AccessDenied, PTZAccessDenied,
        /// PTZAccessDeniedLock and PTZAccessDeniedPriority. Each of them writes a log line tagged
        /// with the user name, and any other code is logged in full.
        /// </summary>
        public void AutoPan(IReviewCamera camera, bool active)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // Both true and false go through this one call, so turning auto-pan off uses this
                // method rather than one of the Stop methods.
                commandManager.AutoPan(active);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    // Only the log line carries the user name and the reason. errorMessage is
                    // reset to the SDK message on the next line, so the ReviewException always
                    // carries the SDK text, whichever branch ran.
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    // PTZAccessDenied logs the same wording as AccessDenied, so the log line alone
                    // cannot tell the two codes apart. The HResult stays available on the inner
                    // exception of the ReviewException.
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    // The name in this line is the local user's, taken from the user information
                    // service. The user holding the lock is not known to this method.
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    // As with the lock case, only the local user's name is written. Nothing here
                    // identifies the other user who has the higher priority.
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    // exc.ToString() includes the exception type, message and stack trace, so
                    // codes that are not recognised leave more detail in the log than the four
                    // denial codes do.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                // This ReviewException is not caught by the general catch below, because a catch
                // clause only handles exceptions thrown from its own try block. The caller
                // receives it with the SDK exception as the inner exception.
                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                // Any failure other than an SDK error, including a null command manager, is logged
                // and rethrown unchanged.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // A bare throw keeps the original stack trace. Writing throw exc would reset it to
                // this line.
                throw;
            }
        }

        /// <summary>
        /// Stops a focus movement and then fires FocusStop with empty arguments. Unlike FocusNear
        /// and FocusFar, the camera is not passed to subscribers. The SDK catch recognises
        /// AccessDenied, the lock code and the priority code.
        /// </summary>
        public void StopFocus(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.StopFocus();
                // This runs only when StopFocus returned normally. If the SDK throws, the event is
                // skipped, so subscribers only hear about stops that the camera accepted.
                RaiseFocusStop();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                // All three recognised codes and the fallback branch end here. Every SDK error
                // therefore leaves this method as a ReviewException that wraps the original
                // exception.
                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts a focus movement at the given speed and tells subscribers in this WorkItem which
        /// direction was asked for. The speed goes to the SDK unchanged, and this method reads only
        /// its sign. The SDK catch has all four denial branches.
        /// </summary>
        public void Focus(IReviewCamera camera, int speed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.Focus(speed);
                // The sign picks the event. A negative speed announces FocusFar, and zero or a
                // positive speed announces FocusNear, for example -3 leads to FocusFar and 0 leads
                // to FocusNear. Events are raised only after the camera accepted the command, so a
                // failed command raises none.
                if (speed < 0)
                {
                    RaiseFocusFar(camera);
                }
                else
                {
                    RaiseFocusNear(camera);
                }
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage =  String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// All of these events are published only within this service's WorkItem scope.
        /// </summary>
        private void RaiseFocusStop()
        {
            // Fire event
            WorkItem.EventTopics["FocusStop"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Fires the FocusNear topic with the camera wrapped in the infrastructure's generic
        /// EventArgs, so handlers can tell which camera is moving. The topic is looked up by name
        /// in WorkItem.EventTopics on every call.
        /// </summary>
        private void RaiseFocusNear(IReviewCamera camera)
        {
            // Fire event
            WorkItem.EventTopics["FocusNear"].Fire(this, new Infrastructure.Interface.EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Same shape as RaiseFocusNear, but on the FocusFar topic. Focus calls it only for
        /// negative speeds.
        /// </summary>
        private void RaiseFocusFar(IReviewCamera camera)
        {
            // Fire event
            WorkItem.EventTopics["FocusFar"].Fire(this, new Infrastructure.Interface.EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Reports which basic PTZ commands the camera supports, converted from the SDK enum to the
        /// Review enum. No HResult is inspected here, and both catch blocks throw a new plain
        /// Exception, so callers never receive a ReviewException from this method.
        /// </summary>
        public ReviewPtzCommandsCapabilities GetSupportedCapabilities(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // When no command manager was found, this call throws NullReferenceException. The
                // general catch turns that into the generic message, so the caller cannot tell a
                // lookup failure from a conversion failure.
                PtzCommandsCapabilities result = commandManager.GetSupportedCapabilities();
                // The SDK value is mapped to the Review enum by its member name, not by number.
                // Both enums must keep matching names, or Enum.Parse throws and the general catch
                // replaces the error with the generic message.
                return (ReviewPtzCommandsCapabilities)Enum.Parse(typeof(ReviewPtzCommandsCapabilities), result.ToString());
            }
            catch (ClientSDKException exc)
            {
                // SDK errors reach the caller as a plain Exception with only the SDK message. The
                // original exception and its HResult survive only in this log line.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "CSDK Exception:" + exc.ToString());
                throw new Exception(exc.Message);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // The caller sees a fixed user-facing message. The real cause is only in the log.
                throw new Exception("ptz error, please try later or contact your system administrator");
            }
        }

        /// <summary>
        /// Extended counterpart of GetSupportedCapabilities. It uses the extended command manager
        /// and the extended enums, converts by member name the same way and has the same two-level
        /// error handling.
        /// </summary>
        public ReviewPtzExtendedCommandsCapabilities GetExtendedSupportedCapabilities(IReviewCamera camera)
        {
            try
            {
                IPtzExtendedCommandManager commandManager = GetExtendedCommandManager(camera);

                PtzExtendedCommandsCapabilities result = commandManager.GetSupportedCapabilities();
                // Enum.Parse needs the extended SDK enum and the extended Review enum to share
                // member names. A name that does not exist in the target enum throws
                // ArgumentException, and the caller then sees only the generic message.
                return (ReviewPtzExtendedCommandsCapabilities)Enum.Parse(typeof(ReviewPtzExtendedCommandsCapabilities), result.ToString());
            }
            catch (ClientSDKException exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "CSDK Exception:" + exc.ToString());
                throw new Exception(exc.Message);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw new Exception("ptz error, please try later or contact your system administrator");
            }
        }

        /// <summary>
        /// Moves the camera to an absolute pan, tilt and zoom position. The three values are passed
        /// to the SDK without any range check, so whatever limits apply are enforced there. SDK
        /// errors become plain Exceptions with the SDK message, and all other errors become the
        /// generic message.
        /// </summary>
        public void SetPosition(IReviewCamera camera, double pan, double tilt, double zoom)
        {
            try
            {
                IPtzExtendedCommandManager commandManager = GetExtendedCommandManager(camera);

                // The position object is created by the manager itself and then handed back to it
                // in the next call. A failure in either call reaches the same catch blocks.
                IPtzPosition position = commandManager.NewPosition(pan, tilt, zoom);
                commandManager.SetPosition(position);

            }
            catch (ClientSDKException exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "CSDK Exception:" + exc.ToString());
                throw new Exception(exc.Message);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw new Exception("ptz error, please try later or contact your system administrator");
            }
        }
        /// <summary>
        /// Reads the camera's current absolute position and returns it as one colon-separated
        /// string, or null when the manager reports no position. Errors are rethrown as plain
        /// Exceptions in the same way as in SetPosition.
        /// </summary>
        public string GetPosition(IReviewCamera camera)
        {
            try
            {
                IPtzExtendedCommandManager commandManager = GetExtendedCommandManager(camera);

                // A null position is not an error. The method then falls through and returns null.
                IPtzPosition position = commandManager.GetPosition();
                if (position != null)
                {
                    // Produces "pan:tilt:zoom", for example "10.5:-3:2". String.Format uses the
                    // current culture, so the decimal separator can differ between machines.
                    return String.Format("{0}:{1}:{2}", position.Pan, position.Tilt, position.Zoom);
                }
            }
            catch (ClientSDKException exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "CSDK Exception:" + exc.ToString());
                throw new Exception(exc.Message);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw new Exception("ptz error, please try later or contact your system administrator");
            }

            // Reached only when the SDK returned no position. Both catch blocks always throw, so
            // an error never ends here with null.
            return null;
        }

        /// <summary>
        /// Opens or closes the iris at the given speed and announces the direction within this
        /// WorkItem. The SDK catch has the same four denial branches as Focus, and the speed
        /// reaches the SDK unchanged.
        /// </summary>
        public void Iris(IReviewCamera camera, int speed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.Iris(speed);
                // As with focus, a negative speed raises IrisClose, and zero or a positive speed
                // raises IrisOpen. The event fires only after the SDK call succeeded.
                if (speed < 0)
                {
                    RaiseIrisClose(camera);
                }
                else
                {
                    RaiseIrisOpen(camera);
                }
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Stops iris movement and fires IrisStop with empty arguments after a successful SDK call.
        /// An SDK failure skips the event and surfaces as a ReviewException.
        /// </summary>
        public void StopIris(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.StopIris();
                RaiseIrisStop();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Fires IrisOpen with the camera as its argument. Iris calls it for zero and positive
        /// speeds.
        /// </summary>
        private void RaiseIrisOpen(IReviewCamera camera)
        {
            // Fire event
            WorkItem.EventTopics["IrisOpen"].Fire(this, new Infrastructure.Interface.EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Fires IrisClose with the camera as its argument. Iris calls it only for negative speeds.
        /// </summary>
        private void RaiseIrisClose(IReviewCamera camera)
        {
            // Fire event
            WorkItem.EventTopics["IrisClose"].Fire(this, new Infrastructure.Interface.EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Fires IrisStop with EventArgs.Empty, so handlers receive no camera, the same as for
        /// FocusStop.
        /// </summary>
        private void RaiseIrisStop()
        {
            // Fire event
            WorkItem.EventTopics["IrisStop"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Answers whether the camera supports one basic capability. Among the methods in this
        /// class, it is the one that answers false for an error instead of throwing. SDK errors are
        /// still thrown as ReviewException.
        /// </summary>
        public bool ReviewIsCapabilitySupported(IReviewCamera camera, ReviewPtzCommandsCapabilities capabilities)
        {
            try
            {
                // A null camera answers false without touching the SDK.
                if (camera == null)
                {
                    return false;
                }

                IPtzCommandManager commandManager = GetCommandManager(camera);

                // The capability is converted by member name, so the Review enum and the SDK enum
                // must share names.
                PtzCommandsCapabilities capability = (PtzCommandsCapabilities)Enum.Parse(typeof(PtzCommandsCapabilities), capabilities.ToString());
                // The SDK is asked about a single converted value. If the Review value has no
                // matching name, Enum.Parse has already thrown before this call, and the general
                // catch answers false.
                return commandManager.IsCapabilitySupported(capability);
            }
            catch (ClientSDKException exc)
            {
                // Only AccessDenied gets a user-tagged log line here, because only that code is
                // checked in this method. Any other SDK code is logged in full, and every SDK
                // error is rethrown as a ReviewException.
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                // Every error other than an SDK error, such as a failed name conversion or a null
                // command manager, is logged and answered as "not supported" instead of being
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// Extended counterpart that asks the extended command manager about one extended
        /// capability. When no extended manager is found, null comes back after logging. The next
        /// line's call on it throws, and that exception is logged and rethrown to the caller.
        /// </summary>
        public bool ReviewIsExtendedCapabilitySupported(IReviewCamera camera, ReviewPtzExtendedCommandsCapabilities capabilities)
        {
            try
            {
                // This method has no null-camera shortcut, and unlike the method above, errors
                // other than SDK errors are rethrown.
                IPtzExtendedCommandManager commandManager = GetExtendedCommandManager(camera);

                PtzExtendedCommandsCapabilities capability = (PtzExtendedCommandsCapabilities)Enum.Parse(typeof(PtzExtendedCommandsCapabilities), capabilities.ToString());
                return commandManager.IsCapabilitySupported(capability);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts continuous panning at the given speed through a single SDK call and raises no
        /// event. The catch blocks follow the four-code layout used by Tilt, so every SDK error
        /// surfaces as a ReviewException.
        /// </summary>
        public void Pan(IReviewCamera camera, int speed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.Pan(speed);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends a combined pan, tilt and zoom movement, but sends pure zoom requests as a plain
        /// Zoom call instead. The catch blocks recognise all four denial codes. This is the method
        /// that PtzControl delegates to after its tile check.
        /// </summary>
        public void PanTiltZoom(IReviewCamera camera, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // When both pan and tilt speeds are zero, only a zoom command is sent. For example
                // (0, 0, 5) sends Zoom(5), and (0, 0, 0) sends nothing at all. Any nonzero pan or
                // tilt sends the combined command, so (2, 0, 0) sends PanTiltZoom(2, 0, 0).
                if ((panSpeed == 0) && (tiltSpeed == 0))
                {
                    // An all-zero request makes no SDK call at all, so it does not stop a movement
                    // that is already running. StopAll, StopPan, StopTilt and StopZoom do that.
                    if (zoomSpeed != 0)
                        commandManager.Zoom(zoomSpeed);
                }
                else
                {
                    // The zoom speed is included here even when it is zero, so the combined
                    // command always carries all three speeds, for example PanTiltZoom(0, 3, 0).
                    commandManager.PanTiltZoom(panSpeed, tiltSpeed, zoomSpeed);
                }
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Switches the camera's focus mode to one of the ReviewPtzModes values, converted by name.
        /// Each of the four denial codes gets a log line tagged with the user name, and any other
        /// SDK code is logged in full.
        /// </summary>
        public void SetFocusMode(IReviewCamera camera, ReviewPtzModes mode)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // The mode is converted by member name into the SDK mode type, so the mode enums
                // must share names.
                PtzModes commandsMode = (PtzModes)Enum.Parse(typeof(PtzModes), mode.ToString());
                // This call runs only after the name conversion has succeeded. A mode name that
                // does not exist in PtzModes throws ArgumentException before any SDK call, and the
                // general catch logs and rethrows it.
                commandManager.SetFocusMode(commandsMode);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Same flow as SetFocusMode, with the converted mode sent to SetIrisMode instead.
        /// </summary>
        public void SetIrisMode(IReviewCamera camera, ReviewPtzModes mode)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // If the parse fails here, the iris mode is left unchanged, because the SDK call
                // below is never made.
                PtzModes commandsMode = (PtzModes)Enum.Parse(typeof(PtzModes), mode.ToString());
                commandManager.SetIrisMode(commandsMode);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Asks the camera to stop every movement. PtzStopAll calls this method without any tile
        /// check.
        /// </summary>
        public void StopAll(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                // StopAll checks only AccessDenied. Lock and priority denials fall to the
                // full-exception log line, but they still surface as a ReviewException.
                commandManager.StopAll();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends the pan-only stop command. The other axes have their own stop methods. All four
        /// denial codes get log lines tagged with the user name.
        /// </summary>
        public void StopPan(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.StopPan();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends the tilt-only stop command, with the same four-code error handling as StopPan.
        /// </summary>
        public void StopTilt(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.StopTilt();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sends the zoom-only stop command, with the same four-code error handling as StopPan and
        /// StopTilt.
        /// </summary>
        public void StopZoom(IReviewCamera camera)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.StopZoom();
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts continuous tilting at the given speed through a single SDK call and raises no
        /// event. The speed goes through unchanged, and its sign and size are left to the SDK.
        /// </summary>
        public void Tilt(IReviewCamera camera, int speed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.Tilt(speed);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Starts continuous zooming at the given speed. PanTiltZoom also calls the SDK's Zoom
        /// directly when pan and tilt are both zero, so that path does not pass through this
        /// method's catch blocks.
        /// </summary>
        public void Zoom(IReviewCamera camera, int speed)
        {
            try
            {
                IPtzCommandManager commandManager = GetCommandManager(camera);

                commandManager.Zoom(speed);
            }
            catch (ClientSDKException exc)
            {
                String errorMessage = exc.Message;

                // Zoom, like StopFocus, has no separate PTZAccessDenied branch. That code is
                // logged in full instead of with the user-tagged line.
                if (exc.HResult == ClientSDKErrors.AccessDenied)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedLock)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ access denied. The PTZ is currently locked by another user", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else if (exc.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    errorMessage = String.Format("Permission Manager: User= {0}, PTZ camera is currently in use by another user with higher priority.", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errorMessage);
                    errorMessage = exc.Message;
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }

                throw new ReviewException(exc, errorMessage);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Looks up the basic command manager for a camera and writes log lines along the way. It
        /// returns the manager's Commands when it is present; otherwise it returns null after
        /// writing an Error line that gives the reason.
        /// </summary>
        private IPtzCommandManager GetCommandManager(IReviewCamera camera)
        {
            // The manager is looked up for this camera. Null is returned when the camera is null
            // or has no entry in PtzManagers.
            IPtzManager manager = GetPtzManagerSync(camera);
            IPtzCommandManager commandManager;
            string reasonOfError;

            if (manager != null)
            {
                // This Info line is written on every successful manager lookup, so each basic PTZ
                // command adds one log entry even when nothing fails.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "inside GetCommandManager. IPTZManager is not null ");

                // Returns null when no command manager can be resolved, after logging why. Callers
                // pass the result on without a null check, so the first call on it throws and the
                // caller's general catch logs and rethrows that exception.
                commandManager = manager.Commands;
                if (commandManager == null)
                {
                    reasonOfError = "IPTZManager contains IPtzCommandManager that is null. camrea =" + camera.Name;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed in function GetCommandManager. reason: " + reasonOfError);
                    return null;
                }

                return commandManager;
            }

            // This line is written before the reason is worked out, so a failed manager lookup
            // here produces two Error lines: this one and the reason line below.
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "inside GetCommandManager. IPTZManager is null ");

            // The checks are ordered so that a null camera is reported first, even when
            // PtzManagers is also null.
            if (camera == null)
            {
                reasonOfError = "Trying to get CommandManager for a camera that is null";
            }
            else
            {
                // Null is the only case that is told apart here. Any other failed lookup is
                // reported as the camera not being found.
                reasonOfError = (PtzManagers == null) ? "PtzManagers is null" : "Camera not found in PtzManagers";
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed in function GetExtendedCommandManager. reason: " + reasonOfError);
            return null;
        }

        /// <summary>
        /// Same lookup as GetCommandManager, but it returns the manager's ExtendedCommands. It
        /// writes no Info line on success and no separate Error line before the reason, so a failed
        /// manager lookup leaves a single log entry.
        /// </summary>
        private IPtzExtendedCommandManager GetExtendedCommandManager(IReviewCamera camera)
        {
            IPtzManager manager = GetPtzManagerSync(camera);
            IPtzExtendedCommandManager commandManager;
            string reasonOfError;

            if (manager != null)
            {
                // Only ExtendedCommands is read here. A manager whose basic Commands is set but
                // whose ExtendedCommands is null therefore fails in this method, while
                // GetCommandManager succeeds for the same camera.
                commandManager = manager.ExtendedCommands;
                if (commandManager == null)
                {
                    reasonOfError = "IPTZManager contains IPtzExtendedCommandManager that is null. camrea =" + camera.Name;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed in function GetCommandManager. reason: " + reasonOfError);
                    return null;
                }

                return commandManager;
            }

            if (camera == null)
            {
                reasonOfError = "Trying to get CommandManager for a camera that is null";
            }
            else
            {
                // Only whether the inherited PtzManagers is null is checked here. Its contents are
                // not searched again to refine the reason.
                reasonOfError = (PtzManagers == null) ? "PtzManagers is null" : "Camera not found in PtzManagers";
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "failed in function GetExtendedCommandManager. reason: " + reasonOfError);
            return null;
        }
        #endregion

        /// <summary>
        /// In case of PTZ command call and no selected tile there shuld be a message that selected tile is closed;
        /// </summary>
        private void ValidatePtzState(NextivaWS.CameraID serviceCamera)
        {
            // Looks for an open live tile showing the camera that is given by resource and site
            // ID. If such a tile exists it is selected; otherwise this method throws.
            IWorkSpaceService workSpaceService = m_WorkItem.Services.Get<IWorkSpaceService>();

            IEnumerable<IPlayerTile> openedTiles = workSpaceService.GetOpenedTiles<IPlayerTile>();

            IPlayerTile foundTile = null;
            // A match needs both the resource and the site. The camera's SiteID is compared with
            // the request's SiteResourceID, so the same resource ID on another site is not taken.
            foreach (IPlayerTile tile in openedTiles)
            {
                // Only live content is considered, so a tile playing recorded video of the same
                // camera does not count.
                if (tile.PlayingItem is IReviewLiveMediaContent)
                {
                    // ContentItem is cast with as, so live content that is not a camera gives null
                    // and is skipped by the check below.
                    IReviewCamera camera = tile.PlayingItem.ContentItem as IReviewCamera;

                    // If more than one open live tile shows the camera, the last one in the
                    // enumeration is selected.
                    if (camera != null && camera.ResourceID == serviceCamera.ResourceID && camera.SiteID == serviceCamera.SiteResourceID)
                        foundTile = tile;
                }
            }

            if (foundTile != null)
            {
                IWorkspaceServiceContract workSpaceContractService = m_WorkItem.Services.Get<IWorkspaceServiceContract>();
                // Only ResourceID is filled in, with the found tile's TileID. The selection goes
                // through the workspace contract service rather than IWorkSpaceService.
                WorkspaceTileID workSpaceTileID = new WorkspaceTileID();
                workSpaceTileID.ResourceID = foundTile.TileID;
                // Because validation runs before the command, every validated contract call moves
                // the workspace selection to this camera's tile, even when the command that
                // follows fails.
                workSpaceContractService.SetSelectedTile(workSpaceTileID);
            }
            else
            {
                // Throwing here stops the calling method before any command reaches the camera.
                throw new Exception("There is no open tile to play Ptz");
            }
        }

        #region IPtzCommandsService Members

        /// <summary>
        /// Entry point for continuous pan, tilt and zoom addressed by service camera ID. A
        /// tile-check failure reaches the caller as a plain Exception. A command failure arrives as
        /// a ReviewException or as the original exception rethrown by PanTiltZoom.
        /// </summary>
        public void PtzControl(NextivaWS.CameraID serviceCamera, int panSpeed, int tiltSpeed, int zoomSpeed)
        {
            // The camera may be null when it is not found. In that case the validation below can
            // still throw first.
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            // The tile is selected before the command is sent, so the command never runs without
            // an open live view of the camera.
            ValidatePtzState(serviceCamera);

            PanTiltZoom(camera, panSpeed, tiltSpeed, zoomSpeed);
        }

        /// <summary>
        /// Same order as PtzControl: look up the camera, check and select the tile, then call
        /// Focus. Focus also fires FocusNear or FocusFar once the SDK call succeeds.
        /// </summary>
        public void PtzFocus(NextivaWS.CameraID serviceCamera, int nFocusSpeed)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);

            Focus(camera, nFocusSpeed);
        }

        /// <summary>
        /// Same order again, ending in Iris, which fires IrisOpen or IrisClose once the SDK call
        /// succeeds.
        /// </summary>
        public void PtzIris(NextivaWS.CameraID serviceCamera, int nIrisSpeed)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);
            Iris(camera, nIrisSpeed);
        }

        public void PtzSetPosition(NextivaWS.CameraID cameraid, double pan, double tilt, double zoom)
        {
            // This method resolves the camera through the root work item's services and does no
            // tile validation, unlike the other contract methods.
            ICamerasManagerService camerasManagersService = WorkItem.RootWorkItem.Services.Get<ICamerasManagerService>();
            // The camera found here is passed straight to SetPosition. Any resulting failure that
            // is not an SDK error reaches the caller as the generic message.
            IReviewCamera camera = camerasManagersService.GetCameraByResourceID(cameraid.SiteResourceID, cameraid.ResourceID);
            SetPosition(camera, pan, tilt, zoom);
        }

        /// <summary>
        /// Returns the extended capabilities in the service's enum type. An open live tile showing
        /// the camera is required first, and that tile is selected as a side effect.
        /// </summary>
        public PtzExtendedCommandsCapabilitiesInfo PtzGetExtendedCommandCapabilities(NextivaWS.CameraID serviceCamera)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);

            ReviewPtzExtendedCommandsCapabilities capabilities = GetExtendedSupportedCapabilities(camera);

            // Conversion between the Review enum and the service enum goes by numeric value, so
            // both enums must keep the same numbers. The name-based parsing used elsewhere needs
            // matching names instead.
            int capability = (int)capabilities;
            // Enum.ToObject does not check that the number is defined, so a value without a named
            // member is returned as a bare number instead of throwing.
            return (PtzExtendedCommandsCapabilitiesInfo)Enum.ToObject(typeof(PtzExtendedCommandsCapabilitiesInfo), capability);
        }

        /// <summary>
        /// Basic-capability counterpart of PtzGetExtendedCommandCapabilities, with the same steps:
        /// check the tile, query, then convert by number.
        /// </summary>
        public PtzCommandsCapabilitiesInfo PtzGetCommandCapabilities(NextivaWS.CameraID serviceCamera)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);

            ReviewPtzCommandsCapabilities capabilities = GetSupportedCapabilities(camera);

            int capability = (int)capabilities;
            return (PtzCommandsCapabilitiesInfo)Enum.ToObject(typeof(PtzCommandsCapabilitiesInfo), capability);
        }

        /// <summary>
        /// Asks about one basic capability given in the service's enum. The value is converted by
        /// number here and again by name inside ReviewIsCapabilitySupported, so it must match in
        /// number in one place and in name in the other.
        /// </summary>
        public bool IsPtzCommandCapabilitySupported(NextivaWS.CameraID serviceCamera, PtzCommandsCapabilitiesInfo serviceCapabilites)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);

            // The service value is mapped by its number, so the service enum and the Review enum
            // must share numeric values.
            ReviewPtzCommandsCapabilities capabilites = (ReviewPtzCommandsCapabilities)Enum.ToObject(typeof(ReviewPtzCommandsCapabilities), (int)serviceCapabilites);

            // The answer follows ReviewIsCapabilitySupported, so a null camera gives false unless
            // the tile validation above has already thrown.
            return ReviewIsCapabilitySupported(camera, capabilites);
        }

        /// <summary>
        /// Extended counterpart of IsPtzCommandCapabilitySupported.
        /// ReviewIsExtendedCapabilitySupported rethrows errors that are not SDK errors, so a failed
        /// lookup here is thrown to the caller instead of being answered with false.
        /// </summary>
        public bool IsPtzExtendedCommandCapabilitySupported(NextivaWS.CameraID serviceCamera, PtzExtendedCommandsCapabilitiesInfo serviceCapabilites)
        {
            IReviewCamera camera = GetBusinessCamera(serviceCamera);

            ValidatePtzState(serviceCamera);

            // Converted by number here and then by name inside
            // ReviewIsExtendedCapabilitySupported, so the value has to line up across all three
            // extended enums.
            ReviewPtzExtendedCommandsCapabilities capabilites = (ReviewPtzExtendedCommandsCapabilities)Enum.ToObject(typeof(ReviewPtzExtendedCommandsCapabilities), (int)serviceCapabilites);

            return ReviewIsExtendedCapabilitySupported(camera, capabilites);
        }

        /// <summary>
        /// Stopping needs no open tile, so no validation is done. Stopping can therefore still work
        /// when the tile has already been closed.
        /// </summary>
        public void PtzStopAll(NextivaWS.CameraID serviceCamera)
        {
            // The lookup result is not checked here. StopAll receives the camera exactly as found,
            // including null.
            IReviewCamera camera = GetBusinessCamera(serviceCamera);
            StopAll(camera);
        }

        #endregion


        #region PtzCapabilityPopup members


        #region PtzCapabilityPopup Private Methods

        /// <summary>
        /// Returns Camera Object for given CameraID or NULL IF Not Found
        /// </summary>
        /// <param name="serviceCamera"></param>
        /// <returns></returns>
        private IReviewCamera GetBusinessCamera(NextivaWS.CameraID serviceCamera)
        {
            // This uses the current work item's services, not the root services used by
            // PtzSetPosition.
            ICamerasManagerService camerasManagersService = WorkItem.Services.Get<ICamerasManagerService>();
            // The key is the pair of site resource ID and resource ID, both passed on as received,
            // with the site ID first.
            return camerasManagersService.GetCameraByResourceID(serviceCamera.SiteResourceID, serviceCamera.ResourceID);
        }
        #endregion
        #endregion
    }

    #endregion
}
