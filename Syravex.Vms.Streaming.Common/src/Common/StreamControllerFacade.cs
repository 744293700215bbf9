/*
 * Wraps an initialized adaptor stream controller and exposes it both to the client and to the
 * streaming service. Create runs the controller's initialization and reports the facade or the
 * exception through a callback. Start, Stop, IFrame requests, Connect and closing go through a
 * private Context object, while the stream properties are read straight from the controller. A
 * lock-protected closed flag makes sure the controller is stopped and closed only once, and an
 * online flag follows the device's connection state.
 */
namespace Syravex.Vms.Streaming.Common
{
    using System;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;
    using Syravex.VideoSolutions;
    using Syravex.VideoSolutions.General;
    using Syravex.Vms.Streaming.Adaptors.Common;
    using Syravex.Vms.Streaming.Management.Common;

    /// <summary>
    /// The streaming creation process: it takes a stream controller as
    /// IInitializableStreamController (an adaptor's controller), initializes it, and hands it on to
    /// the client as IStreamController (and to the streaming service as IStreamControllerManagement).
    /// Client calls go through the facade's context (IStreamControllerFacadeContext).
    /// </summary>
    public sealed class StreamControllerFacade : IStreamController, IStreamControllerManagement
    {
        private readonly IStreamControllerFacadeContext m_context;
        private readonly IInitializableStreamController m_controller;
        private readonly object m_lock = new object();
        /// <summary>
        /// Set once, under m_lock, by the first close of either kind and never cleared.
        /// </summary>
        private bool m_closed;
        /// <summary>
        /// Starts as true and changes only through HandleOnDeviceStateChanged.
        /// </summary>
        private bool m_online = true;

        /// <summary>
        /// Private, so a facade exists only for a controller whose Initialize has returned without
        /// throwing.
        /// </summary>
        private StreamControllerFacade(IInitializableStreamController controller)
        {
            m_controller = controller;
            m_context = new Context(this);
        }

        /// <summary>
        /// Initializes the controller for the given stream and reports the result to completed:
        /// the facade on success, the exception on failure.
        /// </summary>
        public static void Create(IInitializableStreamController controller, StreamId streamId, StreamingConfig streamingConfig,
                                  ETransmissionMode preferredTransmissionMode, StreamDestination destination, Site site,
                                  CreateCompletedDelegate completed)
        {
            // Null arguments throw here; every other path calls completed exactly once, with
            // either the facade or the exception.
            if (controller == null) throw new ArgumentNullException("controller");
            if (completed == null) throw new ArgumentNullException("completed");

            StreamControllerFacade facade;
            try
            {
                controller.Initialize(streamId, streamingConfig, preferredTransmissionMode, destination, site);
                facade = new StreamControllerFacade(controller);
            }
            catch (Exception e)
            {
                completed(streamId, null, e);
                return;
            }

            // completed is called outside the try block, so an exception thrown by the callback on
            // success is not caught and reported to that same callback a second time as a failed
            // creation.
            completed(streamId, facade, null);
        }

        #region IStreamController

        public void Start() { m_context.HandleStart(); }
        public void Stop() { m_context.HandleStop(); }
        public void RequestIFrame() { m_context.HandleRequestIFrame(); }
        /// <summary>
        /// A client Close always stops the controller before closing it.
        /// </summary>
        public void Close() { m_context.HandleClose(true); }

        /// <summary>
        /// These members read the controller directly and do not check whether the facade has been
        /// closed.
        /// </summary>
        public Guid DeviceGuid { get { return m_controller.DeviceGuid; } }
        public string Transport { get { return m_controller.Transport; } }
        public ECompression Compression { get { return m_controller.Compression; } }
        public ETransmissionMode TransmissionMode { get { return m_controller.TransmissionMode; } }
        public StreamDestination Destination { get { return m_controller.Destination; } }
        public IPAddress SenderIpAddress { get { return m_controller.SenderIpAddress; } }

