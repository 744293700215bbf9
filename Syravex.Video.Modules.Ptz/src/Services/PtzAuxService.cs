/*
 * Maps PTZ auxiliary capabilities between the client enum and the server SDK enum, and turns
 * camera auxiliaries on and off. Every call first obtains the camera's PTZ manager through the
 * base class's cached GetPtzManagerSync and then its Auxiliaries manager. Capability values cross
 * between the two enums by member name, through ToString and Enum.Parse. The public methods log
 * any exception and rethrow it; the set and clear path also turns SDK access-denied failures into
 * a ReviewException with a chosen message.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using PtzAuxiliariesCapabilities = Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;

namespace Syravex.Video.Modules.Ptz.Services
{
    public class PtzAuxService : PtzServiceBase, IPtzAuxService
    {

        #region Public Methods

        /// <summary>
        /// Returns the PTZ Auxiliary Capabilities supported by the PTZ of the camera
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewPtzAuxiliaryCapabilities GetSupportedCapabilities(IReviewCamera camera)
        {
            Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities eServerCaps;
            Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewPtzAuxiliaryCapabilities eClientCaps;

            try
            {
                IPtzAuxiliaryManager auxiliaryManagerSync = GetAuxiliaryManager(camera);

                eServerCaps = auxiliaryManagerSync.GetSupportedCapabilities();
                // The conversion relies on both enums sharing member names: a combined flags value
                // becomes a comma-separated name list that Enum.Parse reads back, and a name the
                // client enum lacks makes Enum.Parse throw ArgumentException, which the catch logs
                // and rethrows.
                eClientCaps = (ReviewPtzAuxiliaryCapabilities)Enum.Parse(typeof(ReviewPtzAuxiliaryCapabilities), eServerCaps.ToString());
                return eClientCaps;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Checks if certain PTZAuxCapability is supported by the PTZ of the camera
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="capabilities"></param>
        /// <returns></returns>
        public bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzAuxiliaryCapabilities capabilities)
        {
            try
            {
                IPtzAuxiliaryManager auxiliaryManagerSync = GetAuxiliaryManager(camera);
                // Same name-based mapping in the other direction, from the client flag to the SDK
                // flag the auxiliary manager checks.
                VideoSolutions.Business.Common.PtzAuxiliariesCapabilities CaptilitiesToFind = (VideoSolutions.Business.Common.PtzAuxiliariesCapabilities)Enum.Parse(typeof(VideoSolutions.Business.Common.PtzAuxiliariesCapabilities), capabilities.ToString());
                return auxiliaryManagerSync.IsCapabilitySupported(CaptilitiesToFind);                
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        /// <summary>
        /// Returns the number of supported PTZ Auxiliaries
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public int GetSupportedAuxNumber(IReviewCamera camera)
        {
            try
            {
                IPtzAuxiliaryManager auxiliaryManagerSync = GetAuxiliaryManager(camera);
                VideoSolutions.Business.Common.PtzAuxiliariesCapabilities SupportedCapabilities = auxiliaryManagerSync.GetSupportedCapabilities();
                // FIXED is tested first, so a manager reporting both FIXED and VARIABLE returns
                // its own count; VARIABLE alone returns the literal 99, and neither flag returns
                // -1.
                if ((SupportedCapabilities & Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities.FIXED) == Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities.FIXED)
                {
                    return auxiliaryManagerSync.GetSupportedCount();
                }
                else if ((SupportedCapabilities & Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities.VARIABLE) == Syravex.VideoSolutions.Business.Common.PtzAuxiliariesCapabilities.VARIABLE)
                {
                    return 99;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }

        }
        /// <summary>
        /// Turns an auxiliary of the camera's PTZ on
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="auxNum"></param>
        /// <returns></returns>
        public bool SetCameraAuxiliary(IReviewCamera camera, int auxNum)
        {

            // Callers see either true or an exception, because UpdateCameraAuxiliary throws on
            // every failure instead of returning false; ClearCameraAuxiliary behaves the same way.
            return UpdateCameraAuxiliary(camera, auxNum, true);
        }

        public bool ClearCameraAuxiliary(IReviewCamera camera, int auxNum)
        {

            return UpdateCameraAuxiliary(camera, auxNum, false);
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Returns null when GetPtzManagerSync could not obtain a manager, since that method logs
        /// its own failures and returns null.
        /// </summary>
        private IPtzAuxiliaryManager GetAuxiliaryManager(IReviewCamera camera)
        {
            IPtzManager ptzManager = GetPtzManagerSync(camera);
            if (ptzManager != null)
            {
                return ptzManager.Auxiliaries;
            }
            return null;
        }
        private IPtzManager GetPtzManger(IReviewCamera camera)
        {
            return GetPtzManagerSync(camera);
        }

        /// <summary>
        /// Sets or clears the given auxiliary of the camera's PTZ.
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="auxNum"></param>
        /// <param name="fSetOrClear"></param>
        /// <returns></returns>
        private bool UpdateCameraAuxiliary(IReviewCamera camera, int auxNum, bool fSetOrClear)
        {
            // Set to true once Set or Clear completes; every failure path below throws, so false
            // is never returned.
            bool fUpdateResult = false;
            
            IPtzManager ptzManager = null;
            IPtzAuxiliaryManager auxiliaryManager = null;
            try
            {
                // Both lookups go through GetPtzManagerSync, so once the first has cached the
                // manager the second is served from the cache; ptzManager is kept so the SDK catch
                // block can ask it for the holder's status.
                ptzManager = GetPtzManger(camera);
                auxiliaryManager = GetAuxiliaryManager(camera);
               
                    if (fSetOrClear) auxiliaryManager.Set(auxNum);
                    else auxiliaryManager.Clear(auxNum);

                    fUpdateResult = true; 
            }
            catch (VideoSolutions.Business.Common.ClientSDKException clientSdkException)
            {
                //handle any client SDK exceptions here, like an authorization exception
                string message = clientSdkException.Message;
                // Only lock and priority denials trigger the holder lookup; any other SDK error is
                // logged in full and rethrown with its original message.
                if (clientSdkException.HResult == ClientSDKErrors.PTZAccessDeniedLock ||
                    clientSdkException.HResult == ClientSDKErrors.PTZAccessDeniedPriority)
                {
                    //Get some information in case there was  an error
                    IPtzStatus status = ptzManager.GetStatus();
                    // With no status, nothing is logged and the thrown message becomes the
                    // localized camera-offline text.
                    if (status != null)
                    {
                        string loggedInUser = "";
                        // The holder is named by login for a user or by name for a keyboard; any
                        // other member type leaves the name empty, which skips the rewrite below.
                        if (status.CurrentMember != null)
                        {
                            if (status.CurrentMember is IUser)
                            {
                                loggedInUser = ((IUser)status.CurrentMember).Login;
                            }
                            else if (status.CurrentMember is IKeyboard)
                            {
                                loggedInUser = ((IKeyboard)status.CurrentMember).Name;
                            }
                        }
                        int currpriority = status.CurrentUserPriority;

                        if (loggedInUser != "")
                        {
                            // Splits the SDK text around the phrase another user to insert the
                            // holder: "Denied, another user has the lock" splits into "Denied, "
                            // and " has the lock", giving "Denied, User[op1 (2)] has the lock".
                            // Without the phrase the text stays unchanged.
                            string[] str = message.Split(new string[] { "another user" }, StringSplitOptions.RemoveEmptyEntries);
                            if (str.Length > 1)
                            {
                                message = str[0] + "User[" + loggedInUser + " (" + currpriority + ")]" + str[1];
                            }
                        }

                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, message);
                        // The enriched text goes only to the log; the exception is rethrown with
                        // the SDK's original message.
                        message = clientSdkException.Message;
                    }
                    else message = ReviewLocalizationManager.Instance.LocalizeString("camera is offline.");
                }
                else ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());
                // Every SDK failure leaves as a ReviewException wrapping the original and carrying
                // whichever message the branches above chose.
                throw new ReviewException(clientSdkException, message);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;
            }

            return fUpdateResult;
        }
        #endregion

        #region Services
        private IUserInformationService userImformationService;
        public IUserInformationService UserImformationService
        {
            get
            {
                // Fetched lazily from the work item's services on first read and kept afterwards;
                // a null result is not kept, so the next read tries again, and the setter can
                // replace the cached value outright.
                if (userImformationService == null)
                {
                    userImformationService =
                        WorkItem.Services.Get<IUserInformationService>();
                }

                return userImformationService;
            }

            set
            {
                userImformationService = value;
            }
        }

        #endregion
    }
}
