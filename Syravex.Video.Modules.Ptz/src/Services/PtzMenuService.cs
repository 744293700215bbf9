/*
 * Drives a PTZ camera's on-screen menu for the review UI: it shows and hides the menu, moves the
 * cursor, activates and steps through items, and reports which menu capabilities the camera has.
 * Each operation first gets the camera's menu manager through GetMenuManager and then makes one
 * call on it. Show and Hide also record the menu's visibility in the inherited PtzState map, which
 * IsMenuShown reads, and then publish an event inside the WorkItem. Access-denied SDK failures are
 * logged with the current user's name and rethrown as ReviewException. Other failures are logged
 * and rethrown unchanged.
 */
namespace Syravex.Video.Modules.Ptz.Services
{
    using System;
    using System.Diagnostics;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;                
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.VideoSolutions.Business.Common;

    public class PtzMenuService : PtzServiceBase, IPtzMenuService
    {             
        #region Service referance

        /// <summary>
        /// Backing field for the lazily resolved user service; it stays null until the property
        /// below is first read or assigned.
        /// </summary>
        private IUserInformationService   userImformationService;

        /// <summary>
        /// Used only to put the user name into access-denied log entries. The getter looks the
        /// service up in WorkItem.Services on first use and caches it, and the setter lets a caller
        /// supply one directly.
        /// </summary>
        public IUserInformationService UserImformationService
        {
            get
            {
                if (userImformationService == null)
                {
                    userImformationService = WorkItem.Services.Get<IUserInformationService>();
                }
                return userImformationService;
            }
            set
            {
                userImformationService = value;
            }
        }

        #endregion

        #region Implementation of IPtzMenuService

        /// <summary>
        /// Determines whether PTZ Menu is now shown or not.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns>
        /// 	<c>true</c> if the PTZ menu is now showing; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMenuShown(IReviewCamera camera)
        {
            // The Contains check comes first so the indexer is never read for an unknown camera. A
            // camera that PtzState does not track always reports false, whatever the device is
            // showing.
            return PtzState.Contains(camera) && (PtzState[camera].MenuState);
        }

        #region Methods

        /// <summary>
        /// Gets the supported capabilities.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns>Bit mask of supported capabilities.</returns>
        public ReviewPtzMenuCapabilities GetSupportedCapabilities(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                PtzMenuCapabilities supportedCapabilities = menuManager.GetSupportedCapabilities();

                // The value is converted by member name, not by number, so both enums must use the
                // same names. A combined value prints as "X, Y", and Enum.Parse turns that back
                // into the OR of the members named X and Y in the target enum. A name the target
                // lacks throws ArgumentException, which the catch below logs and rethrows.
                return (ReviewPtzMenuCapabilities)Enum.Parse(typeof(ReviewPtzMenuCapabilities), supportedCapabilities.ToString());
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                // A bare throw keeps the original stack trace, so callers see the SDK or parse
                // failure exactly as it happened.
                throw;
            }
        }

        /// <summary>
        /// Hides PTZ Camera Menu.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void Hide(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // Visibility is recorded only after the device call returns; if Hide throws,
                // PtzState keeps its previous value.
                menuManager.Hide();

                // Cameras missing from PtzState are not added here. For them the event below still
                // fires, but IsMenuShown keeps returning false.
                if (PtzState.Contains(camera))
                {
                    PtzState[camera].MenuState = false;
                }