        public bool IsStreamConsumer() { return m_controller.IsStreamConsumer(); }
        public IStreamConsumer Consumer { get { return m_controller.Consumer; } }
        public bool IsSerialPort() { return m_controller.IsSerialPort(); }
        public ISerialPortDataConsumer SerialDataConsumer { get { return m_controller.SerialDataConsumer; } }
        public bool RequiresConnect() { return m_context.RequiresConnect(); }
        public IPinCaptureObject Connect(StreamControllerConnectParams @params) { return (IPinCaptureObject)m_context.HandleConnect(@params); }

        public bool IsOnline()
        {
            // Offline once closed, or once the device last reported a state other than Online;
            // before any report, an open facade counts as online.
            lock (m_lock) return m_online && !m_closed;
        }

        #endregion

        #region IStreamControllerManagement

        /// <summary>
        /// Reachable while the controller is not closed; a closed one throws, as an unreachable
        /// remote controller does.
        /// </summary>
        public bool IsReachable()
        {
            // The lock only guards the read of m_closed; a closed facade throws
            // ObjectDisposedException, and an open one is always reachable.
            lock (m_lock)
            {
                if (m_closed) throw new ObjectDisposedException("StreamControllerFacade");
            }
            return true;
        }

        public void Close(ECloseReason eCloseReason)
        {
            bool wait;
            // The close reason is not used by this context, and the wait flag is always false, so
            // the caller is never told to wait for a free notification.
            m_context.HandleForceClose(eCloseReason, true, out wait);
        }

        public void StreamFreed() { m_context.HandleStreamFreed(); }

        public void ReservationCompleted(ReservationCompletedArgs reservationCompletedEventArgs)
        {
            m_context.HandleReservationCompleted(reservationCompletedEventArgs);
        }

        #endregion

        /// <summary>
        /// Carries the client's calls to the initialized controller.
        /// </summary>
        private sealed class Context : IStreamControllerFacadeContext
        {
            private readonly StreamControllerFacade m_facade;

            public Context(StreamControllerFacade facade) { m_facade = facade; }

            /// <summary>
            /// Reads the facade's controller each time, so the context holds no controller
            /// reference of its own.
            /// </summary>
            private IInitializableStreamController Controller { get { return m_facade.m_controller; } }

            public bool RequiresConnect() { return Controller.RequiresConnect(); }
            /// <summary>
            /// Reservation results and stream-freed notifications are accepted and ignored.
            /// </summary>
            public void HandleReservationCompleted(ReservationCompletedArgs args) { }
            /// <summary>
            /// The controller is started with a null argument.
            /// </summary>
            public void HandleStart() { Controller.Start(null); }
            public void HandleStop() { Controller.Stop(); }
            public void HandleRequestIFrame() { Controller.RequestIFrame(); }
            public object HandleConnect(StreamControllerConnectParams @params) { return Controller.Connect(@params); }

            public void HandleClose(bool doStop)
            {
                // The check and the set happen under one lock, so only the first close, of either
                // kind, reaches the controller; every later close returns at once.
                lock (m_facade.m_lock)
                {
                    if (m_facade.m_closed) return;
                    m_facade.m_closed = true;
                }
                // Stop and Close run after the lock is released, so calls such as IsOnline are not
                // blocked while the controller shuts down.
                if (doStop) Controller.Stop();
                Controller.Close();
            }

            public void HandleForceClose(ECloseReason closeReason, bool doStop, out bool needToWaitForFreeNotification)
            {
                HandleClose(doStop);
                needToWaitForFreeNotification = false;
            }

            public void HandleStreamFreed() { }

            public void HandleOnDeviceStateChanged(EConnectionState connectionState)
            {
                // Any state other than Online marks the facade offline; a later Online state marks
                // it online again.
                lock (m_facade.m_lock) m_facade.m_online = connectionState == EConnectionState.Online;
            }
        }
    }
}
