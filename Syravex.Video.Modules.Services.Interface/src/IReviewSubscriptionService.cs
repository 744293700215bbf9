/*
 * Declares a sessionful duplex WCF contract. A client logs in with a username and password or with
 * a Credentials object, then subscribes to events by operation name or by EventTopics value, and
 * receives them through IReviewSubscriptionServiceCallback on the same channel. Either login call
 * may open the session, Logout ends it, and subscription calls are valid only in between. Every
 * callback is one-way, so the service never waits for the client to handle an event.
 */
using System;

using System.ServiceModel;

namespace Syravex.Video.Modules.Services.Interface
{
    /// <summary>
    /// CallbackContract ties the callback interface to this contract, so the client must connect
    /// through a duplex channel that hosts an implementation of it.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IReviewSubscriptionServiceCallback), SessionMode = SessionMode.Required, Namespace = "http://schemas.syravex.com/ReviewSubscription/" )]
    public interface IReviewSubscriptionService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void Login(String username, String password);

        /// <summary>
        /// This is also marked initiating, so a session can start with either this or Login.
        /// Subscribe and the other non-initiating calls cannot be the first call.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void LoginWithCredentials(Credentials credentials);

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Logout();

        /// <summary>
        /// No address is passed here, unlike the interoperable contract, because events return on
        /// the caller's own callback channel. SubscribeEventTopic takes the same request as an
        /// EventTopics value instead of a string.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Subscribe(String eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void Unsubscribe(String eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void SubscribeEventTopic(Data.EventTopics eventOperation);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void UnsubscribeEventTopic(Data.EventTopics eventOperation);
    }

    /// <summary>
    /// ServiceKnownType makes the serializer call KnownTypesHelper.GetKnownTypes for extra types
    /// that callback arguments may carry beyond their declared types.
    /// </summary>
    [ServiceKnownType("GetKnownTypes", typeof(Data.KnownTypesHelper))]
    public interface IReviewSubscriptionServiceCallback
    {
        /// <summary>
        /// One-way: the call returns as soon as the message is sent. No reply or fault comes back
        /// to the service.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnTileClosed(Data.TileEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnTileOpened(Data.TileEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnTileSelectedChanged(Data.TileEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnLayoutChanged(Data.LayoutInfo args);

        /// <summary>
        /// Many callbacks below share TaskChangedEventInfo as their argument type, so the operation
        /// that was called, not the argument, tells which task area changed.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnLiveTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnRecordedTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnVideoDisplayTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnCamerasTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnAlarmsTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnTourTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnBookmarkTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnMapTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnMonitorTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnExportTaskChanged(Data.TaskChangedEventInfo args);

        /// <summary>
        /// Unlike the other callbacks, this one carries two arguments: the player tile and the
        /// mouse event details.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnPlayerMouseClicked(Data.PlayerTileInfo info, Data.MouseEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnApplicationStatusChanged(Data.ApplicationStatusChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnApplicationLoadingProgressChanged(Data.ApplicationLoadingProgressChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnTrackingTaskChanged(Data.TaskChangedEventInfo args);
        
        /// <summary>
        /// This passes the new workspace ID itself rather than an event-info object.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnWorskapceViewChanged(Data.ReviewWorkspaceID newView);

        /// <summary>
        /// This and the image, incident and tracking-session request callbacks all take a
        /// TileAttachmanetInfo.
        /// </summary>
        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnAttachVideoRequested(Data.TileAttachmanetInfo info);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnAttachPlayerImageRequested(Data.TileAttachmanetInfo info);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnAddSiteTaskChanged(Data.TaskChangedEventInfo args);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnCreateIncidentRequested(Data.TileAttachmanetInfo info);

        [OperationContract(IsOneWay = true, IsTerminating = false)]
        void OnStartTrackingSessionRequested(Data.TileAttachmanetInfo info);
    }
}
