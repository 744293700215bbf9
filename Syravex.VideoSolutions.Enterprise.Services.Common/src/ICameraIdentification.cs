/*
 * Declares lookups for cameras, monitors, sequences, salvos and streams, four Hashtable info
 * properties, a FindMedia search by camera and time window, and ForceNext...Refresh calls for
 * sequences, salvos, cameras and monitors.
 */
using System;
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ICameraIdentification
    {
        Hashtable CamerasInfo { get; }
        Hashtable MonitorsInfo { get; }
        Hashtable SequencesInfo { get; }
        Hashtable ComplexSequencesInfo { get; }
        /// <summary>
        /// Reports success as a bool and passes the label back through the ref parameter; the other
        /// overload returns a CameraInfo instead.
        /// </summary>
        bool GetCameraInfo( int cameraId , ref string cameraLabel );
        ISequenceInfo GetSequenceInfo( int sequenceId );
        ISequenceInfo GetSequenceInfo( int sequenceId, bool complex );
        ISalvoInfo GetSalvoInfo( int salvoId );
        IMediaObjectCollection FindMedia( int cameraId, DateTime start, TimeSpan duration, LocalMediaType type );
        int GetCameraIdFromVideoInputUniqueId( string videoInputUniqueId );
        void ForceNextSequenceRefresh();
        void ForceNextSalvoRefresh();
        void ForceNextCameraRefresh();
        void ForceNextMonitorRefresh();
        CameraInfo GetCameraInfo( int cameraId );
        IStreamInfo GetStreamInfo( string resourceID );
        IStreamInfo GetStreamInfo( string resourceID, bool recorderStream );
    }
}
