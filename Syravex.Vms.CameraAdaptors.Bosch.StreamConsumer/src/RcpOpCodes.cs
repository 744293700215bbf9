using System.Linq;

namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of supported op codes
    /// </summary>
    public enum RcpOpCodes
    {
        ///<summary>
        /// 42 - op:0x2A - get and set
        ///</summary>
        UnitName=42,

        ///<summary>
        /// 37  - op: 0x25 - get and set
        ///</summary>
        UnitId=37,

        ///<summary>
        /// op: 0x19 - get and set
        ///</summary>
        CameraName = 25,

        ///<summary>
        /// "auto-adapt" or "warp-correction" - get and set
        ///</summary>
        AutoVideoQualityMode=2690,
        

        /// <summary>
        /// op: 0xFF10 - only "get"
        /// </summary>
        CapabilityList = 65296,

        /// <summary>
        /// op: 0x0811 - only "set" - not validated, set as "0" 
        /// </summary>
        BoardReset = 2065,//CamReboot


        /// <summary>
        /// op: 0x13d - only "set" 
        /// </summary>
        LedBlinking = 317, //DiagLEDBlinkRate

        /// <summary>
        /// op: 0xFF11 - only "get" - not validated
        /// </summary>
        CoderList = 65297,

        /// <summary>
        /// op: 0xFFC1 - only "get"- not validated 
        /// </summary>
        ActiveConnectionList = 65473, 
        
        /// <summary>
        /// op: 0x0AA2 - only "get" - not validated 
        /// </summary>
        NightModeState = 2722, 

        
        /// <summary>
        /// only get           -- length 14
        /// 0600 (1536)
        ///  00 coder 
        ///     00 framesPerSec
        ///        00 GOP
        ///          00 hires
        ///            00 0000 resolution
        ///              0000 bitrate
        ///                   ???? Q1
        ///                        ??? Q2
        ///                            ????? Q3
        /// 
        /// 00060001000000000000096400000064
        /// coder --------^^ 
        /// framerate ---------^^
        /// GOP ------------------^ 
        /// resolution --------------^^ 
        /// bitrate -------------------^^
        ///  Q1-2-3 -----------------------^^^^- can be only one Q, but then need to check LenVarListCnt (first parameter) 
        /// </summary>
        Mpeg4CurrentParams = 1536,

        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4IntraFrameDistance = 1540, 
        
        /// <summary>
        /// only set - used without parameters to cahnge to next intraframe request
        /// </summary>
        Mpeg4IntraFrameRequest = 1541, 
        
        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4FrameSkipRatio = 1542, 
        
        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4BandwidthKbps = 1543, 

        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4Resolution = 1544, //0 = QCIF; 1=CIF; 2=TWOCIF; 3=FOURCIF; 4=HALFD1; 5=THIRDD1

        /// <summary>
        /// op: 0x0612. Values here are written in decimal, so 1554 is 0x0600 (1536) plus 0x12 (18),
        /// next to the other 0x06xx MPEG4 codes.
        /// </summary>
        Mpeg4BandwidthKbpsSoftLimit = 1554, 



        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4AVCIFrameQuant = 1557, 
        /// <summary>
        /// op: 0x0620 (1536 + 32). It is the P-frame counterpart of Mpeg4AVCIFrameQuant, but its
        /// value is not adjacent.
        /// </summary>
        Mpeg4AVCPFrameQuant = 1568, 

        /// <summary>
        /// get and set
        /// </summary>
        Mpeg4AVCGopStructure = 2708,

        /// <summary>
        /// op: 0x0602, between Mpeg4CurrentParams (0x0600) and Mpeg4IntraFrameDistance (0x0604).
        /// </summary>
        Mpeg4ProfileName = 1538,
        
        /// <summary>
        /// op: 0x0AD3. It is one above H264EncoderConfig (0x0AD2), so the two entries appear here
        /// in reverse numeric order.
        /// </summary>
        H264EncoderOperationMode = 2771,
        H264EncoderConfig = 2770,
        /// <summary>
        /// op: 0x0802, in the same 0x08xx block as BoardReset (0x0811).
        /// </summary>
        ViprocCustomParams = 2050,
        /// <summary>
        /// op: 0x0A38. ViprocStopConfigEdit is the next code, 0x0A39, so the pair differs only in
        /// the low bit.
        /// </summary>
        ViprocStartConfigEdit = 2616,
        ViprocStopConfigEdit = 2617,
        /// <summary>
        /// op: 0x0ACA.
        /// </summary>
        ViprocAlarmAggregationTime = 2762,

        /// <summary>
        /// only get - no data
        /// </summary>
        PTZControllerAvailable = 2641,

        /// <summary>
        /// 2469 : FIX
        /// comand structure as in bicom protocol
        /// </summary>
        Bicom = 2469,

        
        /// <summary>
        /// op: 0xff0d - only "set" - valid only for paramters from Bicom protocol
        /// </summary>
        Disconnect = 65293,
        

        /// <summary>
        /// op: 0x0982 - for open
        /// </summary>
        VideoCurrentParamsCoderNbr = 2434,

        /// <summary>
        /// op: 0x029E.
        /// </summary>
        MaxNbrOfEncStreams = 670,

        /// <summary>
        /// op: 0x0A1E.
        /// </summary>
        ConnectUrl = 2590,

        /// <summary>
        /// op: 0x0701.
        /// </summary>
        UploadProgress = 1793,

        /// <summary>
        /// The three video input codes are consecutive: brightness 0x092A, contrast 0x092B,
        /// saturation 0x092C. They are listed here out of numeric order.
        /// </summary>
        VideoInputBrightness = 2346,
        VideoInputSaturation = 2348,
        VideoInputContrast = 2347,

        /// <summary>
        /// 185 
        /// </summary>
        SystemUptime=185,

        /// <summary>
        /// op: 0x504 - only gets - returns 808.0x500 0x1800
        /// </summary>
        VideoInputFormat = 1284
    }
}
