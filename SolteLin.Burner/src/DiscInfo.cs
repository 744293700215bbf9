/*
 * Holds a snapshot of a disc's status, track range, erasability, session count and session state.
 * All values are copied from a native disc-info handle once, at construction. Later changes on the
 * native side are not reflected. A zero handle leaves every property at its default value, such as
 * 0 or false.
 */
using System;

namespace SolteLin.Burner
{
    public class DiscInfo
    {
        private DiscStatus              _discStatus;
        private short                   _firstTrack;
        private short                   _lastTrack;
        private bool                    _erasable;
        private short                   _sessions;
        private SessionState            _sessionState;


        public DiscStatus DiscStatus 
        {
            get { return _discStatus; } 
        }

        public short FirstTrack 
        {
            get { return _firstTrack; } 
        }

        public short LastTrack 
        {
            get { return _lastTrack; }
        }


        public bool Erasable 
        {
            get { return _erasable; }
        }

        public short Sessions 
        {
            get { return _sessions; }
        }

        public SessionState SessionState 
        {
            get { return _sessionState; }
        }


        /// <summary>
        /// Internal, so instances are created only inside this assembly from a native handle.
        /// </summary>
        internal DiscInfo(IntPtr nativeDiscInfo)
        {
            CopyFromNative(nativeDiscInfo);
        }

        /// <summary>
        /// The track and session values are narrowed to short by explicit casts.
        /// </summary>
        private void CopyFromNative(IntPtr nativeDiscInfo)
        {
            if (IntPtr.Zero == nativeDiscInfo) return;

            _discStatus = NativeAPI.DiscInfo_discStatus(nativeDiscInfo);
            _firstTrack = (short)NativeAPI.DiscInfo_firstTrack(nativeDiscInfo);
            _lastTrack = (short)NativeAPI.DiscInfo_lastTrack(nativeDiscInfo);
            _erasable = NativeAPI.DiscInfo_isErasable(nativeDiscInfo);
            _sessions = (short)NativeAPI.DiscInfo_sessions(nativeDiscInfo);
            _sessionState = NativeAPI.DiscInfo_sessionState(nativeDiscInfo);
        }
        
    }
}
