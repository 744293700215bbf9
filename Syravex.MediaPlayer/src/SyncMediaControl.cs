using System;
using Syravex.MediaCoreLib;
using Syravex.MediaCore.FiltersLib;
using Syravex.Logging;

using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer
{
    public class SyncMediaControl : BaseMediaControl
    {
        #region Constructors

        // *** Constructors ***

        public SyncMediaControl( int videoControlId )
            : base( videoControlId ) { }

        public SyncMediaControl( bool bUseClock, int videoControlId )
            : base( bUseClock, videoControlId  ) { }

        internal SyncMediaControl( StopCondition abortCondition, int videoControlId )
            : base( abortCondition, videoControlId ) { }


        #endregion

        #region Player Control Methods

        /// <summary>
        /// Abort first, outside the lock, so that an operation holding SyncRoot while it waits is
        /// released and gives up the lock. Otherwise this call would block behind it.
        /// </summary>
        public override void Stop()
        {
            // Release anyone who is waiting on the player - set breaker
            m_abortOperation.abort();

            // The breaker is reset only once the lock is held, so any waiter released above has
            // already left. Later waits then start unaborted.
            lock ( this.SyncRoot )
            {
                // Reset breaker
                m_abortOperation.reset();

                // Stop player
                base.Stop( );
            }
        }

        // *** Properties ***
        public override DateTime Position
        {
            // Same abort-then-lock order as Stop, so that a seek is never queued behind a blocked
            // wait.
            set
            {
                // Release anyone who is waiting on the player - set breaker
                m_abortOperation.abort();

                lock ( this.SyncRoot )
                {
                    // Reset breaker
                    m_abortOperation.reset();

                    // Position player
                    base.Position = value;
                }
            }
        }

        public override double Rate
        {
            // Same abort-then-lock order as Stop, so that a speed change is never queued behind a
            // blocked wait.
            set
            {
                // Release anyone who is waiting on the player - set breaker
                m_abortOperation.abort();

                lock ( this.SyncRoot )
                {
                    // Reset breaker
                    m_abortOperation.reset();

                    // Change speed
                    base.Rate = value;
                }
            }
        }

        #endregion
    }
}
