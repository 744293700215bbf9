/*
 * Bridges a device serial port, reached through an HTTP tunnel, to the host's serial-port stream.
 * Start copies settings from the host consumer, creates the tunnel helper and arms a 500 ms timer;
 * the timer callback opens the tunnel and, in full-duplex, receive-only and half-duplex slave
 * modes, starts an asynchronous read loop. Received bytes flow through the read callback to the
 * host, and host bytes enter through the public send override, which sends them, drops them or
 * parks them as a slave reply, depending on the UART mode. The shared state is the stop flag under
 * m_stoppedLock, the parked reply with its flag, the single read buffer and the master read guard.
 * Stop and SdkDispose set the stop flag before Disconnect so that running callbacks stop
 * rescheduling.
 */
using System;
using System.Net.Sockets;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
using Syravex.Vms.CameraAdaptors.SharedCode;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using System.Text;
using System.Threading;


namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{   
    public class S5000SerialPortStreamConsumer : SdkSerialPortStreamConsumer
    {
        /// <summary>
        /// The same value goes into the GET header and to the helper's Connect, so both tunnel
        /// requests carry one cookie.
        /// </summary>
        private const string SESSION_COOKIE = "/xfY2Cc4oEaNV907KZbtUA==";
        private string m_username;
        private string m_password;
        private string m_ipAddress;
        private uint m_port;
        private string m_model;
        /// <summary>
        /// Stays send-only if reading the settings throws before the mode is assigned.
        /// </summary>
        private string m_uartMode = S5000Constants.SERIAL_PORT_MODE_SEND_ONLY;
        /// <summary>
        /// In milliseconds. In slave mode it bounds the wait for a host reply; in master mode 0
        /// turns off the read after each send.
        /// </summary>
        private int m_receiveTimeout = 500;
        /// <summary>
        /// A single buffer serves every read, so only one read may be outstanding, and received
        /// bytes are copied out before the next read is started.
        /// </summary>
        private readonly byte[] m_buffer = new byte[256];
        private DateTime m_loopStartTime;
        private string m_authenCode;
        /// <summary>
        /// The reply parked by the send override for the current received frame, and sent by the
        /// read callback in slave mode.
        /// </summary>
        private byte[] m_waitToSend;
        private bool m_nextivaResponded;
        /// <summary>
        /// 1 while a master-mode read is outstanding; changed only through Interlocked so that
        /// concurrent sends start at most one read.
        /// </summary>
        private int m_masterReadPending;
        private readonly object m_stoppedLock = new object();
        private volatile bool m_stopped;
        /// <summary>
        /// Created in Start and null until then, which Disconnect checks for.
        /// </summary>
        private SerialPortCommunicationHelper m_serialPortHelper;

        #region ISerialPortStreamConsumer Members

        /// <summary>
        /// Receive-only mode drops the data, slave mode parks it as the reply to the last received
        /// frame, and every other mode sends it at once. It returns true in all cases, so failures
        /// show only in the log and in reconnection.
        /// </summary>
        public override bool SendNextivaDataToSerialPort(byte[] data)
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendNextivaDataToSerialPort: Received " + data.Length + " bytes to send to the serial port.");
            if (m_uartMode == S5000Constants.SERIAL_PORT_MODE_RECEIVE_ONLY)
            {
                Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendNextivaDataToSerialPort: Ignore the date due to it's in 'Receive Only' mode.");
                return true;
            }
            if (m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_SLAVE)
            {
                // Only the first reply after a received frame is kept; later ones are ignored
                // until the read callback clears the flag. The buffer is stored before the flag is
                // set because the callback sends it as soon as it sees the flag.
                if (!m_nextivaResponded)
                {
                    m_waitToSend = data;
                    m_nextivaResponded = true;
                }
            }
            else
            {
                SendDataToSerialPort(data);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Used as the log source in every log call.
        /// </summary>
        public override string AdaptorName
        {
            get
            {
                return "S5000";
            }
        }

        /// <summary>
        /// Does not connect by itself: the timer callback makes the first attempt after 500 ms. It
        /// returns Ok even if reading the settings failed.
        /// </summary>
        public override StreamConsumerErrorEnum Start()
        {
            // m_ipAddress is not filled yet, so the IP is read straight from the info dictionary.
            Logger.LogInfo(this.AdaptorName, () => "[" + (string)NextivaSerialPortStreamConsumer.StreamConsumerInfo[S5000Constants.REMOTE_IP_KEY] + "]S5000SerialPortStreamConsumer-Start: Begin.");
            GetStreamConsumerInfo();
            m_serialPortHelper = new SerialPortCommunicationHelper(Logger, AdaptorName, m_ipAddress, (int)m_port, m_username, m_password);
            m_serialPortHelper.Timer = new SdkTimer(Logger, AdaptorName, "SerialPortTimer", 500, CheckSerialPortTimerCallBack, null);
            return StreamConsumerErrorEnum.Ok;
        }

        /// <summary>
        /// The flag is set before Disconnect so that the timer callback and the read callback,
        /// which check it under the same lock, stop re-arming.
        /// </summary>
        public override StreamConsumerErrorEnum Stop()
        {
            Logger.LogInfo(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-Stop: Begin.");
            lock (m_stoppedLock)
            {
                m_stopped = true;
            }
            Disconnect();
            // Return "Ok" 
            return StreamConsumerErrorEnum.Ok;
        }
       
        /// <summary>
        /// Same steps as Stop, but exceptions are published, and base.SdkDispose runs in finally so
        /// base cleanup happens even if Disconnect throws.
        /// </summary>
        public override void SdkDispose()
        {
            try
            {
				Logger.LogInfo(this.AdaptorName, () => "[" + m_ipAddress + "]SerialPort: Dispose.");
                lock (m_stoppedLock)
                {
                    m_stopped = true;
                }
                Disconnect();
            }
            catch (Exception exc)
            {
                ExceptionsHelper.PublishNow(exc);
            }
            finally
            {
                base.SdkDispose();
            }         
        }
        #region Private Methods

        /// <summary>
        /// The casts throw if an entry is missing or has another type; the catch only logs, so
        /// later fields keep their old values. For example, if the timeout entry fails, the timeout
        /// stays 500 and the mode stays send-only.
        /// </summary>
        private void GetStreamConsumerInfo()
        {
            try
            {
                m_ipAddress = NextivaSerialPortStreamConsumer.IpAddress;
                m_port =  (uint) NextivaSerialPortStreamConsumer.Port;
                m_username = NextivaSerialPortStreamConsumer.UserName;
                m_password = NextivaSerialPortStreamConsumer.Password;
                m_model = NextivaSerialPortStreamConsumer.Model;
                m_receiveTimeout = (int)NextivaSerialPortStreamConsumer.StreamConsumerInfo[S5000Constants.UART_RECEIVE_TIMEOUT_KEY];
                m_uartMode = (string)NextivaSerialPortStreamConsumer.StreamConsumerInfo[S5000Constants.UART_MODE_KEY];
                // The password is masked in the log.
                Logger.LogInfo(this.AdaptorName, () => string.Format("[{0}]S5000SerialPortStreamConsumer-GetStreamConsumerInfo: Model={1}, User={2}, Pass={3}, Port={4}, UartMode={5}, ReceiveTimeout={6}.", 
                    m_ipAddress,          m_model,            m_username,    "****",     m_port,     m_uartMode,    m_receiveTimeout));
            }
            catch (Exception exc)
            {
                Logger.LogError(this.AdaptorName, () => string.Format("[{0}]S5000SerialPortStreamConsumer-GetStreamConsumerInfo: Exception {1}, {2}.", m_ipAddress, exc.Message, exc.StackTrace));
            }
        }

        /// <summary>
        /// Runs as the timer callback and retries the tunnel every 500 ms until it is ready or the
        /// consumer is stopped.
        /// </summary>
        private void CheckSerialPortTimerCallBack(object stateInfo)
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-CheckSerialPortTimerCallBack: Begin.");

            // Suspends the timer while this attempt runs, so attempts don't overlap.
            m_serialPortHelper.Timer.Change(Timeout.Infinite);

            // Already connected, so it returns without re-arming the timer.
            if (m_serialPortHelper.TunnelConnReady)
            {
                return;
            }

            try
            {
                // HTTP Basic credentials, rebuilt on each attempt before Connect because Connect
                // embeds them. For user "a" and password "b", the string "a:b" gives bytes 61 3A
                // 62, which encode as "YTpi".
                m_authenCode = Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", m_username, m_password)));

                if (Connect())
                {
                    m_serialPortHelper.TunnelConnReady = true;

                    // Send-only and half-duplex master start no read here; master reads begin only
                    // after a send.
                    if (m_uartMode == S5000Constants.SERIAL_PORT_MODE_FULL_DUPLEX || m_uartMode == S5000Constants.SERIAL_PORT_MODE_RECEIVE_ONLY || m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_SLAVE)
                    {
                        if (m_serialPortHelper.DownloadSockStream.CanRead)
                        {
                            m_serialPortHelper.DownloadSockStream.BeginRead(m_buffer, 0, m_buffer.Length, SerialPortDataReceivedCallback, m_serialPortHelper.DownloadSockStream);
                        }
                        else
                        {
                            // Marking the tunnel not ready makes the check below re-arm the timer
                            // for another attempt.
                            m_serialPortHelper.TunnelConnReady = false;
                            Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-CheckSerialPortTimerCallBack: failed, downloadSockStream could not read.");
                        }
                    }
                }
                else
                {
                    m_serialPortHelper.TunnelConnReady = false;
                    Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-CheckSerialPortTimerCallBack: failed.");
                }
            }
            catch (Exception exc)
            {
                m_serialPortHelper.TunnelConnReady = false;
                Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-CheckSerialPortTimerCallBack: Exception: \r\n" + exc);
            }

            // Re-arms the timer only on failure. Reading the stop flag under the lock means a Stop
            // that has already run prevents the retry.
            if (!m_serialPortHelper.TunnelConnReady)
            {
                lock (m_stoppedLock)
                {
                    if (m_stopped)
                    {
                        return;
                    }
                }
                m_serialPortHelper.Timer.Change(500);
            }
        }

        /// <summary>
        /// Completes one read, forwards the bytes to the host and, outside master mode, starts the
        /// next read, which forms a loop on the shared buffer.
        /// </summary>
        private void SerialPortDataReceivedCallback(IAsyncResult iar)
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: Begin.");
            try
            {
                // A stopped consumer returns before EndRead, which ends the loop.
                lock (m_stoppedLock)
                {
                    if (m_stopped)
                    {
                        return;
                    }
                }
                m_serialPortHelper.DownloadSockStream = (NetworkStream)iar.AsyncState;
                int recevied = m_serialPortHelper.DownloadSockStream.EndRead(iar);

                string msg = string.Format("[{0}]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback:: Data {1} Received: ", m_ipAddress, recevied);
                byte[] rxBuffer;
                // EndRead on a NetworkStream returns 0 when the remote side has closed, so a
                // reconnection starts instead of another read.
                if (recevied > 0)
                {
                    // The bytes are copied because m_buffer is reused by the next BeginRead.
                    rxBuffer = new byte[recevied];
                    Array.Copy(m_buffer, 0, rxBuffer, 0, recevied);

                    for (int i = 0; i < recevied; i++)
                    {
                        // Builds a hex dump; bytes 0x01 and 0xAB give "01, AB, ".
                        msg += string.Format("{0:X2}, ", rxBuffer[i]);
                    }
                }
                else
                {
                    m_serialPortHelper.StartReconnection();
                    Logger.LogWarning(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: no data received, the socket maybe lost.");
                    return;
                }
                Logger.LogDebug(this.AdaptorName, () => msg);
                if (m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_SLAVE)
                {
                    // Cleared before forwarding, so the send override accepts the reply that this
                    // frame triggers.
                    m_nextivaResponded = false;
                }
                NextivaSerialPortStreamConsumer.SendSerialPortDataToNextiva(rxBuffer);

                if (m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_SLAVE)
                {
                    // Polls every 10 ms for the parked reply; with a 500 ms timeout that is about
                    // 50 checks. No new read starts until the reply is sent or the wait times out.
                    m_loopStartTime = DateTime.Now;
                    var timeouted = false;
                    while (!m_nextivaResponded)
                    {
                        if ((DateTime.Now - m_loopStartTime).TotalMilliseconds > m_receiveTimeout)
                        {
                            Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: Half-Dueplex Slave time out.");
                            timeouted = true;
                            break;
                        }
                        Thread.Sleep(10);
                    }
                    if (!timeouted)
                    {
                        // A failed send starts a reconnection and returns without re-arming the
                        // read.
                        if (m_serialPortHelper.SendDataOut(m_waitToSend))
                        {
                            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: Half-Dueplex Slave Data " + m_waitToSend.Length + " bytes responed to IP Serial Server.");
                        }
                        else
                        {
                            m_serialPortHelper.StartReconnection();
                            Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: Half-Dueplex Slave Data " + m_waitToSend.Length + " bytes responed to IP Serial Server failed.");
                            return;
                        }
                    }
                    // The pending reply is cleared even after a timeout, and a late reply is
                    // discarded when the next frame is received.
                    m_nextivaResponded = false;
                }
                else
                {
                    // In master mode reads are issued only after sends, so the read loop is not
                    // continued here.
                    if (m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_MASTER)
                    {
                        return;
                    }
                }
                // Continues the loop for full-duplex, receive-only and slave modes.
                m_serialPortHelper.DownloadSockStream.BeginRead(m_buffer, 0, m_buffer.Length, SerialPortDataReceivedCallback, m_serialPortHelper.DownloadSockStream);
            }
            catch (Exception exc)
            {
                // Any failure, including a faulted read, hands recovery to the helper's
                // reconnection and doesn't re-arm the read.
                m_serialPortHelper.StartReconnection();
                Logger.LogWarning(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SerialPortDataReceived_callback: Exception: \r\n" + exc);
            }
            finally
            {
                // Clears the master guard on every exit path so that the next master send can
                // start a read.
                Interlocked.Exchange(ref m_masterReadPending, 0);
            }
            
        }

        /// <summary>
        /// Builds the tunnel requests and lets the helper open the connection. It needs
        /// m_authenCode to be set first, which the timer callback does.
        /// </summary>
        private bool Connect()
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-Connect: Begin.");

            // The GET has its credentials and cookie filled in, while the POST below is a template
            // whose Authorization, x-sessioncookie and Content-Length values are format slots {0},
            // {1} and {2}.
            string m_connGetReqTunnel = "GET /" + S5000Constants.SERIAL_PORT_UART_CHANNEL_REQUEST + "?channel=0 HTTP/1.0\r\n" +
                                        "User-Agent: TunnelClient\r\n" +
                                        "x-sessioncookie: " + SESSION_COOKIE + "\r\n" +
                                        "Authorization: Basic " + m_authenCode + "\r\n" +
                                        "Accept: application/x-vvtk-tunnelled\r\n" +
                                        "Pragma: no-cache\r\n" +
                                        "Cache-Control: no-cache\r\n" +
                                        "Connection: Keep-Alive\r\n";
            const string m_connPostReqTunnel = "POST /" + S5000Constants.SERIAL_PORT_UART_CHANNEL_REQUEST + "?channel=0 HTTP/1.1\r\n" +
                    "Expires: Sun, 9 Jan 1972 00:00:00 GMT\r\n" +
                    "Authorization: Basic {0}\r\n" +
                    "x-sessioncookie: {1}\r\n" +
                    "Pragma: no-cache\r\n" +
                    "Cache-Control: no-cache\r\n" +
                    "Content-Length: {2}\r\n" +
                    "User-Agent: TunnelClient\r\n" +
                    "Connection: Keep-Alive\r\n";
            // The response text that the helper's Connect is given to expect.
            const string expectedPostResp = "http tunnel accept";

            if (m_serialPortHelper.Connect(m_connPostReqTunnel, m_connGetReqTunnel, SESSION_COOKIE, expectedPostResp))
            {
                return true;
            }
            Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-Connect: failed.");
            return false;
        }

        /// <summary>
        /// The null check covers Stop or SdkDispose being called before Start. The close request
        /// has the same template form as Connect's POST, with connect=close and Connection: Close.
        /// </summary>
        private void Disconnect()
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-Disconnect: Begin.");
            if (m_serialPortHelper == null)
            {
                return;
            }
            const string m_connPostReqTunnel = "POST /" + S5000Constants.SERIAL_PORT_UART_CHANNEL_REQUEST + "?connect=close HTTP/1.1\r\n" +
                "Expires: Sun, 9 Jan 1972 00:00:00 GMT\r\n" +
                "Authorization: Basic {0}\r\n" +
                "x-sessioncookie: {1}\r\n" +
                "Pragma: no-cache\r\n" +
                "Cache-Control: no-cache\r\n" +
                "Content-Length: {2}\r\n" +
                "User-Agent: TunnelClient\r\n" +
                "Connection: Close\r\n";

            m_serialPortHelper.Disconnect(m_connPostReqTunnel);
        }

        /// <summary>
        /// Does nothing when the tunnel is not ready. A failed send or an exception starts a
        /// reconnection.
        /// </summary>
        private void SendDataToSerialPort(byte[] data)
        {
            Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendDataToSerialPort.");
            try
            {
                if (m_serialPortHelper.TunnelConnReady)
                {
                    if (m_serialPortHelper.SendDataOut(data))
                    {
                        Logger.LogDebug(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendDataToSerialPort: " + data.Length + " bytes sent to IP Serial Server.");
                    }
                    else
                    {
                        m_serialPortHelper.StartReconnection();
                        Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendDataToSerialPort: " + data.Length + " bytes sent to IP Serial Server failed.");
                        return;
                    }
                    // Master mode reads the device's answer after each send, bounded by the socket
                    // receive timeout; a timeout of 0 skips the read.
                    if (m_uartMode == S5000Constants.SERIAL_PORT_HALF_DUPLEX_MASTER && m_receiveTimeout != 0)
                    {
                        m_serialPortHelper.DownloadSocket.ReceiveTimeout = m_receiveTimeout;
                        // Only the caller that changes the guard from 0 to 1 starts a read. If two
                        // sends come close together, the second finds 1 and skips, and the guard
                        // returns to 0 when the read callback finishes.
                        if (m_serialPortHelper.DownloadSockStream.CanRead && Interlocked.CompareExchange(ref m_masterReadPending, 1, 0) == 0)
                        {
                            try
                            {
                                m_serialPortHelper.DownloadSockStream.BeginRead(m_buffer, 0, m_buffer.Length, SerialPortDataReceivedCallback, m_serialPortHelper.DownloadSockStream);
                            }
                            catch
                            {
                                // Resets the guard if BeginRead throws, so later sends can try
                                // again; the rethrow reaches the outer catch, which starts a
                                // reconnection.
                                Interlocked.Exchange(ref m_masterReadPending, 0);
                                throw;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_serialPortHelper.StartReconnection();
                Logger.LogError(this.AdaptorName, () => "[" + m_ipAddress + "]S5000SerialPortStreamConsumer-SendDataToSerialPort: Exception: \r\n" + exc);
            }
        }
        #endregion
    }
}
