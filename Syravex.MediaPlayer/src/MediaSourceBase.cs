/*
 * Gives an abstract media source a load and unload lifecycle, running the subclass's InternalLoad
 * and InternalUnload either on the calling thread or through an AsyncInvoker. The invoker is
 * either passed in and shared, or created per instance with its InvokeError wired to
 * m_AsyncInvoker_InvokeError. Unload unhooks that handler and clears the invoker reference.
 * Disposal runs a synchronous Unload if one has not happened yet, then disposes an invoker this
 * instance created. Each instance takes its ContextId from ContextIdGenerator.New at construction.
 */
using System;
using System.Threading;
using Syravex.Logging;
using Syravex.MediaPlayer.Utils;
using Syravex.Diagnostics;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Responsible for providing data to be passed downstream.
    /// The data represent FOs and SOs sent by a transport layer.
    /// All other classes can obtain the data needed by subscribing to MediaSource events.
    /// </summary>
    internal abstract class MediaSourceBase : AsyncInvoker.AsyncErrorHandler, IDisposable
    {
        #region Members
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        #region Locks
        protected object aq = new object();                 //Locker for action queque
        #endregion
        protected AsyncInvoker m_AsyncInvoker;
        protected bool m_bIsAsyncInvokerOwner;
        /// <summary>
        /// Kept apart from m_AsyncInvoker because Unload sets that field to null, and OnDispose
        /// still needs this reference to dispose the invoker it created.
        /// </summary>
        private AsyncInvoker m_ownedAsyncInvoker;
        #region Properties

        private readonly int m_videoControlId;
        #region IsDisconnected
        public bool Disconnected
        {
            get;protected set;
        }

        internal string PropertyName
        {
            get;set;
        }
        #endregion
        #region ContextId
        private readonly UInt32 m_contextId;
        public UInt32 ContextId
        {
            get { return m_contextId; }
        }
        #endregion
        #endregion
        #endregion

        #region Constructors and Finalizer
        /// <summary>
        /// Leaves m_videoControlId at 0, so the invoker created here gets 0 as its video control
        /// id.
        /// </summary>
        public MediaSourceBase()
        {
            //creating UNIQUE identifier for each and every MS instance
            m_contextId = ContextIdGenerator.New;
            InitAsyncInvoker(null);
        }
        /// <summary>
        /// A non-null asyncInv is shared, so this instance never disposes it. A null one makes the
        /// instance create and own its invoker.
        /// </summary>
        protected MediaSourceBase(AsyncInvoker asyncInv,int videoControlId)
        {
            m_videoControlId = videoControlId;
            //creating UNIQUE identifier for each and every MS instance
            m_contextId = ContextIdGenerator.New;
            InitAsyncInvoker(asyncInv);
        }
        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization, so
        /// reaching it is logged as fatal.
        /// </summary>
        ~MediaSourceBase()
        {
            if (m_logger != null)
            {
                m_logger.Fatal("~MediaSourceBase was called!!!");
            }
            Dispose(false);
        }
        #endregion

        #region private methods

        void InitAsyncInvoker(AsyncInvoker asyncInv)
        {
            if (asyncInv == null)
            {
                // The callback argument is null unless the concrete subclass implements
                // IAsyncInvokerCallback.
                m_AsyncInvoker = new AsyncInvoker(this as IAsyncInvokerCallback,m_videoControlId);
                m_AsyncInvoker.InvokeError += new AsyncInvoker.InvokeErrorDelegate(m_AsyncInvoker_InvokeError);
                m_bIsAsyncInvokerOwner = true;
                m_ownedAsyncInvoker = m_AsyncInvoker;
            }
            else
            {
                m_AsyncInvoker = asyncInv;
                m_bIsAsyncInvokerOwner = false;
            }
        }
        #endregion
        #region IDisposable interface
        private bool m_disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_disposed makes OnDispose run at most once, whether it is reached from Dispose or from
        /// the finalizer.
        /// </summary>
        public void Dispose(bool explicitDisposing)
        {
            if (!m_disposed)
            {
                OnDispose();
                m_disposed = true;
            }
        }
        #endregion
        #region public methods

        public AsyncInvoker AsyncInvoker
        {
            get { return m_AsyncInvoker; }
        }
        #endregion
        #region
        protected virtual void OnDispose()
        {
            // m_AsyncInvoker is still set only if Unload has not run. In that case the source is
            // unloaded synchronously before its own invoker is disposed.
            if (m_bIsAsyncInvokerOwner && m_ownedAsyncInvoker != null)
            {
                if (m_AsyncInvoker != null)
                {
                    Unload( ExecutionMode.Sync );
                }
                m_ownedAsyncInvoker.Dispose();
                m_ownedAsyncInvoker = null;
            }
        }
        #endregion
        #region Protected methods
        protected abstract void InternalUnload();
        protected abstract void InternalLoad();
        #endregion

        #region Public Methods
        /// <summary>
        /// Requires m_AsyncInvoker to be non-null, so it must not be called after Unload has
        /// cleared it.
        /// </summary>
        public void Load( ExecutionMode mode )
        {
            if( mode == ExecutionMode.Async )
            {
                m_logger.Info( "Invoking Load asynchroniously " );

                m_AsyncInvoker.Invoke( new InternalLoadDelegate( InternalLoad ) );
            }
            else // sync
            {
                var apartment = Thread.CurrentThread.GetApartmentState( );

                // On an MTA thread the load runs inline. On any other apartment it is marshalled
                // to the invoker, and the caller blocks until it finishes.
                if( apartment == ApartmentState.MTA )
                {
                    InternalLoad( );
                }
                else
                {
                    m_logger.Info( "Invoking Load in an MTA apartment: " );

                    m_AsyncInvoker.InvokeAndWait( new InternalLoadDelegate( InternalLoad ) );
                }
            }
        }

        public void Unload( ExecutionMode mode )
        {
            if( mode == ExecutionMode.Async )
            {
                m_logger.Info( "Invoking unload asynchronously " );

                // The null checks let Unload be called again after an earlier Unload, which leaves
                // the field null.
                if( m_AsyncInvoker != null )
                {
                    m_AsyncInvoker.Invoke( new InternalUnloadDelegate( InternalUnload ) );
                }
            }
            else // sync
            {
                var apartment = Thread.CurrentThread.GetApartmentState( );

                if( apartment == ApartmentState.MTA )
                {
                    InternalUnload( );
                }
                else
                {
                    m_logger.Info( "Invoking Unload in an MTA apartment: " );

                    if( m_AsyncInvoker != null )
                    {
                        m_AsyncInvoker.InvokeAndWait( new InternalLoadDelegate( InternalUnload ) );
                    }
                }
            }

            // Removing a handler that was never added, as with an injected invoker, leaves the
            // event unchanged.
            if( m_AsyncInvoker != null )
            {
                m_AsyncInvoker.InvokeError -= new AsyncInvoker.InvokeErrorDelegate( m_AsyncInvoker_InvokeError );
            }

            // Any asynchronously queued InternalUnload still runs, because the invoker keeps its
            // own reference to the delegate.
            m_AsyncInvoker = null;
        }
        #endregion
    }
}