                // The event fires after the state update, so a handler that calls IsMenuShown
                // already sees false.
                RaisePtzMenuHidden(camera);
            }
            catch (ClientSDKException clientSdkException)
            {
                // Access denied is the only SDK error given special handling. Show and Hide log it
                // as a camera-configuration permission failure, while the navigation methods log
                // it as a ptz-control failure.
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    // Reading UserImformationService here may resolve the service from the
                    // WorkItem for the first time.
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz camera configuration", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    // The message is set back to the SDK's own text after logging, so the
                    // ReviewException carries the SDK message and the user-name text stays in the
                    // log only.
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                // The wrap is thrown from inside a catch clause, so the general Exception handler
                // below does not catch it again. Callers therefore get a single ReviewException
                // holding the SDK exception.
                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Determines whether capability supported by camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="capabilities">Capabilities.</param>
        /// <returns><c>true</c> if the capability is supported; otherwise, <c>false</c>.</returns>
        public bool IsCapabilitySupported(IReviewCamera camera, ReviewPtzMenuCapabilities capabilities)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);

                // Converts from the review enum to the SDK enum by name, the reverse of
                // GetSupportedCapabilities. If the value matches no named member, ToString gives a
                // number, which Enum.Parse also accepts, so such values map across by their
                // numeric value.
                PtzMenuCapabilities requestedCapabilities = (PtzMenuCapabilities)Enum.Parse(typeof(PtzMenuCapabilities), capabilities.ToString());
                return menuManager.IsCapabilitySupported(requestedCapabilities);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Move menu cursor down.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void MoveDown(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // The move methods below change only the device's menu cursor. They never touch
                // PtzState and publish no event, so IsMenuShown is unaffected by navigation.
                menuManager.MoveDown();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    // Same access-denied handling as Hide, but logged as a ptz-control permission
                    // failure.
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// Move menu cursor left.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void MoveLeft(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // The same pattern as MoveDown, with only the manager call changed.
                menuManager.MoveLeft();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Move menu cursor right.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void MoveRight(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // The same pattern as MoveDown, with only the manager call changed.
                menuManager.MoveRight();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Move menu cursor up.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void MoveUp(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // The same pattern as MoveDown, with only the manager call changed.
                menuManager.MoveUp();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Move to the next menu item.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void Next(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // Steps to the next item through the manager. Like the move methods, it records no
                // local state.
                menuManager.Next();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Activates the currently selected menu item.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void Enter(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // Activates the selected item on the device. Any change to what the menu displays
                // is not reflected in PtzState.
                menuManager.Enter();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Moves menu one level up.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void Previous(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // Calls the manager's Previous. Its error handling matches the other navigation
                // methods.
                menuManager.Previous();
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz control", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Shows menu associated with a PTZ Camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void Show(IReviewCamera camera)
        {
            try
            {
                IPtzMenuManager menuManager = GetMenuManager(camera);
                // Mirrors Hide: the device call must succeed before PtzState is set to true and
                // PtzMenuShown is raised.
                menuManager.Show();

                if (PtzState.Contains(camera))
                {
                    // Only cameras already tracked in PtzState get their visibility recorded.
                    // Untracked cameras can show the menu, but IsMenuShown reports false for them.
                    PtzState[camera].MenuState = true;
                }

                RaisePtzMenuShown(camera);
            }
            catch (ClientSDKException clientSdkException)
            {
                string exceptionMessage = clientSdkException.Message;
                if (clientSdkException.HResult == ClientSDKErrors.AccessDenied)
                {
                    // Show shares Hide's camera-configuration wording, not the ptz-control wording
                    // used by navigation.
                    exceptionMessage = string.Format("Permission Manager: User= {0}, user didn't pass permission checks to ptz camera configuration", UserImformationService.UserName);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exceptionMessage);
                    exceptionMessage = clientSdkException.Message;
                }
                else
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, clientSdkException.ToString());

                throw new ReviewException(clientSdkException, exceptionMessage);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                throw;
            }
        }

        #endregion

        #endregion

        #region Utility functions

        /// <summary>
        /// Gets the menu manager.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <returns>menu manager for the camera.</returns>
        private IPtzMenuManager GetMenuManager(IReviewCamera camera)
        {
            // Asks the inherited helper for the camera's PTZ manager and returns its Menus, or
            // null when no manager comes back. A new lookup is made on every operation, and no
            // menu manager is cached in this class.
            IPtzManager ptzCameraManager = GetPtzManagerSync(camera);
            if (ptzCameraManager != null)
                return ptzCameraManager.Menus;

            return null;
        }

        /// <summary>
        /// Publishes on the "PtzMenuShown" topic with the camera as payload.
        /// PublicationScope.WorkItem limits delivery to subscribers registered in this service's
        /// WorkItem.
        /// </summary>
        private void RaisePtzMenuShown(IReviewCamera camera)
        {
            // The topic name is a string key, so a subscriber must use exactly "PtzMenuShown" to
            // receive this event.
            WorkItem.EventTopics["PtzMenuShown"].Fire(this, new EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Counterpart to RaisePtzMenuShown for the "PtzMenuHidden" topic. It is called only from
        /// Hide, after PtzState is updated.
        /// </summary>
        private void RaisePtzMenuHidden(IReviewCamera camera)
        {
            // The event uses the same WorkItem scope and payload as the shown event, so one
            // handler can tell which camera changed by reading EventArgs.Data.
            WorkItem.EventTopics["PtzMenuHidden"].Fire(this, new EventArgs<IReviewCamera>(camera), WorkItem, PublicationScope.WorkItem);
        }        

        #endregion

    }
}
