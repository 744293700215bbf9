/*
 * Declares the USB keyboard key enumeration and the interfaces for sites and site groups. A site
 * combines its information, its clock and its connection settings. A group holds child groups and
 * site information, so groups form a tree that is walked down through Groups and up through
 * Parent.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.Collections.Generic;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.VideoSolutions.Business.Client;
    using Syravex.VideoSolutions.Business.Common;

    /// <summary>
    /// Keys on a USB keyboard; None marks a key that has no mapping.
    /// </summary>
    public enum ReviewUsbKey
    {
        /// <summary>
        /// No member has an explicit value, so each takes its position: One is 0 and Zero is 9.
        /// Inserting or reordering members renumbers every member that follows, which matters
        /// wherever these values are stored or compared as integers.
        /// </summary>
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Zero,
        Camera,
        Monitor,
        Live,
        Receiver,
        Recorded,
        AckAlarm,
        PrevCamera,
        NextCamera,
        PrevTile,
        NextTile,
        StartTour,
        StopTour,
        StartSalvo,
        StopSalvo,
        Preset,
        ClearMonitor,
        PrevLayout,
        NextLayout,
        FocusNear,
        FocusFar,
        IrisOpen,
        IrisClose,
        ToggleReview_VM,
        /// <summary>
        /// None is a separate member from valNone, and the two have different values.
        /// </summary>
        None,
        Site,
        Enter,
        Tag,
        Keypad_4,
        Keypad_6,
        Keypad_PageUp,
        Keypad_PageDown,
        Keypad_Period,
        valNone,
        valCenter,
        valCenterOn,
        valFocusFar,
        valFocusNear,
        valIrisClose,
        valIrisOpen,
        valLightOff,
        valLightOn,
        valPresetGo,
        valPresetSet,
        valPresetClear,
        valWashOff,
        valWashOn,
        valWiperOff,
        valWiperOn,
        valZoomIn,
        valZoomOut,
        valRotationLeft,
        valRotationRight,
        valAuxOn,
        valAuxOff,
        valPanLeft,
        valPanRight,
        valTiltUp,
        valTiltDown,
        valPatternGo,
        valPatternSet,
        valTourGo,
        valTourStop,
        valAutoFocus,
        valAutoIris,
        valMenu,
        QuickQuery,
    }

    /// <summary>
    /// A connected site with its information, its clock and its connection settings.
    /// </summary>
    public interface IReviewSite : IReviewObject, IExtensibleObject
    {
        IReviewSiteInformation SiteInformation { get; }

        DateTime SystemTime { get; }

        IReviewConnectionSettings ConnectionSettings { get; }
    }

    /// <summary>
    /// A node in a tree of site groups; Parent is the node above it.
    /// </summary>
    public interface IReviewSiteGroup : IReviewObject, IExtensibleObject
    {
        IReviewSiteGroup Parent { get; }

        IList<IReviewSiteGroup> Groups { get; }

        /// <summary>
        /// A group lists its sites as site information, not as IReviewSite objects.
        /// </summary>
        IList<IReviewSiteInformation> Sites { get; }
    }
}
