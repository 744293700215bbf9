using System;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Error codes for discovery.
    /// </summary>
    [Serializable]
    public enum DiscoveryErrorEnum
    {
        /// <summary>
        /// An unexpected error was encountered.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// No error occurred.
        /// </summary>
        NO_ERROR,

        /// <summary>
        /// A failure occured while trying to contact the specified host.
        /// </summary>
        HOST_UNREACHABLE,

        /// <summary>
        /// A general network error occurred while attempting to execute a remote call or HTTP request.
        /// </summary>
        CONNECTION_ERROR,

        /// <summary>
        /// Remote host rejected specified credentials (wrong username or password).
        /// </summary>
        CREDENTIALS_ERROR,

        /// <summary>
        /// IP address is invalid (within APIPA address range).
        /// </summary>
        INVALID_IP_APIPA,

        /// <summary>
        /// An invalid value was specified for one or more parameters.
        /// </summary>
        INVALID_PARAMS_ERROR,

        /// <summary>
        /// One or more expected parameters was NULL.
        /// </summary>
        MISSING_PARAMS_ERROR,

        /// <summary>
        /// The specified VSIP port number is invalid.
        /// </summary>
        INVALID_VSIP_PORT,

        /// <summary>
        /// Discovered VideoDecoder's discovery mode was inconsistent with ours.
        /// </summary>
        INVALID_VIDEO_DECODER_DISCOVERY_MODE,

        /// <summary>
        /// Discovered VideoRecevier's discovery mode was inconsistent with ours.
        /// </summary>
        INVALID_VIDEO_RECEIVER_MODE,

        /// <summary>
        /// The request could not be processed because another action was in progress.
        /// </summary>
        PENDING_ACTION,

        /// <summary>
        /// Current service is not valid for the site.
        /// </summary>
        INVALID_SITE,

        /// <summary>
        /// Method not implemented.
        /// </summary>
        NOT_IMPLEMENTED,

        /// <summary>
        /// A missing connector in a multi-connector device.
        /// </summary>
        DUPLICATE_CONNECTORS,

        /// <summary>
        /// First connector is not DVI in dual screen mode.
        /// </summary>
        DUAL_SCREEN_FIRST_NOT_DVI,

        /// <summary>
        /// Unexpected error occurred.
        /// </summary>
        UNEXPECTED_ERROR,

        /// <summary>
        /// Has no summary. Being last, it keeps every earlier code at its current numeric value, so
        /// new codes must also be added at the end.
        /// </summary>
        DISCOVERY_UNSAFE,

        /// <summary>Same as <see cref="NO_ERROR"/> (the name the device management helpers use).</summary>
        NoError = NO_ERROR,
        /// <summary>The name the control center uses for <see cref="UNKNOWN"/>.</summary>
        Unknown = UNKNOWN,
        /// <summary>The name the control center uses for <see cref="NO_ERROR"/>.</summary>
        Success = NO_ERROR,
        /// <summary>The name the control center uses for <see cref="NO_ERROR"/>.</summary>
        FullyDiscovered = NO_ERROR,
        /// <summary>The name the control center uses for <see cref="UNEXPECTED_ERROR"/>.</summary>
        UnExpected = UNEXPECTED_ERROR,
        /// <summary>The name the control center uses for <see cref="HOST_UNREACHABLE"/>.</summary>
        UnitNotFoundOrUnreachable = HOST_UNREACHABLE,
        /// <summary>The name the control center uses for <see cref="CONNECTION_ERROR"/>.</summary>
        ConnectionParametersInvalid = CONNECTION_ERROR,
        /// <summary>The name the control center uses for <see cref="CREDENTIALS_ERROR"/>.</summary>
        CredentialsError = CREDENTIALS_ERROR,
        /// <summary>The name the control center uses for <see cref="DISCOVERY_UNSAFE"/>.</summary>
        DiscoveryUnsafe = DISCOVERY_UNSAFE,
        /// <summary>The name the control center uses for <see cref="INVALID_IP_APIPA"/>.</summary>
        InvalidIpAddressApipa = INVALID_IP_APIPA,
        /// <summary>The name the control center uses for <see cref="INVALID_PARAMS_ERROR"/>.</summary>
        InvalidParametersError = INVALID_PARAMS_ERROR,
        /// <summary>The name the control center uses for <see cref="MISSING_PARAMS_ERROR"/>.</summary>
        MissingParametersError = MISSING_PARAMS_ERROR,
        /// <summary>The name the control center uses for <see cref="INVALID_VSIP_PORT"/>.</summary>
        InvalidVsipPort = INVALID_VSIP_PORT,
        /// <summary>The name the control center uses for <see cref="PENDING_ACTION"/>.</summary>
        InDiscovery = PENDING_ACTION,
        /// <summary>The name the control center uses for <see cref="INVALID_SITE"/>.</summary>
        DeviceBelongToForeignSite = INVALID_SITE,
        /// <summary>The name the control center uses for <see cref="NOT_IMPLEMENTED"/>.</summary>
        NotSupported = NOT_IMPLEMENTED,
        /// <summary>The name the control center uses for <see cref="DUPLICATE_CONNECTORS"/>.</summary>
        DuplicateConnectors = DUPLICATE_CONNECTORS,
        /// <summary>The name the control center uses for <see cref="DUAL_SCREEN_FIRST_NOT_DVI"/>.</summary>
        DualScreenFirstNotDvi = DUAL_SCREEN_FIRST_NOT_DVI,
        /// <summary>The name the control center uses for <see cref="INVALID_VIDEO_DECODER_DISCOVERY_MODE"/>.</summary>
        InvalidDecoderDiscoveryMode = INVALID_VIDEO_DECODER_DISCOVERY_MODE,
        /// <summary>The name the control center uses for <see cref="INVALID_VIDEO_RECEIVER_MODE"/>.</summary>
        InvalidReceiverMode = INVALID_VIDEO_RECEIVER_MODE,
    };
}
