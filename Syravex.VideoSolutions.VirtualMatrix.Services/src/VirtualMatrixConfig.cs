using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.VirtualMatrix.Services
{
    /// <summary>
    /// The virtual matrix's configuration: its video sources and outputs, the devices that drive
    /// it (keyboards, PTZ, VCRs), its screens, its on-screen display and its switching timings.
    /// </summary>
    [Serializable]
    public class VirtualMatrixConfig
    {
        /// <summary>The keyboards.</summary>
        public List<Keyboard> Keyboards = new List<Keyboard>();
        /// <summary>The screens.</summary>
        public List<Common.Screen> Screens = new List<Common.Screen>();
        /// <summary>The monitors (assignable number to internal source).</summary>
        public List<VideoSource> Monitors = new List<VideoSource>();
        /// <summary>The cameras (assignable number to internal source).</summary>
        public List<VideoSource> VideoSources = new List<VideoSource>();
        /// <summary>The sequences.</summary>
        public List<VideoSource> Sequences = new List<VideoSource>();
        /// <summary>The salvos.</summary>
        public List<VideoSource> Salvos = new List<VideoSource>();
        /// <summary>The cameras shown on each monitor at start (monitor in, camera out).</summary>
        public List<VideoSource> StartupMappings = new List<VideoSource>();
        /// <summary>The PTZ protocols.</summary>
        public List<Protocol> Protocols = new List<Protocol>();
        /// <summary>The PTZ cameras (a synchronized list: its SyncRoot guards enumeration).</summary>
        public ArrayList Ptz = ArrayList.Synchronized(new ArrayList());
        /// <summary>The VCRs.</summary>
        public List<Vcr> Vcrs = new List<Vcr>();
        /// <summary>The on-screen display.</summary>
        public OsdConfiguration OsdConfiguration = new OsdConfiguration();
        /// <summary>The delay before playback starts (s).</summary>
        public int PlaybackDelay;
        /// <summary>Whether live video may be switched.</summary>
        public bool LiveSwitching;
        /// <summary>The first replay delay (s).</summary>
        public int ReplayDelay1;
        /// <summary>The shortest playback (s).</summary>
        public int ReplayDelay2;
        /// <summary>The dwell time of a sequence step (s).</summary>
        public int DefaultDwellTime;
        /// <summary>What a monitor shows while it switches.</summary>
        public string StarveModeOnSwitch;
    }

    /// <summary>A video source of the matrix: its assignable (user) number and internal number.</summary>
    [Serializable]
    public class VideoSource
    {
        /// <summary>The assignable number.</summary>
        public int VideoSourceIn;
        /// <summary>The internal number.</summary>
        public int VideoSourceOut;
        /// <summary>Whether it changed since it was saved.</summary>
        public bool Dirty;
    }

    /// <summary>A keyboard driving the matrix.</summary>
    [Serializable]
    public class Keyboard
    {
        /// <summary>The keyboard's ID.</summary>
        public int KeyboardId;
        /// <summary>The keyboard's name.</summary>
        public string KeyboardName;
        /// <summary>The keyboard's protocol.</summary>
        public string ProtocolName;
        /// <summary>The serial port service it is read from.</summary>
        public string SerialPortServiceId;
    }

    /// <summary>A PTZ protocol.</summary>
    [Serializable]
    public class Protocol
    {
        /// <summary>The protocol's (file) name.</summary>
        public string ProtocolName;
    }

    /// <summary>A PTZ camera driven through a serial port.</summary>
    [Serializable]
    public class Ptz
    {
        /// <summary>The camera's protocol.</summary>
        public string ProtocolName;
        /// <summary>The camera's video source.</summary>
        public string VideoSourceId;
        /// <summary>The serial port service the commands go to.</summary>
        public string SerialPortServiceId;
        /// <summary>The camera's address on the line.</summary>
        public string PtzAddress;
    }

    /// <summary>A VCR of the matrix.</summary>
    [Serializable]
    public class Vcr
    {
        /// <summary>Its video source.</summary>
        public int VideoSource;
    }

    /// <summary>The on-screen display settings of the matrix's monitors.</summary>
    [Serializable]
    public class OsdConfiguration
    {
        /// <summary>Whether the display is shown.</summary>
        public bool OsdEnabled;
        /// <summary>The date format shown.</summary>
        public string OSDDateFormat;
        /// <summary>The time format shown.</summary>
        public string OSDTimeFormat;
        /// <summary>Where the elements of live video's display go.</summary>
        public string LiveOsdPositions;
        /// <summary>Where the elements of playback's display go.</summary>
        public string PlaybackOsdPositions;
    }
}
