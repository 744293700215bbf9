/*
 * Defines a task that discovers one device manually and reports the outcome through two events,
 * plus the event-argument type those events carry. StartTask runs the discovery, by device-service
 * identifier when DeviceServiceRepresentative is set and by IP address and discovery info
 * otherwise. It stores the result in the shared map under Keys.ManualRegisterResult. EndTask must
 * run afterwards with the same map and reads that entry back. EndTask raises ManualAddEvent only
 * for a non-null result whose discovery error is Success, raises OnErrorEvent in every other case,
 * and then stops the performance wrapper that StartTask created.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Services.Common;
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    #region class ManualRegisterEventArgs

    /// <summary>
    /// Manual register items event arguments class.
    /// </summary>
    public class ManualRegisterEventArgs : EventArgs
    {
        /// <summary>
        /// Container of the devices meta data.
        /// </summary>
        public DeviceMetaDataSlim deviceMetaData;

        /// <summary>
        /// Relates to 'ManualRegisterTask.OnErrorEvent' event.
        /// </summary>
        public string reason;

        /// <summary>
        /// Manual register items event arguments class parameterized CTOR.
        /// </summary>
        /// <param name="deviceMetaData">Device meta data.</param>
        /// <param name="reason">Error reason.</param>
        public ManualRegisterEventArgs(DeviceMetaDataSlim deviceMetaData, string reason)
        {
            this.deviceMetaData = deviceMetaData;
            // A null reason becomes an empty string, so handlers can read reason without checking
            // for null.
            this.reason = reason ?? String.Empty;
        }
    }
    #endregion


    public class ManualRegisterTask : Task
    {
        #region Types

        /// <summary>
        /// Extended parameters keys (map).
        /// </summary>
        protected enum Keys
        {
            /// <summary>
            /// Manual registration result.
            /// </summary>
            ManualRegisterResult
        }

        #endregion


        #region Constants

        #endregion


        #region Public Events Handlers

        #endregion


        #region Members

        /// <summary>
        /// Represents the Logging system (for logging manipulations).
        /// </summary>
        protected IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Represents the perf & log of the manual discovery.
        /// </summary>
        protected Syravex.VideoSolutions.Services.Common.Diagnostics.Logging.PerfWrapper m_perfWrapper;

        /// <summary>
        /// Target address for IP-based discovery. In the identifier-based path StartTask overwrites
        /// it with the address reported by the discovered device.
        /// </summary>
        protected string m_ipAddress;
        private int m_ipAddressEnd;
        /// <summary>
        /// EndTask treats a null value here as "nothing was discovered". In that case it raises
        /// OnErrorEvent with no device data.
        /// </summary>
        private DiscoveryInfoSlim m_discoveryInfo;

        /// <summary>
        /// When this has a value, identifier-based discovery runs and takes precedence over
        /// IP-based discovery, even if discovery info is also set.
        /// </summary>
        private Guid? m_deviceServiceRep;

        #endregion

        #region EVENTS

        public event RenewSessionEventHandler ManualAddEvent;
        public event OnErrorEventHandler OnErrorEvent;
        #endregion EVENTS

        #region DELEGATES

        public delegate void RenewSessionEventHandler(object sender, ManualRegisterEventArgs e);
        public delegate void OnErrorEventHandler(object sender, ManualRegisterEventArgs e);
        #endregion DELEGATES

        #region Constructors


        #endregion


        #region Properties

        /// <summary>
        /// IP address of the device to discover.
        /// </summary>
        public string IpAddress
        {
            get { return m_ipAddress; }
            set { m_ipAddress = value; }
        }

        public int IpAddressEnd
        {
            get { return m_ipAddressEnd; }
            set { m_ipAddressEnd = value; }
        }

        public DiscoveryInfoSlim DiscoveryInfo
        {
            get { return m_discoveryInfo; }
            set { m_discoveryInfo = value; }
        }

        public Guid? DeviceServiceRepresentative
        {
            get { return m_deviceServiceRep; }
            set { m_deviceServiceRep = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When neither the identifier nor the discovery info is set, no discovery runs, no perf
        /// wrapper is created, and null is stored as the result. Hashtable.Add throws if the key is
        /// already present, so the map must not already hold a result from an earlier run.
        /// </summary>
        public override void StartTask(ref Hashtable map)
        {
            DeviceMetaDataSlim result = null;
            if (m_deviceServiceRep.HasValue)
            {
                m_perfWrapper = new Syravex.VideoSolutions.Services.Common.Diagnostics.Logging.PerfWrapper(m_logger, "manual unit discovery for device replacement", LogCategory.Comm);
                result = ServicesManager.GetInstance().ManualDiscoverDevice(m_deviceServiceRep.Value, true);
                if (result != null)
                {
                    // Taking the address and discovery info from the result lets EndTask pass its
                    // null check and build error arguments for this device.
                    m_ipAddress = result.Device.DeviceDiscoveryInfo.IPAddress;
                    m_discoveryInfo = result.Device.DeviceDiscoveryInfo;
                }
            }
            else if (m_discoveryInfo != null)
            {
                m_perfWrapper = new Syravex.VideoSolutions.Services.Common.Diagnostics.Logging.PerfWrapper(m_logger, "manual unit discovery", LogCategory.Comm);
                result = ServicesManager.GetInstance().ManualDiscoverDevice(m_ipAddress, m_discoveryInfo);
            }

            map.Add(Keys.ManualRegisterResult, result);
        }

        public override void EndTask(ref Hashtable map, Exception e)
        {
            // This branch also covers identifier-based discovery that returned null while no
            // discovery info had been set beforehand. Handlers then receive null device data and
            // an empty reason.
            if (m_discoveryInfo == null)
            {
                FireOnErrorEvent(null, null);
            }
            else if (e == null)
            {
                DeviceMetaDataSlim result = (DeviceMetaDataSlim)map[Keys.ManualRegisterResult];
                if (result != null && result.DiscoveryError == DiscoveryErrorEnum.Success)
                {
                    FireManualAddEvent(result);
                }
                else
                {
                    // When discovery returned nothing, metadata wrapping the known discovery info
                    // is built so that handlers still learn which device failed.
                    FireOnErrorEvent(result != null ? result : new DeviceMetaDataSlim(m_discoveryInfo));
                }
            }
            else
            {
                // An exception thrown by StartTask reaches EndTask as e, and its message becomes
                // the reported reason.
                FireOnErrorEvent(new DeviceMetaDataSlim(m_discoveryInfo), e.Message);
            }

            // The wrapper is null when StartTask ran neither discovery path.
            if (m_perfWrapper != null)
                m_perfWrapper.Stop();
        }

        #endregion

        #region Private Methods

        private void FireManualAddEvent(DeviceMetaDataSlim result)
        {
            // The delegate is copied to a local first, so a handler unsubscribing between the null
            // check and the call cannot make the call fail on null.
            ManualRegisterTask.RenewSessionEventHandler RenewSessionEvent = this.ManualAddEvent;
            if (RenewSessionEvent != null)
            {
                ManualRegisterEventArgs e = new ManualRegisterEventArgs(result, null);
                // For a multicast delegate, Target is the target of the last handler. If that
                // target is, for example, a Windows Forms control that requires invoking, Invoke
                // runs every handler synchronously on that control's thread.
                System.ComponentModel.ISynchronizeInvoke syncInvoke = RenewSessionEvent.Target as System.ComponentModel.ISynchronizeInvoke;
                // Handler exceptions are caught here, so a failing handler does not stop EndTask
                // from stopping the perf wrapper.
                try
                {
                    if (syncInvoke != null && syncInvoke.InvokeRequired)
                        syncInvoke.Invoke(RenewSessionEvent, new object[] { this, e });
                    else
                        RenewSessionEvent(this, e);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Uses the same copy-then-marshal pattern as FireManualAddEvent. A null reason reaches
        /// handlers as an empty string through the event-args constructor.
        /// </summary>
        private void FireOnErrorEvent(DeviceMetaDataSlim result, string reason = null)
        {
            ManualRegisterTask.OnErrorEventHandler OnErrorEvent = this.OnErrorEvent;
            if (OnErrorEvent != null)
            {
                ManualRegisterEventArgs e = new ManualRegisterEventArgs(result, reason);
                System.ComponentModel.ISynchronizeInvoke syncInvoke = OnErrorEvent.Target as System.ComponentModel.ISynchronizeInvoke;
                try
                {
                    if (syncInvoke != null && syncInvoke.InvokeRequired)
                        syncInvoke.Invoke(OnErrorEvent, new object[] { this, e });
                    else
                        OnErrorEvent(this, e);
                }
                catch (Exception) { }
            }
        }
        #endregion

    }

}
