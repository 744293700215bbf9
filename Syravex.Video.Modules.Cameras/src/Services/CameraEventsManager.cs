/*
 * Bridges a camera's connection-state notifications from the camera manager into the work item's
 * global event broker. Subscribe and UnSubscribe accept only the topic
 * "CameraConnectionStateChanged". For that topic, each one translates the held review camera into
 * the business camera type through the work item's translator service, then fetches that camera's
 * events manager and attaches or detaches the handler. The handler finds the matching review
 * camera through the cameras manager service, copies the new state onto it, and republishes it
 * under the same topic name. The work item, camera manager and camera are set once in the
 * constructor and used by every step.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.VideoSolutions.Business.Common;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Cameras.Services
{
    public class CameraEventsManager : IReviewEventsManager
    {
        #region Fields
        private ICameraManager m_CameraManager;
        private IReviewCamera m_Camera;
        private WorkItem m_WorkItem;
        #endregion Fields

        #region Constructors
        public CameraEventsManager(WorkItem workItem, ICameraManager cameraManager, IReviewCamera camera)
        {
            m_WorkItem = workItem;
            m_Camera = camera;
            m_CameraManager = cameraManager;
        }
        #endregion Constructors

        #region IReviewEventsManager Members

        /// <summary>
        /// Any topic other than the one handled case throws a plain Exception that includes the
        /// topic, so callers must pass the exact string.
        /// </summary>
        public void Subscribe(string topic)
        {
            switch (topic)
            {
                case "CameraConnectionStateChanged":
                    SubscribeToConnectionStateChanged();
                    break;
                default:
                    string exceptionText = string.Format("Camera Service cannot subscribe to event {0}", topic);
                    throw new Exception(exceptionText);
            }
        }

        /// <summary>
        /// Rejects unknown topics in the same way as Subscribe.
        /// </summary>
        public void UnSubscribe(string topic)
        {
            switch (topic)
            {
                case "CameraConnectionStateChanged":
                    UnSubscribeToConnectionStateChanged();
                    break;
                default:
                    string exceptionText = string.Format("Camera Service cannot unsubscribe to event {0}", topic);
                    throw new Exception(exceptionText);
            }
        }

        #endregion

        #region Implementation

        private void SubscribeToConnectionStateChanged()
        {
            IEntityTranslatorService translatorService = m_WorkItem.Services.Get<IEntityTranslatorService>();

            // The camera manager looks up events managers by the business camera type, so the
            // review camera is translated first.
            Syravex.VideoSolutions.Business.Common.ICamera nevioCamera = translatorService.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(m_Camera);

            ICameraEventsManager eventsManager = m_CameraManager.GetEventsManager(nevioCamera);

            eventsManager.ConnectionStateChanged += new ConnectionStateChangedEventHandler(ConnectionStateChanged);
        }

        private void UnSubscribeToConnectionStateChanged()
        {
            IEntityTranslatorService translatorService = m_WorkItem.Services.Get<IEntityTranslatorService>();

            Syravex.VideoSolutions.Business.Common.ICamera nevioCamera = translatorService.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(m_Camera);

            ICameraEventsManager eventsManager = m_CameraManager.GetEventsManager(nevioCamera);

            // Removal works with a fresh delegate because delegates compare equal by target and
            // method; it only detaches a handler added by this same instance.
            eventsManager.ConnectionStateChanged -= new ConnectionStateChangedEventHandler(ConnectionStateChanged);
        }

        private void ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // should inform camera service to find this camera and change his condition
            ICamerasManagerService camerasManager = m_WorkItem.Services.Get<ICamerasManagerService>();
            // If no cameras manager service is registered, the notification is dropped without an
            // error.
            if (camerasManager != null)
            {
                // The sender is passed on as a string; a sender of any other type becomes null
                // here.
                IReviewCamera camera = camerasManager.GetCameraByResourceID(sender as string, e.CameraResourceID);
                ReviewCamera reviewCamera = camera as ReviewCamera;
                // A camera that isn't found, or isn't the concrete ReviewCamera, is ignored and no
                // event is fired.
                if (reviewCamera == null)
                {
                    return;
                }
                // Maps between the two ConnectionState enums by member name, so both must share
                // names, or Enum.Parse throws ArgumentException.
                reviewCamera.ConnectionState = (Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ConnectionState)Enum.Parse(typeof(Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ConnectionState), e.ConnectionState.ToString());

                FireCameraConnectionStateChanged(camera);
            }
        }

        private void FireCameraConnectionStateChanged(IReviewCamera camera)
        {
            EventTopic eventTopic = m_WorkItem.EventTopics["CameraConnectionStateChanged"];
            // Publishes globally with this manager as the publisher; subscribers get the updated
            // camera inside EventArgs<IReviewCamera>.
            eventTopic.Fire(this, new EventArgs<IReviewCamera>(camera), null, PublicationScope.Global);
        }


        #endregion Implementation

    }
}
