namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    /// <summary>
    /// list of bicom op codes
    /// </summary>
    public enum RcpBicomOpCodes
    {
        /// <summary>
        /// 131392
        /// 020140
        /// </summary>
        MacAddress = 131392,

        /// <summary>
        /// 262416
        /// 040110
        /// </summary>
        shutter = 262416,

        /// <summary>
        /// The shortest shutter speed in automatic mode.
        /// 262417
        /// 040111
        /// </summary>
        shutterSpeed = 262417,

        /// <summary>
        /// Sensitivity level, where one full level multiplies with one if shutterSpeed = timeToDark.
        /// 262418
        /// 040112
        /// </summary>
        shutterMaxSensUp = 262418,

        /// <summary>
        /// shuttermaxsensup * timeToDark = lowest shutter speed
        /// 262419
        /// 040113
        /// </summary>
        shutterDefaultAutoSpeed = 262419,

        /// <summary>
        /// 262420
        /// 040114
        /// </summary>
        autoSlowShutterMin = 262420,

        /// <summary>
        /// 262432
        /// 040120
        /// </summary>
        stabilization = 262432,

        /// <summary>
        /// 262448
        /// 040130
        /// </summary>
        AGC = 262448,

        /// <summary>
        ///Manual level.
        /// 262449
        /// 040131
        /// </summary>
        AGCManual = 262449,

        /// <summary>
        /// Maximum sensitivity level.
        /// 262450
        /// 040132
        /// </summary>
        AGCAutomax = 262450,

        /// <summary>
        /// 262451
        /// 040133
        /// </summary>
        AGCNightSense = 262451,

        /// <summary>
        /// 262464
        /// 040140
        /// </summary>
        NightMode = 262464,

        /// <summary>
        /// The video level [IRE] for switching a color camera into black/white and vice versa.
        /// 262465
        /// 040141
        /// </summary>
        NightModeThreshold = 262465,
        
        /// <summary>
        /// BICOM protocol command 0x04,0x01,0x42
        /// 262466
        /// 040142
        /// </summary>
        NightModeColor = 262466,

        /// <summary>
        /// 262468
        /// 040144
        /// </summary>
        NightModeSwitchLevel = 262468,
        
        /// <summary>
        /// 262467
        /// 040143
        /// </summary>
        NightModePriority = 262467,

        /// <summary>
        /// 262469
        /// 040145
        /// </summary>
        NightModeIrContrast = 262469,

        /// <summary>
        /// 262480
        /// 040150
        /// </summary>
        BLC = 262480,

        /// <summary>
        /// 262481
        /// 040151
        /// </summary>
        BLCLevel = 262481,
        
        /// <summary>
        /// 262496
        /// 040160
        /// </summary>
        AutoBlack = 262496,
        
        /// <summary>
        /// 262497
        /// 040161
        /// </summary>
        AutoBlackLevel = 262497,
        
        /// <summary>
        /// 262513
        /// 040171
        /// </summary>
        ContourLevel = 262513,
        
        /// <summary>
        /// 262528
        /// 040180
        /// </summary>
        DNR = 262528,
        
        /// <summary>
        /// 262672
        /// 040210
        /// </summary>
        EDR = 262672,
        
        /// <summary>
        /// 262545
        /// 040191
        /// </summary>
        WhiteBalance = 262545,
        
        /// <summary>
        /// 262546
        /// 040192
        /// </summary>
        WBSpeed = 262546,
        
        /// <summary>
        /// 262547
        /// 040193
        /// </summary>
        RedGain = 262547,
        
        /// <summary>
        /// 262548
        /// 040194
        /// </summary>
        BlueGain = 262548,
        
        /// <summary>
        /// 262549
        /// 040195
        /// </summary>
        GreenGain = 262549,
                
        /// <summary>
        /// 262608
        /// 0401D0
        /// </summary>
        DigitalZoom = 262608,

        /// <summary>
        /// 262624
        /// 0401E0
        /// </summary>
        Sharpness = 262624,

        /// <summary>
        /// 262550
        /// 040196
        /// </summary>
        Saturation = 262550,
        
        /// <summary>
        /// 262640
        /// 0401F0
        /// </summary>
        Focus = 262640,

        /// <summary>
        /// 262752
        /// 040260
        /// </summary>
        WideDynamicRange = 262752,

        /// <summary>
        /// 393498
        /// 06011A
        /// </summary>
        PtzOrientation = 393498,

        /// <summary>
        /// 393490
        /// 060112
        /// </summary>
        PanPosition = 393490,
        
        /// <summary>
        /// 262560
        /// 0401A0
        /// </summary>
        Synchronization = 262560,
        
        /// <summary>
        /// 393536
        /// 060140
        /// </summary>
        InactivityScene =393536,
        
        /// <summary>
        /// 60: 3 minutes; 120: 7 minutes; 180: 10 minutes, 360: 35 minutes
        /// 393537
        /// 060141
        /// </summary>
        InactivityTimeout = 393537
    }
}
