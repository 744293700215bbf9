/*
 * Declares the kinds of attachment an investigation can carry: alarm, audio, face crop, file,
 * image and video. Each one extends IReviewInvestigationAttachment together with the
 * review-object, extensible and property-change contracts. All but the alarm and audio kinds also
 * inherit IDisplayable, so those four can be shown.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IReviewInvestigationAlarmAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged
    {
        IReviewAlarm Alarm { get; set; }
        string Description { get; set; }
    }

    /// <summary>
    /// IReviewInvestigation offers no typed view for this kind. StartTime and EndTime bound the
    /// clip, and AudioID is a plain settable string.
    /// </summary>
    public interface IReviewInvestigationAudioAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged
    {
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
        string AudioID { get; set; }
    }

    public interface IReviewInvestigationFaceCropAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged, IDisplayable
    {
        /// <summary>
        /// A get-only property that returns a mutable List, so callers change the face crop's
        /// videos by adding to or removing from the list, not by replacing it.
        /// </summary>
        List<IReviewFaceCropVideoAttachment> VideoAttachments { get; }
        string FileName { get; }
    }

    /// <summary>
    /// A file attached to an investigation; FilePath is set when the file is saved locally.
    /// </summary>
    public interface IReviewInvestigationFileAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged, IDisplayable
    {
        string FilePath { get; set; }
        string FileName { get; set; }
        /// <summary>
        /// The file as a review object, held beside the FilePath and FileName strings, which are
        /// set on their own.
        /// </summary>
        IReviewFile File { get; set; }
    }

    public interface IReviewInvestigationImageAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged, IDisplayable
    {
        IReviewImage Image { get; set; }
        /// <summary>
        /// ImagePath and FileName are read-only here, unlike the settable Image beside them.
        /// </summary>
        string ImagePath { get; }
        string FileName { get; }
    }

    public interface IReviewInvestigationVideoAttachment : IReviewInvestigationAttachment, IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged, IDisplayable
    {
        IReviewCamera Camera { get; }
        /// <summary>
        /// The digital PTZ position and the preset name are settable, while the camera and the
        /// Start to End range are read-only.
        /// </summary>
        IReviewDigitalPtzPosition Position { get; set; }
        string DigitalPresetName { get; set; }
        DateTime End { get; }
        DateTime Start { get; }
    }
}
