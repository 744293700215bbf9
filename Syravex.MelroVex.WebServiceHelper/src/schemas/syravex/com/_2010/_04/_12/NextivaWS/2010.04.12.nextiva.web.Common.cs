namespace schemas.syravex.com._2010._04._12.NextivaWS {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PtzCapabilities", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    [System.FlagsAttribute()]
    public enum PtzCapabilities : ulong {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PanWithoutSpeed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PanWithSpeed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetPanSpeed = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetPanSpeed = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutoPan = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TiltWithoutSpeed = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TiltWithSpeed = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetTiltSpeed = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetTiltSpeed = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZoomWithoutSpeed = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZoomWithSpeed = 1024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetZoomSpeed = 2048,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetZoomSpeed = 4096,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FocusWithoutSpeed = 8192,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FocusWithSpeed = 16384,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetFocusSpeed = 32768,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetFocusSpeed = 65536,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetAutoFocusMode = 131072,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IrisWithoutSpeed = 262144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IrisWithSpeed = 524288,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetIrisSpeed = 1048576,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetIrisSpeed = 2097152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetAutoIrisMode = 4194304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GoToPreset = 8388608,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetPreset = 16777216,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClearPreset = 33554432,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetNbOfSupportedPresets = 67108864,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordPattern = 134217728,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunPattern = 268435456,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StopRunningPattern = 536870912,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClearPattern = 1073741824,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetNbOfSupportedPatterns = 2147483648,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuOn = 4294967296,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuOff = 8589934592,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuLeft = 17179869184,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuRight = 34359738368,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuUp = 68719476736,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuDown = 137438953472,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuEnter = 274877906944,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuPrevious = 549755813888,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MenuNext = 1099511627776,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetAuxiliary = 2199023255552,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClearAuxiliary = 4398046511104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetAuxiliaryState = 8796093022208,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetNbOfSupportedAuxiliaries = 17592186044416,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllStop = 35184372088832,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FlipCamera180Degrees = 70368744177664,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetCameraToHomePosition = 140737488355328,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetCameraPosition = 281474976710656,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetCameraPosition = 562949953421312,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RebootPtzCamera = 1125899906842624,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CombinedPanTilt = 2251799813685248,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Passthrough = 4503599627370496,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PtzMenuCommand", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum PtzMenuCommand {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Show = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hide = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Up = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Down = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Left = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Right = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enter = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Next = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Previous = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PtzOperation", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum PtzOperation {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PanRight = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PanLeft = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TiltUp = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TiltDown = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZoomTele = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZoomWide = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FocusNear = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FocusFar = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IrisOpen = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IrisClose = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllStop = 1024,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecentUserMediaQueryProperties", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum RecentUserMediaQueryProperties {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastUsed = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartTime = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndTime = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CameraID = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecorderSearchProperties", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum RecorderSearchProperties {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecorderID = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Name = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Description = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IPAddress = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScreenLayout", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum ScreenLayout {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneByOne = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TwoByOne = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TwoByTwo = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThreeByOne = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThreeByTwo = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThreeByThree = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FourByOne = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FourByTwo = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FourByThree = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FourByFour = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerRole", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum ServerRole {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Master = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Recorder = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MediaGateway = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Esm = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StartupType", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum StartupType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Auto = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Manual = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Status", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum Status {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartPending = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StopPending = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Running = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContinuePending = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PausePending = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Paused = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StillImageFormat", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum StillImageFormat {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JpegLow = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JpegMedium = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JpegHigh = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JpegMaximum = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Png24 = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StillImageResize", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum StillImageResize {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoResize = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExactXYSize = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExactXSizeKeepAspectRatioOnY = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExactYSizeKeepAspectRatioOnX = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StorageUse", Namespace="http://schemas.syravex.com/2010/04/12/NextivaWS/")]
    public enum StorageUse {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonNextiva = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NextivaApplicative = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NextivaMediaStorageRecorder = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NextivaMediaStorageArchive = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NextivaMediaStorageEsm = 4,
    }
}
