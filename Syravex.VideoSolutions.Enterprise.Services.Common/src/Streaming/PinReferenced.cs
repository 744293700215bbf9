/*
 * Wraps one IPin so that several holders can share it. A reference count decides when the wrapped
 * pin is really stopped, disconnected and disposed. A small state machine (Created, Initialized,
 * Connected, Started) lets repeated Initialize, Connect, Start, Stop and Disconnect calls from
 * extra holders succeed without driving the wrapped pin again. Most members take m_pinLock through
 * EnterLock with a 30-second timeout, check that the wrapped pin has not been released, forward
 * the call, and publish then rethrow any exception. When the lock cannot be taken they return a
 * default value instead of forwarding. Optional capabilities such as capture, diagnostics and
 * monitoring are found by casting the wrapped pin, and a warning is logged when one is missing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Services.Common;
using System.Threading;

namespace Syravex.VideoSolutions.Enterprise.Services.Common.Streaming
{
	/// <summary>
	/// An IPin Implementation that adds referenceCounting and common initialization on top of another IPin implementation.
	/// With PinReferenced, a Pin can be used by more than one receiver and/or a receiver can have more than one Pin with the same PinId.
	/// </summary>
	/// <seealso cref="Pin"/>
	[Serializable]
	public class PinReferenced : SyravexMarshalByRefObject, IPin, IPinCaptureObjectContainer, IDiagnosticProvider, IMonitoringState, Syravex.VideoSolutions.Services.Common.IMonitoringPublisher, IReferenceCount
	{
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
		/// <summary>
		/// Guards m_pinReferenced, m_state and ReferenceCount. The same thread may enter it again,
		/// which Release relies on when it calls Stop and Disconnect while already holding it.
		/// </summary>
		private readonly object m_pinLock = new object ();

		/// <summary>
		/// The wrapped pin. The final Release sets it to null, after which
		/// CheckPinReferencedValidity makes every member that calls it throw
		/// ObjectDisposedException.
		/// </summary>
		private IPin m_pinReferenced;
		/// <summary>
		/// Starts as Created, the enum's first value. It only advances when the wrapped pin returns
		/// Ok, so a failed call leaves it unchanged and the step can be retried.
		/// </summary>
		private PinState m_state;
		/// <summary>
		/// Counter touched only by the DeviceStart and DeviceStop getters, and read outside the
		/// lock.
		/// </summary>
		private int m_startCount;

		/// <summary>
		/// Placeholder that stays in place until the constructor or a successful Initialize copies
		/// the names from a wrapped Pin. These values appear in every log message of this class.
		/// </summary>
		private string m_serviceFriendlyName = "N/A";
		private string m_serviceUniqueID = "N/A";

		/// <summary>
		/// Ordered lifecycle: Initialize moves Created to Initialized, Connect moves it to
		/// Connected, and Start to Started. Stop steps back to Connected and Disconnect back to
		/// Initialized.
		/// </summary>
		private enum PinState
		{
			Created,
			Initialized,
			Connected,
			Started,
		}

        /// <summary>
        /// Initializes a new instance of the PinReferenced class.
        /// </summary>
        /// <param name="pinToReference">The IPin come from the channel\transport</param>
        public PinReferenced(IPin pinToReference)
		{
			if (pinToReference == null)
			{
                s_logger.SystemLogger.Error("IPin to reference can't be null.");
				throw new ArgumentNullException("pinToReference");
			}

			m_pinReferenced = pinToReference;
			// The wrapped pin's termination requests are re-raised through
			// PinRequestingTermination with this wrapper as sender. Release removes the handler
			// when the last reference goes.
			m_pinReferenced.OnPinRequestingTermination += PinRequestingTermination;
			// The creator holds the first reference, so ReferenceCount is 1 after construction and
			// the first Release without an AddRef is the one that tears the wrapped pin down.
			ReferenceCount++;

			// Names are copied only from a concrete Pin, so other IPin implementations keep the
			// N/A placeholders. Initialize copies them again after it succeeds.
			Pin pin = m_pinReferenced as Pin;
			if (null != pin)
			{
				ServiceFriendlyName = pin.ServiceFriendlyName;
				ServiceUniqueID = pin.ServiceUniqueID;
			}
		}

        /// <summary>
        /// Gets the reference count.
        /// </summary>
        public int ReferenceCount { get; private set; }

        /// <summary>
        /// Gets or sets the service FriendlyName.
        /// </summary>
        public string ServiceFriendlyName
		{
			get { return m_serviceFriendlyName; }
			set { m_serviceFriendlyName = value; }
		}

        /// <summary>
        /// Gets or sets the service UniqueID.
        /// </summary>
        public string ServiceUniqueID
		{
			get { return m_serviceUniqueID; }
			set { m_serviceUniqueID = value; }
		}

		#region Pin Implementation

		/// <summary>
		/// Gets the Id.
		/// </summary>
		public Guid Id
		{
			get
			{
				// Pattern shared by the forwarding members: if the 30-second lock attempt fails,
				// the try block is skipped and the property returns a default (here Guid.Empty)
				// instead of throwing.
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.Id;
					}
					catch (Exception ex)
					{
						// Exceptions, including the ObjectDisposedException raised after the final
						// Release, are published and then rethrown unchanged to the caller.
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return Guid.Empty;	// teardown
			}
		}

		/// <summary>
		/// Gets the StreamType.
		/// </summary>
		public StreamType StreamType
		{
			get
			{
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.StreamType;
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}
				// null covers the lock-timeout case, as in the other reference-typed properties;
				// Direction and ConnectionTimeout return 0 instead.
				return null;	// teardown
			}
		}

		/// <summary>
		/// Gets the DataTransport.
		/// </summary>
		public DataTransport DataTransport
		{
			get
			{
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.DataTransport;
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return null;	// teardown
			}
		}

		/// <summary>
		/// Gets the Direction.
		/// </summary>
		public int Direction
		{
			get
			{
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.Direction;
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return 0;	// teardown
			}
		}

		/// <summary>
		/// Gets the ConnectionTimeout.
		/// </summary>
		public int ConnectionTimeout
		{
			get
			{
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.ConnectionTimeout;
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return 0;	// teardown
			}
		}

		/// <summary>
		/// Gets the LocalConnectionInfo.
	    /// </summary>
		public Hashtable LocalConnectionInfo
		{
			get
			{
				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();
						return m_pinReferenced.LocalConnectionInfo;
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return null;	// teardown
			}
		}

		/// <summary>
		/// RequestIFrame().
		/// </summary>
		public bool RequestIFrame()
		{
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();
					return m_pinReferenced.RequestIFrame();
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			// A lock timeout reports false, the same value as a refused I-frame request from the
			// wrapped pin, so callers see no difference between the two.
			return false;	// teardown
		}

		#endregion // Pin Implementation

		#region IPinCaptureObjectContainer Implementation

		/// <summary>
		/// IPinCaptureObjectContainer.CaptureObject
		/// </summary>
		public IPinCaptureObject CaptureObject
		{
			get
			{
				// Stays null both when the lock times out and when the wrapped pin does not
				// implement IPinCaptureObjectContainer. Only the second case gets the warning
				// below.
				IPinCaptureObject retVal = null;

				if (EnterLock (m_pinLock))
				{
					try
					{
						CheckPinReferencedValidity ();

						IPinCaptureObjectContainer captureContainer = m_pinReferenced as IPinCaptureObjectContainer;
						if (captureContainer != null)
						{
							retVal = captureContainer.CaptureObject;
						}
						else
						{
                            s_logger.SystemLogger.Warn(string.Format("IPinCaptureObject::CaptureObject: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
						}
					}
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
						throw;
					}
					finally
					{
						ExitLock (m_pinLock);
					}
				}

				return retVal;
			}
		}

		#endregion // IPinCaptureObjectContainer Implementation

		#region IDiagnosticProvider Implementation

		/// <summary>
		/// IDiagnosticProvider.GetSupportedDiagnostics()
		/// </summary>
		/// <returns></returns>
		public PropertyBag GetSupportedDiagnostics()
		{
			PropertyBag retVal = null;

			try
			{
                // Diagnostics wait only 2 seconds and call Monitor directly instead of EnterLock.
                // A busy pin therefore yields a logged warning and a null bag instead of a
                // 30-second stall.
                if (Monitor.TryEnter(m_pinLock, TimeSpan.FromSeconds(2)))
				{
					try
					{
						CheckPinReferencedValidity ();

						IDiagnosticProvider diagnostics = m_pinReferenced as IDiagnosticProvider;
						if (diagnostics != null)
						{
							retVal = diagnostics.GetSupportedDiagnostics();
						}
						else
						{
							s_logger.SystemLogger.Warn(string.Format("IDiagnosticProvider::GetSupportedDiagnostics: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
						}
					}
					finally
					{
                        Monitor.Exit(m_pinLock);
					}
				}
				else
				{
					s_logger.SystemLogger.Warn(string.Format("IDiagnosticProvider::GetSupportedDiagnostics: timed out for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
				}
			}
			catch (Exception ex)
			{
				// This outer catch sees exceptions from CheckPinReferencedValidity and the wrapped
				// provider only after the inner finally has already released the lock.
				ExceptionManager.Publish(ex);
				throw;
			}

			return retVal;
		}

		/// <summary>
		/// IDiagnosticProvider.GetDiagnostics()
		/// </summary>
		/// <param name="diagnosticNames"></param>
		/// <returns></returns>
		public PropertyBag GetDiagnostics(StringList diagnosticNames)
		{
			PropertyBag retVal = null;

			try
			{
                // Same 2-second limit as GetSupportedDiagnostics. diagnosticNames is passed
                // through unchanged to the wrapped provider.
                if (Monitor.TryEnter(m_pinLock, TimeSpan.FromSeconds(2)))
				{
					try
					{
						CheckPinReferencedValidity ();

						IDiagnosticProvider diagnostics = m_pinReferenced as IDiagnosticProvider;
						if (diagnostics != null)
						{
							retVal = diagnostics.GetDiagnostics(diagnosticNames);
						}
						else
						{
                            s_logger.SystemLogger.Warn(string.Format("IDiagnosticProvider::GetDiagnostics: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
						}
					}
					finally
					{
                        Monitor.Exit(m_pinLock);
					}
				}
				else
				{
                    s_logger.SystemLogger.Warn(string.Format("IDiagnosticProvider::GetDiagnostics: timed out for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.Publish(ex);
				throw;
			}

			return retVal;
		}
        #endregion // IDiagnosticProvider Implementation

        #region IMonitoringState

        /// <summary>
        /// IMonitoringState.ReportStatus()
        /// </summary>
        /// <param name="state"></param>
        public void ReportStatus(Syravex.VideoSolutions.Services.Common.MonitoringState state)
        {
            ReportStatus(state, String.Empty);
        }

        /// <summary>
        /// IMonitoringState.ReportStatus()
        /// </summary>
        /// <param name="state"></param>
        /// <param name="additionalInformation"></param>
        public void ReportStatus(Syravex.VideoSolutions.Services.Common.MonitoringState state, String additionalInformation)
        {
            // Unlike the lifecycle methods, this forwards at any reference count. A lock timeout
            // drops the report, and no return value signals it.
            if (EnterLock(m_pinLock))
            {
                try
                {
                    CheckPinReferencedValidity();
                    IMonitoringState iMonitoringState = m_pinReferenced as IMonitoringState;
                    if (iMonitoringState != null)
                    {
                        iMonitoringState.ReportStatus(state, additionalInformation);
                    }
                    else
                    {
                        s_logger.SystemLogger.Warn(string.Format("IMonitoringState: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
                    }
                }
                catch (Exception ex)
                {
                    ExceptionManager.Publish(ex);
                    throw;
                }
                finally
                {
                    ExitLock(m_pinLock);
                }
            }
        }
        #endregion // IMonitoringState

        #region IMonitoringPublisher
        /// <summary>
        /// IMonitoringPublisher.Initialize()
        /// </summary>
        /// <param name="monitoringInformation">The IMonitoringInformation.</param>
        public void Initialize(Syravex.VideoSolutions.Services.Common.IMonitoringInformation monitoringInformation)
        {
            if (EnterLock(m_pinLock))
            {
                try
                {
                    CheckPinReferencedValidity();
                    // Forwards only when exactly one reference exists. With ReferenceCount 2 the
                    // call returns without touching the wrapped pin and without logging.
                    if (ReferenceCount == 1)
                    {
                        Syravex.VideoSolutions.Services.Common.IMonitoringPublisher iMonitoringPublisher = m_pinReferenced as Syravex.VideoSolutions.Services.Common.IMonitoringPublisher;
                        if (iMonitoringPublisher != null)
                        {
                            iMonitoringPublisher.Initialize(monitoringInformation);
                        }
                        else
                        {
                            s_logger.SystemLogger.Warn(string.Format("IMonitoringPublisher::Initialize: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionManager.Publish(ex);
                    throw;
                }
                finally
                {
                    ExitLock(m_pinLock);
                }
            }
        }

        /// <summary>
        /// IMonitoringPublisher.Shutdown()
        /// </summary>
        /// <param name="monitoringInformation">The IMonitoringInformation.</param>
        public void Shutdown(Syravex.VideoSolutions.Services.Common.IMonitoringInformation monitoringInformation)
        {
            if (EnterLock(m_pinLock))
            {
                try
                {
                    CheckPinReferencedValidity();
                    // Same rule as Initialize: the shutdown reaches the wrapped publisher only
                    // when ReferenceCount is 1, for example after the other holders have called
                    // Release.
                    if (ReferenceCount == 1)
                    {
                        Syravex.VideoSolutions.Services.Common.IMonitoringPublisher iMonitoringPublisher = m_pinReferenced as Syravex.VideoSolutions.Services.Common.IMonitoringPublisher;
                        if (iMonitoringPublisher != null)
                        {
                            iMonitoringPublisher.Shutdown(monitoringInformation);
                        }
                        else
                        {
                            s_logger.SystemLogger.Warn(string.Format("IMonitoringPublisher::Shutdown: not supported for this pin (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionManager.Publish(ex);
                    throw;
                }
                finally
                {
                    ExitLock(m_pinLock);
                }
            }
        }

        #endregion

        /// <summary>
		/// To initialize the flow. This should be done before issuing a connect.
		/// </summary>
        /// <param name="connectionInfo">The connection info.</param>
		/// <returns>PinErrorCodes.</returns>
		public PinErrorCodes Initialize(Hashtable connectionInfo)
		{
			// Error is the result when EnterLock times out, since the body never runs; PinLog then
			// logs it as a warning.
			PinErrorCodes pinErrorCode = PinErrorCodes.Error;
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					// Only an Initialize from Created reaches the wrapped pin; the branches below
					// give the result for a pin that has already moved on.
					if (m_state == PinState.Created)
					{
                        if (s_logger.SystemLogger.IsDebugEnabled)
                        {
                            s_logger.SystemLogger.Debug(string.Format("Pin initializing (count={0}).", ReferenceCount));
                        }

						pinErrorCode = m_pinReferenced.Initialize(connectionInfo);
						if (pinErrorCode == PinErrorCodes.Ok)
						{
							m_state = PinState.Initialized;

							// Service names are read again from the wrapped Pin after a successful
							// initialize, so later log lines carry its current values.
							Pin pin = m_pinReferenced as Pin;
							if (null != pin)
							{
								ServiceFriendlyName = pin.ServiceFriendlyName;
								ServiceUniqueID = pin.ServiceUniqueID;
							}

							// Fire "Initialized" event
							Pin pinToNotify = m_pinReferenced as Pin;
							if (pinToNotify != null)
							{
								pinToNotify.InitializedEvent();
							}
						}
					}
					else 
						if ((ReferenceCount > 1 &&
						 (m_state == PinState.Connected || m_state == PinState.Started))
							|| (m_state == PinState.Initialized))
					{
						//if pin already initialized or connected return ok
						pinErrorCode = PinErrorCodes.Ok;
					}
					else
					{
						// Reached when ReferenceCount is 1 and the pin is Connected or Started, so
						// a sole holder that initializes a live pin again is refused. Example:
						// count 1 and Started gives WrongState, while count 2 and Started gives
						// Ok.
						pinErrorCode = PinErrorCodes.WrongState;
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			PinLog ("Initialize",pinErrorCode);

			return pinErrorCode;
		}

		/// <summary>
		/// Used to connect data stream with this pin. Typically tell the hardware (camera or encoder) to send the data.
		/// </summary>
        /// <param name="remotePin">The remote pin.</param>
		/// <returns>PinErrorCodes.</returns>
		public PinErrorCodes Connect(IPin remotePin)
		{
			PinErrorCodes pinErrorCode = PinErrorCodes.Error;
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					// Connect only reaches the wrapped pin from Initialized. From Created it falls
					// through to WrongState, so Initialize must succeed first.
					if (m_state == PinState.Initialized)
					{
						pinErrorCode = m_pinReferenced.Connect(remotePin);
						if (pinErrorCode == PinErrorCodes.Ok)
						{
							m_state = PinState.Connected;
						}
					}
					else if ((ReferenceCount > 1 && m_state == PinState.Started) ||
						(m_state == PinState.Connected))
					{
						//if pin already connected return ok
						pinErrorCode = PinErrorCodes.Ok;
					}
					else
					{
						// WrongState covers Created, and Started with ReferenceCount 1. With count
						// 2 and Started, an extra holder's Connect returns Ok without touching the
						// wrapped pin.
						pinErrorCode = PinErrorCodes.WrongState;
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			PinLog ("Connect",pinErrorCode);

			return pinErrorCode;
		}

        /// <summary>
        /// Used to disconnect Pin connected transport.
        /// </summary>
        ///<param name="remotePin">The remote pin.</param>
		public PinErrorCodes Disconnect(IPin remotePin)
		{
			PinErrorCodes pinErrorCode = PinErrorCodes.Error;
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					// Only the sole holder really disconnects. With count 1 a Started pin is
					// refused with WrongState, so Stop has to run first, which is the order
					// Release uses.
					if (ReferenceCount == 1 &&
						m_state == PinState.Connected)
					{
						pinErrorCode = m_pinReferenced.Disconnect(remotePin);
						if (pinErrorCode == PinErrorCodes.Ok)
						{
							m_state = PinState.Initialized;
						}
					}
					else if ((ReferenceCount > 1 &&
						(m_state == PinState.Connected || m_state == PinState.Started)) ||
						(m_state == PinState.Initialized))//if pin already connected return ok
					{
						// Shared pins report success but stay Connected or Started, leaving the
						// transport up for the other holders. Initialized counts as already
						// disconnected.
						pinErrorCode = PinErrorCodes.Ok;
					}
					else
					{
						pinErrorCode = PinErrorCodes.WrongState;
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			PinLog ("Disconnect",pinErrorCode);

			return pinErrorCode;
		}

		/// <summary>
		/// Starts a connected pin i.e. tell the data source to start sending data.
		/// </summary>
        ///<param name="remotePin">The remote pin.</param>
		/// <returns>PinErrorCodes.</returns>
		public PinErrorCodes Start(IPin remotePin)
		{
			PinErrorCodes pinErrorCode = PinErrorCodes.Error;
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					// Start does not look at ReferenceCount. The first caller from Connected
					// starts the wrapped pin, and every later caller while Started gets Ok.
					switch (m_state)
					{
						case PinState.Connected:
                            pinErrorCode = m_pinReferenced.Start(remotePin);
                            if (pinErrorCode == PinErrorCodes.Ok)
                            {
                                m_state = PinState.Started;
                            }
							break;
						case PinState.Started:
							//if pin already start return ok
							pinErrorCode = PinErrorCodes.Ok;
							break;
						default:
							// Created and Initialized both give WrongState, so Connect must
							// succeed before Start.
							pinErrorCode = PinErrorCodes.WrongState;
							break;
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			PinLog ("Start",pinErrorCode);

			return pinErrorCode;
		}

		/// <summary>
		/// Stop a connected pin i.e. tell the data source to stop sending data.
		/// </summary>
        ///<param name="remotePin">The remote pin.</param>
		/// <returns>PinErrorCodes.</returns>
		public PinErrorCodes Stop(IPin remotePin)
		{
			PinErrorCodes pinErrorCode = PinErrorCodes.Error;
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					// Only a sole holder stops the wrapped pin. With count 2 and Started, the call
					// returns Ok and the pin keeps running for the other holder until the final
					// Release stops it.
					if (ReferenceCount == 1 &&
						m_state == PinState.Started)
					{
						pinErrorCode = m_pinReferenced.Stop(remotePin);
						if (pinErrorCode == PinErrorCodes.Ok)
						{
							m_state = PinState.Connected;
						}
					}
					else if ((ReferenceCount > 1 && m_state == PinState.Started) ||
						(m_state == PinState.Connected))//if pin already stop return ok
					{
						pinErrorCode = PinErrorCodes.Ok;
					}
					else
					{
						// Reached for Created and Initialized, and for Started when ReferenceCount
						// is below 1.
						pinErrorCode = PinErrorCodes.WrongState;
					}
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			PinLog ("Stop",pinErrorCode);

			return pinErrorCode;
		}

		/// <summary>
		/// Process data.
		/// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataInfo">The data info.</param>
        public void ProcessData(byte[] data, Hashtable dataInfo)
		{
			// Data calls share the lock with lifecycle changes, so each buffer waits behind a
			// concurrent Start or Stop. If the lock is not obtained within 30 seconds, the buffer
			// is not forwarded and the caller gets no exception.
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					m_pinReferenced.ProcessData(data, dataInfo);
				}
				catch(Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}
		}

        /// <summary>
        /// Start listening to data with specified media handler.
        /// </summary>
        /// <param name="handler">The ReceiveDataHandler.</param>
		public void StartListening(ReceiveDataHandler handler)
		{
			// The handler is passed to the wrapped pin under the lock. As with ProcessData, a lock
			// timeout skips it, and only EnterLock's warning records this.
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					m_pinReferenced.StartListening(handler);
				}
				catch(Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}
		}

		/// <summary>
		/// AddRef referenced Pin.
		/// </summary>
        /// <returns>The reference count after incremental the count by 1.</returns>
		public int AddRef()
		{
			// Returns the new count; for example 1 becomes 2. It returns 0 on a lock timeout, and
			// throws ObjectDisposedException once the final Release has run instead of reviving
			// the pin.
			if (EnterLock (m_pinLock))
			{
				try
				{
					CheckPinReferencedValidity ();

					ReferenceCount++;

					return ReferenceCount;
				}
				catch(Exception ex)
				{
					ExceptionManager.Publish(ex);
					throw;
				}
				finally
				{
					ExitLock (m_pinLock);
				}
			}

			return 0;
		}

		/// <summary>
		/// Release referenced Pin.
		/// </summary>
		public int Release()
		{
			// Release does not call CheckPinReferencedValidity, so it still runs after the wrapped
			// pin is gone. Example: with count 2 it returns 1 and leaves the pin running; with
			// count 1 it tears the pin down and returns 0.
			if (EnterLock (m_pinLock))
			{
			    try
			    {
			        // Runs on every Release, not only the last, and before the count is checked.
			        // Once m_pinReferenced is null, the cast inside AbortInitialize yields null
			        // and no event fires.
			        AbortInitialize(m_pinReferenced);

			        // A Release with no reference left only logs here. The finally still
			        // decrements, so such a call returns a negative count.
			        if (ReferenceCount < 1)
			        {
			            // Illegal state
                        s_logger.SystemLogger.Error(string.Format("PinReferenced: (count={0}) on service <{1}:{2}>", ReferenceCount, ServiceFriendlyName, ServiceUniqueID));
			        }
			        else
			        {
			            if (ReferenceCount == 1)
			            {
			                // Unsubscribing first means a termination request raised during the
			                // teardown below is no longer relayed to this wrapper's subscribers.
			                m_pinReferenced.OnPinRequestingTermination -= PinRequestingTermination;
			                try
			                {
			                    // Stop runs before Disconnect because Disconnect refuses a Started
			                    // pin when ReferenceCount is 1. Both enter m_pinLock again on this
			                    // thread and reach the wrapped pin, because the count is still 1
			                    // at this point.
			                    if (m_state == PinState.Started)
			                    {
			                        Stop(null);
			                    }

			                    if (m_state == PinState.Connected)
			                    {
			                        Disconnect(null);
			                    }
			                }
			                catch (Exception ex)
			                {
			                    // Teardown failures are published but not rethrown, so the wrapped
			                    // pin is still disposed and dropped even if Stop or Disconnect
			                    // throws.
			                    ExceptionManager.PublishNow(ex);
			                }

			                IDisposable pinDisposable = m_pinReferenced as IDisposable;
			                if (pinDisposable != null)
			                {
			                    pinDisposable.Dispose();
			                }

			                // From here on CheckPinReferencedValidity throws for this wrapper.
			                // m_state keeps its last value, which later log lines show.
			                m_pinReferenced = null;

			                if (s_logger.SystemLogger.IsDebugEnabled)
			                {
			                    StackTrace st = new StackTrace();
			                    s_logger.SystemLogger.Debug(string.Format("Disposing of (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
			                    s_logger.SystemLogger.Debug(string.Format("\n{0}", st));
			                }

			                // Calls the base class's Dispose(bool), not the Dispose(bool) declared
			                // below, because that one is declared virtual rather than override.
			                base.Dispose(true);
			            }
			        }
			    }
			    catch (Exception ex)
			    {
			        ExceptionManager.Publish(ex);
			        throw;
			    }
			    finally
			    {
			        // The decrement sits in finally so the count drops even when teardown throws,
			        // and it happens before the lock is released.
			        ReferenceCount--;
			        ExitLock(m_pinLock);
			    }
			}

			// Read after the lock is released. On a lock timeout nothing was decremented and the
			// current count is returned unchanged.
			return ReferenceCount;
		}

	    /// <summary>
        /// Gets the start count.
        /// </summary>
		public int DeviceStart
		{
			// Each read changes the counter, and no lock is taken. Example: starting from 0,
			// reading DeviceStart twice returns 1 then 2, and a following DeviceStop returns 1.
			get { return ++m_startCount; }
		}

        /// <summary>
        /// Gets the stop count.
        /// </summary>
		public int DeviceStop
		{
			get { return --m_startCount; }
		}

		/// <summary>
		/// Static, so it accepts the wrapped pin even after it has been set to null; null and
		/// non-Pin implementations are ignored.
		/// </summary>
		private static void AbortInitialize(IPin pin)
		{
            s_logger.SystemLogger.Debug("Entering AbortInitialize(IPin)");

			Pin p = pin as Pin;
			if (null != p)
				p.FailedEvent();
		}


		/// <summary>
		/// Checks the validity PinReferenced.
		/// </summary>
		private void CheckPinReferencedValidity()
		{
			// Called by the forwarding members but not by Release. A null wrapped pin means the
			// final Release has already run; the error log includes the current stack trace.
			if (m_pinReferenced == null)
			{
                s_logger.SystemLogger.Error(string.Format("CheckPinReferencedValidity: Pin (count={0}) on service <{1}:{2}>, state {3} was Released", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
				StackTrace st = new StackTrace();
                s_logger.SystemLogger.Error(string.Format("\n{0}", st));
				throw new ObjectDisposedException ("PinReferenced is null");
			}
		}

		/// <summary>
		/// Handles the PinRequestingTermination event of the m_pinReferenced control.
		/// </summary>
        /// <param name="o">The object.</param>
        /// <param name="pinId">ID of the pin.</param>
        private void PinRequestingTermination(object o, Guid pinId)
        {
            // Re-raised with this wrapper as sender and the id from the wrapped pin unchanged.
            // With no subscribers the request is dropped.
            if (OnPinRequestingTermination != null)
            {
                OnPinRequestingTermination(this, pinId);
            }
        }

		private void PinLog (string method, PinErrorCodes errorCodes)
		{
            // Non-Ok results are always logged as warnings, including the Error produced by a lock
            // timeout; Ok results are logged only at debug level. Callers invoke this after
            // releasing the lock, so the count and state it prints may already reflect another
            // thread's call.
            if (errorCodes != PinErrorCodes.Ok || s_logger.SystemLogger.IsDebugEnabled)
            {
                string message =
                    string.Format("{0}: (count={1}) on service <{2}:{3}>, errorCodes {4}, state {5}", method,
                                  ReferenceCount, ServiceFriendlyName, ServiceUniqueID, errorCodes, m_state);
                if (errorCodes != PinErrorCodes.Ok)
                {
                    s_logger.SystemLogger.Warn(message);
                }
                else
                {
                    if(s_logger.SystemLogger.IsDebugEnabled)
                    {s_logger.SystemLogger.Debug (message);}
                }
            }
		}

        /// <summary>
        /// Enters the lock.
        /// </summary>
        /// <param name="objectToLock">The object to lock.</param>
        private bool EnterLock(object objectToLock)
        {
            if (s_logger.SystemLogger.IsDebugEnabled)
            {
                s_logger.SystemLogger.Debug(string.Format("PinReferenced Enter lock UniqueId={0} Name-{1}", m_serviceUniqueID, m_serviceFriendlyName));
            }
            try
            {
                // Lifecycle, property and data members wait up to 30 seconds here. A false result
                // makes the caller skip the wrapped pin and return its default, so a stuck holder
                // shows up as default values plus this warning instead of an indefinite block.
                if (Monitor.TryEnter(objectToLock, TimeSpan.FromSeconds(30)))
                    return true;
                s_logger.SystemLogger.Warn(string.Format("PinReferenced Enter lock FAILED UniqueId={0} Name-{1}", m_serviceUniqueID, m_serviceFriendlyName));
            }
            catch (Exception ex)
            {
                s_logger.SystemLogger.Warn(string.Format("PinReferenced Exception in Entering lock UniqueId={0} Name-{1} Ex={2}", m_serviceUniqueID, m_serviceFriendlyName, ex.Message));
            }
            // Exceptions from TryEnter are logged, not rethrown, and the caller treats them as a
            // failed lock.
            return false;
        }

        /// <summary>
        /// Exits the lock.
        /// </summary>
        /// <param name="objectToLock">The object to lock.</param>
        private void ExitLock(object objectToLock)
        {
            try
            {
                if (s_logger.SystemLogger.IsDebugEnabled)
                {
                    s_logger.SystemLogger.Debug(string.Format("PinReferenced Exiting lock UniqueId={0} Name-{1}", m_serviceUniqueID, m_serviceFriendlyName));
                }
                // Failures from Monitor.Exit, such as being called on a thread that does not own
                // the lock, are logged and not rethrown, so the callers' finally blocks never
                // throw from here.
                Monitor.Exit(objectToLock);
                if (s_logger.SystemLogger.IsDebugEnabled)
                {
                    s_logger.SystemLogger.Debug(string.Format("PinReferenced Exited lock UniqueId={0} Name-{1}", m_serviceUniqueID, m_serviceFriendlyName));
                }
            }
            catch (Exception ex)
            {
                s_logger.SystemLogger.Warn(string.Format("PinReferenced Exception in Exiting lock UniqueId={0} Name-{1} Ex={2}", m_serviceUniqueID, m_serviceFriendlyName, ex.Message));
            }
        }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only diagnostic: with debug logging on, it walks the current stack for a method
			// named Release and logs the stack when none is found. It disposes nothing itself.
			if (disposing)
			{
				if (s_logger.SystemLogger.IsDebugEnabled)
				{
					StackTrace st = new StackTrace();

					int j = 0;
					for (; j < st.FrameCount; j++)
					{
						StackFrame sf = st.GetFrame(j);
						System.Reflection.MethodBase mb = sf.GetMethod();

						if (mb.Name == "Release") break;
					}

                    if (j == st.FrameCount)// illegal state
                    {
                        s_logger.SystemLogger.Debug(string.Format("Dispose: should not be called use Release, (count={0}) on service <{1}:{2}>, state {3}", ReferenceCount, ServiceFriendlyName, ServiceUniqueID, m_state));
                        s_logger.SystemLogger.Debug(string.Format("\n{0}", st));
                    }
				}
			}
		}

		#region IPin Members

	    /// <summary>
	    /// Occurs when pin requesting termination.
	    /// </summary>
		public event PinRequestingTerminationHandler OnPinRequestingTermination;

	    /// <summary>
	    /// Waits for pin initialization complete.
	    /// </summary>
	    /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
	    public bool WaitForPinInitializationComplete()
	    {
	        // Default wait of 15000 ms, that is 15 seconds.
	        return this.WaitForPinInitializationComplete(15000);
	    }

	    /// <summary>
	    /// Waits for pin initialization complete.
	    /// </summary>
	    /// <param name="timeout">Timeout in milliseconds.</param>
	    /// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
	    public bool WaitForPinInitializationComplete(int timeout)
	    {
	        // Stays false when the wrapped pin is not a Pin or is a remoting transparent proxy, so
	        // only a local Pin is asked to wait. No lock is taken, so a long wait here does not
	        // hold up the other members.
	        bool ret = false;
	        try
	        {
	            CheckPinReferencedValidity();

	            Pin pin = m_pinReferenced as Pin;

	            if ((pin != null) && (!RemotingServices.IsTransparentProxy(pin)))
	            {
	                ret = pin.WaitForInitializationComplete(timeout);
	            }
	        }
	        catch (Exception e)
	        {
	            ExceptionManager.Publish(e);
	            throw;
	        }
	        return ret;
	    }

	    #endregion
	}
}
