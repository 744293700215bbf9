// Stand-in for a Vsip encoder or decoder, a device that is not rebuilt: a TCP server on 127.0.0.1
// that reads each message with 045's own layout (VsipMessage.Receive) and answers it by its type.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol;

namespace VsipDeviceStandIn
{
    /// <summary>
    /// A Vsip device on a port of 127.0.0.1. A streamer request is answered with the streamer's
    /// data: the request's transaction number as the request ID, the time the device took to
    /// answer (ms) and the request's own bytes. A message of any other type gets no answer; one
    /// that does not follow the layout ends the connection.
    /// </summary>
    public sealed class VsipDevice : IDisposable
    {
        private readonly TcpListener m_listener;
        private readonly Thread m_acceptThread;
        private readonly List<TcpClient> m_clients = new List<TcpClient>();
        private int m_requests;

        /// <summary>A device listening on <paramref name="port"/> of 127.0.0.1 (0: a free port).</summary>
        public VsipDevice(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            m_acceptThread = new Thread(Accept) { IsBackground = true, Name = "VsipDevice" };
            m_acceptThread.Start();
        }

        /// <summary>The port the device listens on.</summary>
        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        /// <summary>The number of streamer requests answered.</summary>
        public int Requests
        {
            get { return m_requests; }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    lock (m_clients)
                    {
                        m_clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "VsipDevice client" }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                VsipMessage request;
                while ((request = VsipMessage.Receive(stream)) != null)
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    if (request.m_header.MessageId != VsipMessageIds.VulcanStreamerRequest)
                        continue;

                    VsipMessage answer = new VsipMessage();
                    answer.m_unknown.SetAvailableLength(request.m_unknown.Length);
                    Array.Copy(request.m_unknown.Data, answer.m_unknown.Data, request.m_unknown.Length);
                    answer.m_vulcanStreamerData.Initialize(request.m_header.TransactionNumber, (float)watch.Elapsed.TotalMilliseconds, 0, 0, 0, 0);
                    answer.Write(stream, VsipMessageIds.VulcanStreamerData, request.m_header.TransactionNumber);
                    Interlocked.Increment(ref m_requests);
                }
            }
            catch (VsipProtocolException)
            {
                // Not a message of the protocol: the connection ends.
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                client.Close();
                lock (m_clients)
                {
                    m_clients.Remove(client);
                }
            }
        }

        /// <summary>Stops listening and closes the connections.</summary>
        public void Dispose()
        {
            m_listener.Stop();
            lock (m_clients)
            {
                foreach (TcpClient client in m_clients)
                {
                    client.Close();
                }
                m_clients.Clear();
            }
            m_acceptThread.Join(2000);
        }
    }
}
