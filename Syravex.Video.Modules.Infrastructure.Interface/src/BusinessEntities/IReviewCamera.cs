using System;
using System.Collections.Generic;
using System.ComponentModel;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Camera item. It raises PropertyChanged, so bindings see status changes such as
    /// RecordingStatus and ConnectionState.
    /// </summary>
    public interface IReviewCamera : IReviewObject, IExtensibleObject, IDisplayable, INotifyPropertyChanged
    {
        bool IsPTZ { get; set; }
        bool IsPanomorph { get; set; }
        bool HasAudioAssociated { get; set; }
        int IntelliStreamCameraNumber { get; set;}
        
        /// <summary>
        /// Whether the camera is currently recording or not.
        /// </summary>
        RecordingStatus RecordingStatus { get; set; }
        
        /// <summary>
        /// Whether Agent is able to connect with the camera or not. 
        /// </summary>
        ConnectionState ConnectionState { get; set; }
        IList<IReviewCameraGroup> CameraGroups { get; }

        /// <summary>
        /// The recorded range, seek time, continuous playback and time zone mode a recorded
        /// display of the camera opens with.
        /// </summary>
        DateTime Start { get; set; }
        DateTime End { get; set; }
        DateTime Seek { get; set; }
        bool ContinuousPlayback { get; set; }
        ReviewTimeZoneMode TimeZoneMode { get; set; }
    }
}
