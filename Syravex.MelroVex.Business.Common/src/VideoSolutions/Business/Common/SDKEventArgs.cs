using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// Whether a site's camera is reached by its recorder.
    /// </summary>
    public enum CameraConnectionStates
    {
        Connected,
        Disconnected
    }

    /// <summary>
    /// Tells which properties of a camera have changed.
    /// </summary>
    public class CameraChangedEventArgs : EventArgs
    {
        private readonly ICamera m_camera;
        private readonly IList<string> m_changedProperties;

        /// <summary>
        /// Carries the camera as it now is and the names of its properties that changed.
        /// </summary>
        public CameraChangedEventArgs(ICamera camera, IList<string> changedProperties)
        {
            m_camera = camera;
            m_changedProperties = changedProperties;
        }

        /// <summary>
        /// The camera, with its new values.
        /// </summary>
        public ICamera Camera
        {
            get { return m_camera; }
        }

        /// <summary>
        /// Names of the camera properties that changed (e.g. "Name", "ConnectionState").
        /// </summary>
        public IList<string> ChangedProperties
        {
            get { return m_changedProperties; }
        }
    }

    /// <summary>
    /// Tells that a camera's connection state changed.
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        private readonly string m_cameraResourceID;
        private readonly CameraConnectionStates m_connectionState;

        /// <summary>
        /// Carries the camera and its new state.
        /// </summary>
        public ConnectionStateChangedEventArgs(string cameraResourceID, CameraConnectionStates connectionState)
        {
            m_cameraResourceID = cameraResourceID;
            m_connectionState = connectionState;
        }

        /// <summary>Resource id of the camera.</summary>
        public string CameraResourceID
        {
            get { return m_cameraResourceID; }
        }

        /// <summary>The camera's new connection state.</summary>
        public CameraConnectionStates ConnectionState
        {
            get { return m_connectionState; }
        }
    }

    /// <summary>Raised when an export job's status changes.</summary>
    public class ExportJobStatusEventArgs : EventArgs
    {
        private readonly IExportJobStatus m_exportJobStatus;

        /// <summary>Carries the job's new status.</summary>
        public ExportJobStatusEventArgs(IExportJobStatus exportJobStatus)
        {
            m_exportJobStatus = exportJobStatus;
        }

        /// <summary>The job's new status.</summary>
        public IExportJobStatus ExportJobStatus
        {
            get { return m_exportJobStatus; }
        }
    }

    /// <summary>Raised when an export job is deleted.</summary>
    public class ExportJobDeletedEventArgs : EventArgs
    {
    }

    /// <summary>Raised when activity is detected.</summary>
    public class ActivityDetectedEventArgs : EventArgs
    {
    }

    /// <summary>Raised with an activity summary.</summary>
    public class ActivitySummaryEventArgs : EventArgs
    {
    }

    /// <summary>Raised when an alarm is added or updated.</summary>
    public class AlarmEventArgs : EventArgs
    {
    }

    /// <summary>Raised when an alarm is deleted.</summary>
    public class AlarmDeletedEventArgs : EventArgs
    {
    }

    /// <summary>Raised when an asynchronous call completes.</summary>
    public class AsyncCallCompletedEventArgs : EventArgs
    {
    }

    /// <summary>Raised when data changes.</summary>
    public class DataChangedEventArgs : EventArgs
    {
    }

    /// <summary>Raised by a generic extension plugin.</summary>
    public class GenericExtensionPluginEventArgs : EventArgs
    {
    }

    /// <summary>Raised when a health-check alert is added.</summary>
    public class HealthCheckAlertEventArgs : EventArgs
    {
    }

    /// <summary>Raised when health-check alerts are acknowledged.</summary>
    public class HealthCheckAlertsAcknowledgedEventArgs : EventArgs
    {
    }

    /// <summary>Raised when the state of health-check alerts changes.</summary>
    public class HealthCheckAlertsStateChangedEventArgs : EventArgs
    {
    }
}
