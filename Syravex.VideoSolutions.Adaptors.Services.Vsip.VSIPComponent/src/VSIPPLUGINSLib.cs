/*
 * Defines structures that mirror native memory layouts so configuration, serial, header and VSIP
 * message data can be passed to COM or unmanaged code. Each structure is ComVisible with a fixed
 * Guid and uses sequential layout with 4-byte packing, so fields keep their declaration order and
 * no field is aligned past 4 bytes. Each message structure begins with the shared header
 * structure, and the media-control request and response have the same fields.
 */
namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("047C9968-B452-4EB6-B268-4A3A5565C13B"), ComVisible(true)]
    public struct SMARTSIGHT_PROP_VIDEO_CONFIG
    {
        public int dwValidParams;
        public int nStreamProtocol;
        public int nInputFilter;
        public int nRateControl;
        /// <summary>
        /// Marshaled as 17 (0x11) bytes stored inline; after four 4-byte ints it takes offsets 16
        /// through 32, so padding moves nDecoderSource to offset 36.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x11)]
        public byte[] strDestIP;
        public int nDecoderSource;
        public int nDecoderConnectionType;
        public int nEncoderStreamingState;
        public int nDecoderStreamingState;
        public int nDecoderTransportProtocol;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("A985C2FF-7F6D-4D75-9E58-A29442F45DAB"), ComVisible(true)]
    public struct SMARTSIGHT_SERIAL_CONFIG
    {
        public int dwValidParams;
        public int nBaudRate;
        public int nLineDriver;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("3E83C4F3-8243-4190-A5D9-635963C80C15"), ComVisible(true)]
    public struct VSIPMSG_HEADER
    {
        public int nProtocolVersion;
        /// <summary>
        /// Sits at offset 4 after the int; three padding bytes follow, so nTransactionNumber lands
        /// at offset 8 and the header is 16 bytes.
        /// </summary>
        public byte cMsgType;
        public int nTransactionNumber;
        public int nLength;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("19F8AF7A-48F2-4E3D-BF4E-3996BCBF923E"), ComVisible(true)]
    public struct VSIPMSG_IC_REQUEST_MSG
    {
        /// <summary>
        /// The header is the only member, so this message has the header's 16-byte layout.
        /// </summary>
        public VSIPMSG_HEADER VsipHeader;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("DC950D61-4130-46AE-A105-A8D3CF888398"), ComVisible(true)]
    public struct VSIPMSG_MEDIA_CONTROL_CONFIG
    {
        public int nId;
        /// <summary>
        /// cValueType and ucValue take offsets 4 and 5; two padding bytes then place usValue at
        /// offset 8.
        /// </summary>
        public byte cValueType;
        public byte ucValue;
        public int usValue;
        public int uiValue;
        public int iValue;
        /// <summary>
        /// Marshaled as a pointer to a BSTR at offset 20, not as inline text.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrValue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("E75BEB93-BB23-4A92-A8A4-4416DD89C24B"), ComVisible(true)]
    public struct VSIPMSG_MEDIA_CONTROL_GETCONFIGREQUEST_MSG
    {
        public VSIPMSG_HEADER VsipHeader;
        public VSIP_GUID guid;
        public int nListCount;
        public VSIPMSG_MEDIA_CONTROL_CONFIG ConfigList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("9D730ECA-1118-47EE-8D53-AA58B48BE306"), ComVisible(true)]
    public struct VSIPMSG_MEDIA_CONTROL_GETCONFIGRESPONSE_MSG
    {
        /// <summary>
        /// Field order and types match the request structure, so both have the same layout.
        /// </summary>
        public VSIPMSG_HEADER VsipHeader;
        public VSIP_GUID guid;
        public int nListCount;
        public VSIPMSG_MEDIA_CONTROL_CONFIG ConfigList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4), Guid("C9A349D6-F6A8-4478-960A-EF6ADFCF5210"), ComVisible(true)]
    public struct VSIPMSG_XML_MSG
    {
        public VSIPMSG_HEADER VsipHeader;
        /// <summary>
        /// Marshaled as a BSTR pointer placed directly after the 16-byte header.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrXmlMsg;
    }
}
