/*
 * Exposes a fixed set of integer error codes for the video control, both to COM clients and to
 * managed code. Each code is a public static readonly field. The class implements
 * INextivaVideoControlErrors explicitly, and every interface getter only returns the matching
 * field, so the field is the one place where a value is set. A COM client creates the class by its
 * fixed GUID and sees only the interface, because no automatic class interface is generated. C#
 * code reads the static fields directly, without an instance. Nothing changes after type
 * initialization, so no call order is needed.
 */
namespace Syravex.VideoSolutions.Business.Client
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The NextivaVideoControl errors
    /// </summary>
    [ComVisible(true), Guid("7F35B626-77B8-4933-B602-9A4F2353566E"), ClassInterface(ClassInterfaceType.None)]
    public sealed class NextivaVideoControlErrors : INextivaVideoControlErrors
    {
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through an
        /// INextivaVideoControlErrors reference, which is how COM clients see it. Inside C#, the
        /// bare name CurrentSiteNotSet binds to the static field, not to this property. Reading it
        /// through the interface returns -2081947068.
        /// </summary>
        int INextivaVideoControlErrors.CurrentSiteNotSet
        {
            // There is a getter only, so a COM client cannot change a code. The field behind it is
            // readonly, so it cannot be reassigned after type initialization.
            get
            {
                return CurrentSiteNotSet;
            }
        }

        int INextivaVideoControlErrors.VideoControlDOMDocument
        {
            get
            {
                return VideoControlDOMDocument;
            }
        }

        int INextivaVideoControlErrors.UnableToDisplayOverlayOnVideoControl
        {
            get
            {
                return UnableToDisplayOverlayOnVideoControl;
            }
        }

        /// <summary>
        /// VideoControlUnknownError and UnknownVideoControlError, the next property, are separate
        /// codes with values -2081947053 and -2081946960. A caller that compares a result against
        /// one will not match the other.
        /// </summary>
        int INextivaVideoControlErrors.VideoControlUnknownError
        {
            get
            {
                return VideoControlUnknownError;
            }
        }

        int INextivaVideoControlErrors.UnknownVideoControlError
        {
            get
            {
                return UnknownVideoControlError;
            }
        }

        int INextivaVideoControlErrors.EncoderCommunicationError
        {
            get
            {
                return EncoderCommunicationError;
            }
        }

        /// <summary>
        /// This plain code (-2081946932) differs from the two StreamerCommunicationError_ variants
        /// further down. A check for this value alone misses those variants.
        /// </summary>
        int INextivaVideoControlErrors.StreamerCommunicationError
        {
            get
            {
                return StreamerCommunicationError;
            }
        }

        int INextivaVideoControlErrors.VSIPError
        {
            get
            {
                return VSIPError;
            }
        }

        int INextivaVideoControlErrors.ComServerCommunicationError
        {
            get
            {
                return ComServerCommunicationError;
            }
        }
        int INextivaVideoControlErrors.TourIsEmptyError
        {
            get
            {
                return TourIsEmptyError;
            }
        }
        int INextivaVideoControlErrors.CannotSynchronizeError
        {
            get
            {
                return CannotSynchronizeError;
            }
        }
        int INextivaVideoControlErrors.FileDoesNotExistError
        {
            get
            {
                return FileDoesNotExistError;
            }
        }
        int INextivaVideoControlErrors.VideoWasNotLoadedYetError
        {
            get
            {
                return VideoWasNotLoadedYetError;
            }
        }
        /// <summary>
        /// This display code (-2081946739) and CannotChangeQuality_BandwidthLimitationException
        /// (-2081946717) are distinct values, even though both names mention bandwidth limitation.
        /// </summary>
        int INextivaVideoControlErrors.CannotDisplayVideo_BandwidthLimitation
        {
            get
            {
                return CannotDisplayVideo_BandwidthLimitation;
            }
        }
        int INextivaVideoControlErrors.CannotDisplayVideo_MaximumInstances
        {
            get
            {
                return CannotDisplayVideo_MaximumInstances;
            }
        }
        /// <summary>
        /// This property returns -2081946735, and the ServerNotReachable variant below returns
        /// -2081946734. Both are separate from plain StreamerCommunicationError.
        /// </summary>
        int INextivaVideoControlErrors.StreamerCommunicationError_ReachedInstancesLimitation
        {
            get
            {
                return StreamerCommunicationError_ReachedInstancesLimitation;
            }
        }
        int INextivaVideoControlErrors.StreamerCommunicationError_ServerNotReachable
        {
            get
            {
                return StreamerCommunicationError_ServerNotReachable;
            }
        }
        int INextivaVideoControlErrors.MediaManagerIsNotReachable
        {
            get
            {
                return MediaManagerIsNotReachable;
            }
        }
        int INextivaVideoControlErrors.CustomQualityProfilePropertyNotSet
        {
            get
            {
                return CustomQualityProfilePropertyNotSet;
            }
        }
        int INextivaVideoControlErrors.StreamDisconnected_MediaServicesVideoLanCapacityThresholdExceeded
        {
            get
            {
                return StreamDisconnected_MediaServicesVideoLanCapacityThresholdExceeded;
            }
        }

        int INextivaVideoControlErrors.CannotDisplayVideo_VideoLanCapacityThresholdReached
        {
            get
            {
                return CannotDisplayVideo_VideoLanCapacityThresholdReached;
            }
        }
        int INextivaVideoControlErrors.CannotDisplayVideo_GraphicAdaptorError
        {
            get
            {
                return CannotDisplayVideo_GraphicAdaptorError;
            }
        }
        /// <summary>
        /// StreamDisconnected_UnknownError (-2081946726) is a different value from
        /// VideoControlUnknownError and from UnknownVideoControlError. A test for a generic unknown
        /// error has to name each of these it wants.
        /// </summary>
        int INextivaVideoControlErrors.StreamDisconnected_UnknownError
        {
            get
            {
                return StreamDisconnected_UnknownError;
            }
        }

        int INextivaVideoControlErrors.StreamDisconnected_SourceRemovedException
        {
            get
            {
                return StreamDisconnected_SourceRemovedException;
            }
        }

        int INextivaVideoControlErrors.StreamDisconnected_SystemTransmissionModeChangedException
        {
            get
            {
                return StreamDisconnected_SystemTransmissionModeChangedException;
            }
        }

        int INextivaVideoControlErrors.CannotDisplayVideo_MediaGatewayInternalError
        {
            get
            {
                return CannotDisplayVideo_MediaGatewayInternalError;
            }
        }

        int INextivaVideoControlErrors.StreamDisconnected_NoStreamFromDevice
        {
            get
            {
                return StreamDisconnected_NoStreamFromDevice;
            }
        }
        int INextivaVideoControlErrors.StreamDisconnected_DeviceOffline
        {
            get
            {
                return StreamDisconnected_DeviceOffline;
            }
        }
        int INextivaVideoControlErrors.StreamDisconnected_SiteNotReachableException
        {
            get
            {
                return StreamDisconnected_SiteNotReachableException;
            }
        }
        int INextivaVideoControlErrors.CannotDisplayVideo_TimeoutException
        {
            get
            {
                return CannotDisplayVideo_TimeoutException;
            }
        }

        /// <summary>
        /// The interface name drops the Error suffix of the field it returns,
        /// MediaFileNotSupportedError. The compiler checks only the interface member name, so
        /// renaming either side means keeping this pairing by hand.
        /// </summary>
        int INextivaVideoControlErrors.MediaFileNotSupported
        {
            get
            {
                return MediaFileNotSupportedError;
            }
        }

        /// <summary>
        /// This interface property returns the field CannotChangeQualityException, whose name has a
        /// suffix the property lacks. Its value is -2081946718.
        /// </summary>
        int INextivaVideoControlErrors.CannotChangeQuality
        {
            get
            {
                return CannotChangeQualityException;
            }
        }
        int INextivaVideoControlErrors.CannotChangeQuality_BandwidthLimitationException
        {
            get
            {
                return CannotChangeQuality_BandwidthLimitationException;
            }
        }
        int INextivaVideoControlErrors.CannotChangeQuality_MaximumPassthroughInstancesException
        {
            get
            {
                return CannotChangeQuality_MaximumPassthroughInstancesException;
            }
        }
        int INextivaVideoControlErrors.CannotChangeQuality_MaximumTranscodedInstancesException
        {
            get
            {
                return CannotChangeQuality_MaximumTranscodedInstancesException;
            }
        }
        int INextivaVideoControlErrors.CannotChangeQuality_MaximumUserBandwidthReachedException
        {
            get
            {
                return CannotChangeQuality_MaximumUserBandwidthReachedException;
            }
        }
        int INextivaVideoControlErrors.CannotChangeQuality_VideoLanCapacityThresholdReachedException
        {
            get
            {
                return CannotChangeQuality_VideoLanCapacityThresholdReachedException;
            }
        }

        /// <summary>
        /// The property returns CannotDispalyVideo_UnsupportedByPlatformError, whose name has an
        /// Error suffix the interface name does not. The spelling Dispaly is the same on both sides
        /// and must stay that way for the names to line up.
        /// </summary>
        int INextivaVideoControlErrors.CannotDispalyVideo_UnsupportedByPlatform
        {
            get
            {
                return CannotDispalyVideo_UnsupportedByPlatformError;
            }
        }

        /// <summary>
        /// Unlike the pairing above, this property and its field share the same name. Through the
        /// interface it returns -2081947703.
        /// </summary>
        int INextivaVideoControlErrors.CannotDispalyVideo_H265Audio
        {
            get
            {
                return CannotDispalyVideo_H265Audio;
            }
        }
        /// <summary>
        /// The codes are static readonly rather than const, so other assemblies read each value at
        /// run time instead of compiling in a copy. A changed number here reaches them without
        /// rebuilding them. Every getter above returns one of these fields, so this block is the
        /// only place to edit a value. Field initializers run at type initialization, before any
        /// getter can read them, even though the fields are declared after the properties.
        /// </summary>
        public static readonly int CurrentSiteNotSet = -2081947068;
        public static readonly int VideoControlDOMDocument = -2081947058;
        public static readonly int UnableToDisplayOverlayOnVideoControl = -2081947055;
        public static readonly int VideoControlUnknownError = -2081947053;
        public static readonly int UnknownVideoControlError = -2081946960;
        public static readonly int EncoderCommunicationError = -2081946933;
        public static readonly int StreamerCommunicationError = -2081946932;
        public static readonly int VSIPError = -2081946931;
        public static readonly int ComServerCommunicationError = -2081946830;
        public static readonly int TourIsEmptyError = -2081946751;
        public static readonly int CannotSynchronizeError = -2081946750;
        public static readonly int FileDoesNotExistError = -2081946747;
        public static readonly int VideoWasNotLoadedYetError = -2081946746;
        public static readonly int CannotDisplayVideo_BandwidthLimitation = -2081946739;
        public static readonly int CannotDisplayVideo_MaximumInstances = -2081946738;
        public static readonly int StreamerCommunicationError_ReachedInstancesLimitation = -2081946735;
        public static readonly int StreamerCommunicationError_ServerNotReachable = -2081946734;
        public static readonly int MediaManagerIsNotReachable = -2081946733;
        public static readonly int CustomQualityProfilePropertyNotSet = -2081946730;
        /// <summary>
        /// From this field down to StreamDisconnected_SystemTransmissionModeChangedException, each
        /// value is one higher than the line before, running from -2081946729 to -2081946712. A
        /// code added to this run needs a value not already taken. Nothing in the code checks that
        /// the codes are distinct, though none repeats at present.
        /// </summary>
        public static readonly int StreamDisconnected_MediaServicesVideoLanCapacityThresholdExceeded = -2081946729;
        public static readonly int CannotDisplayVideo_VideoLanCapacityThresholdReached = -2081946728;
        public static readonly int CannotDisplayVideo_GraphicAdaptorError = -2081946727;
        public static readonly int StreamDisconnected_UnknownError = -2081946726;
        public static readonly int CannotDisplayVideo_MediaGatewayInternalError = -2081946725;
        public static readonly int StreamDisconnected_SourceRemovedException = -2081946724;
        public static readonly int StreamDisconnected_NoStreamFromDevice = -2081946723;
        public static readonly int StreamDisconnected_DeviceOffline = -2081946722;
        public static readonly int StreamDisconnected_SiteNotReachableException = -2081946721;
        /// <summary>
        /// This is -2081946720, one of the consecutive run, and MediaFileNotSupportedError follows
        /// at -2081946719.
        /// </summary>
        public static readonly int CannotDisplayVideo_TimeoutException = -2081946720;
        public static readonly int MediaFileNotSupportedError = -2081946719;
        /// <summary>
        /// The CannotChangeQuality fields run from -2081946718 to -2081946713, one apart, in the
        /// order listed.
        /// </summary>
        public static readonly int CannotChangeQualityException = -2081946718;
        public static readonly int CannotChangeQuality_BandwidthLimitationException = -2081946717;
        public static readonly int CannotChangeQuality_MaximumPassthroughInstancesException = -2081946716;
        public static readonly int CannotChangeQuality_MaximumTranscodedInstancesException = -2081946715;
        public static readonly int CannotChangeQuality_MaximumUserBandwidthReachedException = -2081946714;
        public static readonly int CannotChangeQuality_VideoLanCapacityThresholdReachedException = -2081946713;
        /// <summary>
        /// This field closes the consecutive run with -2081946712. Its interface property appears
        /// earlier in the class, among the StreamDisconnected properties, so declaration order
        /// differs between the properties and the fields.
        /// </summary>
        public static readonly int StreamDisconnected_SystemTransmissionModeChangedException = -2081946712;
        /// <summary>
        /// These six fields form a separate run, falling by one per line from -2081947701 to
        /// -2081947706. Of them, only UnsupportedByPlatformError and H265Audio are returned by an
        /// interface property in this class. The other four can be read only as static fields from
        /// managed code.
        /// </summary>
        public static readonly int CannotDispalyVideo_UnsupportedByPlatformError = -2081947701;
        public static readonly int CannotDispalyVideo_UnsupportedD3DType = -2081947702;
        public static readonly int CannotDispalyVideo_H265Audio = -2081947703;
        public static readonly int CannotDispalyVideo_ProcessOutOfMemory = -2081947704;
        public static readonly int CannotDispalyVideo_D3DOutOfVideoMemory = -2081947705;
        /// <summary>
        /// CannotDisplayVideo_GeneralError is spelled Display, unlike the five fields above it, but
        /// it follows their run with -2081947706.
        /// </summary>
        public static readonly int CannotDisplayVideo_GeneralError = -2081947706;
        
    }
}
