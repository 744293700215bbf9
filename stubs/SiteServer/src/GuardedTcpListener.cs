// Stand-in for the site's server: the net.tcp listener its host serves through. Mono's net.tcp
// listener, once it has taken a new connection, walks its open session channels without a lock (to
// skip a client it already serves); a session channel that closes on another thread meanwhile (its
// socket disposed, or taken out of the walked list) makes that walk throw, and the connection it
// took is dropped unanswered: its client waits for the answer to its preamble until the socket is
// collected and reset. Here Mono's listener is asked for a channel only once a connection has come,
// and a session channel closes only while it is not being asked.
// Mono's listener also wakes the first waiting accept of its list for each connection it takes, in
// two steps without a lock, while an accept whose wait times out takes itself out of that list: the
// wake then throws on a pool thread and ends the process. A handle of this listener's own stays first
// in that list; it takes the wake-ups, and Mono's own waits are not needed.
// The service host opens each channel it is given before it asks for the next, and the open waits
// for the client's preamble: a client connects when its channel is made and sends the preamble only
// when the channel opens, so one made and not yet opened held up every later connection (a login, a
// call on a new channel) until it opened or its socket was closed. A channel taken here is given on
// only once its client has sent something.
// Mono's session channels of one listener also share its binary encoder, and a send sets the
// encoder's writer session (the strings sent so far on its channel) unlocked for the time it writes:
// two replies written at once on two channels could each take the other's session, and a client then
// read ids its session never had ("XmlDictionaryString ID 16 not defined"). Each channel here writes
// through an encoder of its own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// Put before a binding's net.tcp transport: its session channels close only while its
    /// listener is not accepting.
    /// </summary>
    internal sealed class GuardedTcpBindingElement : BindingElement
    {
        /// <summary>
        /// A copy of this element.
        /// </summary>
        public override BindingElement Clone()
        {
            return new GuardedTcpBindingElement();
        }

        /// <summary>
        /// The transport's property.
        /// </summary>
        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        /// <summary>
        /// Session channels only, when the transport listens for them.
        /// </summary>
        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelListener<TChannel>();
        }

        /// <summary>
        /// The transport's listener, guarded.
        /// </summary>
        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            return (IChannelListener<TChannel>)(object)new GuardedTcpListener(context.BuildInnerChannelListener<IDuplexSessionChannel>(), context.Binding,
                context.Binding.Elements.Find<MessageEncodingBindingElement>());
        }
    }

    /// <summary>
    /// Accepts through the transport's listener once a connection has come (looked for each tenth of
    /// a second, and at once when one is taken), and gives on a channel once its client has spoken; a
    /// channel it gave closes between two accepts, and the next accept waits for the closes under way.
    /// </summary>
    internal sealed class GuardedTcpListener : ChannelListenerBase<IDuplexSessionChannel>
    {
        private static readonly TimeSpan s_Turn = TimeSpan.FromMilliseconds(100);
        private static readonly TimeSpan s_Listen = TimeSpan.FromMilliseconds(10);

        private readonly IChannelListener<IDuplexSessionChannel> m_Inner;
        private readonly MessageEncodingBindingElement m_Encoding;
        private readonly ManualResetEvent m_Arrived = new ManualResetEvent(false);
        private readonly Queue<TcpClient> m_Arrivals;
        private readonly List<IDuplexSessionChannel> m_Silent = new List<IDuplexSessionChannel>();
        private readonly object m_Gate = new object();
        private bool m_Accepting;
        private int m_Closing;

        public GuardedTcpListener(IChannelListener<IDuplexSessionChannel> _inner, IDefaultCommunicationTimeouts _timeouts, MessageEncodingBindingElement _encoding)
            : base(_timeouts)
        {
            m_Inner = _inner;
            m_Encoding = _encoding;
            // Mono's listener: the connections it has taken, and its list of waiting accepts.
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            m_Arrivals = (Queue<TcpClient>)_inner.GetType().GetField("accepted_clients", field)?.GetValue(_inner);
            ((SynchronizedCollection<ManualResetEvent>)_inner.GetType().GetField("accept_handles", field)?.GetValue(_inner))?.Add(m_Arrived);
        }

        /// <summary>
        /// The address the transport listens at.
        /// </summary>
        public override Uri Uri
        {
            get { return m_Inner.Uri; }
        }

        /// <summary>
        /// The transport listener's property.
        /// </summary>
        public override T GetProperty<T>()
        {
            return m_Inner.GetProperty<T>();
        }

        /// <summary>
        /// Gives the opened transport channel <paramref name="_channel"/> a session encoder of its own.
        /// </summary>
        internal void OwnEncoder(IDuplexSessionChannel _channel)
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            object frame = _channel.GetType().GetField("frame", field)?.GetValue(_channel);
            frame?.GetType().GetProperty("Encoder").SetValue(frame, m_Encoding.CreateMessageEncoderFactory().CreateSessionEncoder());
        }

        /// <summary>
        /// Runs <paramref name="_close"/> (a channel's close or abort) between two accepting turns.
        /// </summary>
        internal void CloseBetweenTurns(Action _close)
        {
            lock (m_Gate)
            {
                m_Closing++;
                while (m_Accepting)
                {
                    Monitor.Wait(m_Gate);
                }
            }
            try
            {
                _close();
            }
            finally
            {
                lock (m_Gate)
                {
                    m_Closing--;
                    Monitor.PulseAll(m_Gate);
                }
            }
        }

        protected override IDuplexSessionChannel OnAcceptChannel(TimeSpan timeout)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (m_Inner.State == CommunicationState.Opened)
            {
                IDuplexSessionChannel spoken = TakeSpoken();
                if (spoken != null)
                {
                    return new GuardedTcpChannel(this, spoken);
                }
                m_Arrived.Reset();
                if (m_Arrivals != null && m_Arrivals.Count == 0)
                {
                    TimeSpan turn = m_Silent.Count > 0 ? s_Listen : s_Turn;
                    m_Arrived.WaitOne(turn < timeout - waited.Elapsed ? turn : timeout - waited.Elapsed);
                    if (waited.Elapsed >= timeout)
                    {
                        break;
                    }
                    continue;
                }
                lock (m_Gate)
                {
                    while (m_Closing > 0)
                    {
                        Monitor.Wait(m_Gate);
                    }
                    m_Accepting = true;
                }
                IDuplexSessionChannel channel;
                try
                {
                    channel = m_Inner.AcceptChannel(s_Turn < timeout - waited.Elapsed ? s_Turn : timeout - waited.Elapsed);
                }
                finally
                {
                    lock (m_Gate)
                    {
                        m_Accepting = false;
                        Monitor.PulseAll(m_Gate);
                    }
                }
                if (channel != null)
                {
                    lock (m_Silent)
                    {
                        m_Silent.Add(channel);
                    }
                    continue;
                }
                if (waited.Elapsed >= timeout)
                {
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes out of the channels taken and not yet given on the first whose client has sent
        /// something (or ended), and those closed meanwhile; null when none has.
        /// </summary>
        private IDuplexSessionChannel TakeSpoken()
        {
            lock (m_Silent)
            {
                for (int i = 0; i < m_Silent.Count; i++)
                {
                    IDuplexSessionChannel channel = m_Silent[i];
                    Socket socket = ((TcpClient)channel.GetType().GetProperty("TcpClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(channel))?.Client;
                    if (channel.State != CommunicationState.Created || socket == null || socket.Poll(0, SelectMode.SelectRead))
                    {
                        m_Silent.RemoveAt(i--);
                        if (channel.State == CommunicationState.Created && socket != null)
                        {
                            return channel;
                        }
                    }
                }
                return null;
            }
        }

        protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Run(() => OnAcceptChannel(timeout), callback, state);
        }

        protected override IDuplexSessionChannel OnEndAcceptChannel(IAsyncResult result)
        {
            return ((Task<IDuplexSessionChannel>)result).GetAwaiter().GetResult();
        }

        protected override bool OnWaitForChannel(TimeSpan timeout)
        {
            return m_Inner.WaitForChannel(timeout);
        }

        protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Run(() => OnWaitForChannel(timeout), callback, state);
        }

        protected override bool OnEndWaitForChannel(IAsyncResult result)
        {
            return ((Task<bool>)result).GetAwaiter().GetResult();
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            m_Inner.Open(timeout);
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Run(() => { OnOpen(timeout); return true; }, callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            ((Task<bool>)result).GetAwaiter().GetResult();
        }

        protected override void OnClose(TimeSpan timeout)
        {
            AbortSilent();
            m_Inner.Close(timeout);
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return Run(() => { OnClose(timeout); return true; }, callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            ((Task<bool>)result).GetAwaiter().GetResult();
        }

        protected override void OnAbort()
        {
            AbortSilent();
            m_Inner.Abort();
        }

        /// <summary>
        /// Aborts the channels taken whose clients have not spoken.
        /// </summary>
        private void AbortSilent()
        {
            IDuplexSessionChannel[] silent;
            lock (m_Silent)
            {
                silent = m_Silent.ToArray();
                m_Silent.Clear();
            }
            foreach (IDuplexSessionChannel channel in silent)
            {
                CloseBetweenTurns(channel.Abort);
            }
        }

        /// <summary>
        /// Runs <paramref name="_work"/> on the thread pool; the task is the call's IAsyncResult.
        /// </summary>
        internal static IAsyncResult Run<T>(Func<T> _work, AsyncCallback _callback, object _state)
        {
            Task<T> task = Task.Factory.StartNew(state => _work(), _state);
            if (_callback != null)
            {
                task.ContinueWith(done => _callback(done));
            }
            return task;
        }
    }

    /// <summary>
    /// A session channel of the transport, closed between its listener's accepting turns.
    /// </summary>
    internal sealed class GuardedTcpChannel : ChannelBase, IDuplexSessionChannel
    {
        private readonly GuardedTcpListener m_Listener;
        private readonly IDuplexSessionChannel m_Inner;

        public GuardedTcpChannel(GuardedTcpListener _listener, IDuplexSessionChannel _inner)
            : base(_listener)
        {
            m_Listener = _listener;
            m_Inner = _inner;
        }

        /// <summary>The transport channel's session.</summary>
        public IDuplexSession Session
        {
            get { return m_Inner.Session; }
        }

        /// <summary>The transport channel's local address.</summary>
        public EndpointAddress LocalAddress
        {
            get { return m_Inner.LocalAddress; }
        }

        /// <summary>The transport channel's remote address.</summary>
        public EndpointAddress RemoteAddress
        {
            get { return m_Inner.RemoteAddress; }
        }

        /// <summary>The transport channel's via.</summary>
        public Uri Via
        {
            get { return m_Inner.Via; }
        }

        /// <summary>The transport channel's property.</summary>
        public override T GetProperty<T>()
        {
            return m_Inner.GetProperty<T>();
        }

        /// <summary>Receives from the transport channel.</summary>
        public Message Receive()
        {
            return m_Inner.Receive();
        }

        /// <summary>Receives from the transport channel.</summary>
        public Message Receive(TimeSpan timeout)
        {
            return m_Inner.Receive(timeout);
        }

        /// <summary>Receives from the transport channel.</summary>
        public IAsyncResult BeginReceive(AsyncCallback callback, object state)
        {
            return m_Inner.BeginReceive(callback, state);
        }

        /// <summary>Receives from the transport channel.</summary>
        public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return m_Inner.BeginReceive(timeout, callback, state);
        }

        /// <summary>Receives from the transport channel.</summary>
        public Message EndReceive(IAsyncResult result)
        {
            return m_Inner.EndReceive(result);
        }

        /// <summary>Receives from the transport channel.</summary>
        public bool TryReceive(TimeSpan timeout, out Message message)
        {
            return m_Inner.TryReceive(timeout, out message);
        }

        /// <summary>Receives from the transport channel.</summary>
        public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return m_Inner.BeginTryReceive(timeout, callback, state);
        }

        /// <summary>Receives from the transport channel.</summary>
        public bool EndTryReceive(IAsyncResult result, out Message message)
        {
            return m_Inner.EndTryReceive(result, out message);
        }

        /// <summary>Waits for the transport channel's next message.</summary>
        public bool WaitForMessage(TimeSpan timeout)
        {
            return m_Inner.WaitForMessage(timeout);
        }

        /// <summary>Waits for the transport channel's next message.</summary>
        public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return m_Inner.BeginWaitForMessage(timeout, callback, state);
        }

        /// <summary>Waits for the transport channel's next message.</summary>
        public bool EndWaitForMessage(IAsyncResult result)
        {
            return m_Inner.EndWaitForMessage(result);
        }

        /// <summary>Sends on the transport channel.</summary>
        public void Send(Message message)
        {
            m_Inner.Send(message);
        }

        /// <summary>Sends on the transport channel.</summary>
        public void Send(Message message, TimeSpan timeout)
        {
            m_Inner.Send(message, timeout);
        }

        /// <summary>Sends on the transport channel.</summary>
        public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state)
        {
            return m_Inner.BeginSend(message, callback, state);
        }

        /// <summary>Sends on the transport channel.</summary>
        public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state)
        {
            return m_Inner.BeginSend(message, timeout, callback, state);
        }

        /// <summary>Sends on the transport channel.</summary>
        public void EndSend(IAsyncResult result)
        {
            m_Inner.EndSend(result);
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            m_Inner.Open(timeout);
            m_Listener.OwnEncoder(m_Inner);
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return m_Inner.BeginOpen(timeout, callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            m_Inner.EndOpen(result);
            m_Listener.OwnEncoder(m_Inner);
        }

        protected override void OnClose(TimeSpan timeout)
        {
            m_Listener.CloseBetweenTurns(() => m_Inner.Close(timeout));
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return GuardedTcpListener.Run(() => { OnClose(timeout); return true; }, callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            ((Task<bool>)result).GetAwaiter().GetResult();
        }

        protected override void OnAbort()
        {
            m_Listener.CloseBetweenTurns(m_Inner.Abort);
        }
    }
}
