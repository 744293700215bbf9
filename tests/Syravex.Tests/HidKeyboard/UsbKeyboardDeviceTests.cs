using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using HID_USB_Keyboard;
using Syravex.Stubs.SiteServer;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Keyboards.Services;
using Syravex.Video.Modules.Keyboards.Translators;
using Xunit;

namespace Syravex.Tests.HidKeyboard
{
    /// <summary>
    /// The running client with a USB keyboard attached: the DirectInput stand-in's joystick, named
    /// by SYRAVEX_DIRECTINPUT_DEVICE, whose state file the tests write as a user would, and its
    /// mapping saved beside the program in the configurator's format (button 2: Two, button 10:
    /// Camera; the axes 0 to 65535, centred at 32767).
    /// </summary>
    public sealed class UsbKeyboardClient : IDisposable
    {
        private readonly string m_Mapping = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInJoystick_Type2.xml");

        public UsbKeyboardClient()
        {
            StateFile = Path.Combine(Path.GetTempPath(), "syravex-joystick-" + Guid.NewGuid().ToString("N") + ".state");
            Write("x=32767\ny=32767\nz=32767\n");
            KeyboardMappingData mapping = new KeyboardMappingData
            {
                ProductName = "StandInJoystick",
                ButtonMappings = new List<KeyValuePairSerializable<int, KeyTypes>>
                {
                    new KeyValuePairSerializable<int, KeyTypes> { Key = 2, Value = KeyTypes.Two },
                    new KeyValuePairSerializable<int, KeyTypes> { Key = 10, Value = KeyTypes.Camera },
                },
                AxisXMinValue = 0, AxisXZeroValue = 32767, AxisXMaxValue = 65535,
                AxisYMinValue = 0, AxisYZeroValue = 32767, AxisYMaxValue = 65535,
                AxisZMinValue = 0, AxisZZeroValue = 32767, AxisZMaxValue = 65535,
                DeadzoneX = 1000, DeadzoneY = 1000, DeadzoneZ = 1000,
            };
            using (TextWriter writer = new StreamWriter(m_Mapping))
                new XmlSerializer(typeof(KeyboardMappingData)).Serialize(writer, mapping);
            Environment.SetEnvironmentVariable("SYRAVEX_DIRECTINPUT_DEVICE", StateFile);
            Shell = new RunningShell<UsbKeyboardSession>();
        }

        public RunningShell<UsbKeyboardSession> Shell { get; private set; }

        public string StateFile { get; private set; }

        /// <summary>Writes the joystick's state whole (a new file renamed over the old one).</summary>
        public void Write(string state)
        {
            string next = StateFile + ".next";
            File.WriteAllText(next, state);
            if (File.Exists(StateFile))
                File.Replace(next, StateFile, null);
            else
                File.Move(next, StateFile);
        }

        public void Dispose()
        {
            try
            {
                Shell.Dispose();
            }
            finally
            {
                Environment.SetEnvironmentVariable("SYRAVEX_DIRECTINPUT_DEVICE", null);
                File.Delete(m_Mapping);
                File.Delete(StateFile);
            }
        }
    }

    /// <summary>The running client's tiles (<see cref="PlayerSession"/>), its status bar and its log.</summary>
    public class UsbKeyboardSession : PlayerSession
    {
        private readonly List<string> m_Logged = new List<string>();

        /// <summary>Records what the client logs (its logger service traces each message).</summary>
        private class Recorder : TraceListener
        {
            private readonly List<string> m_Lines;

            public Recorder(List<string> lines)
            {
                m_Lines = lines;
            }

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                lock (m_Lines)
                    m_Lines.Add(message);
            }
        }

        public UsbKeyboardSession()
        {
            Trace.Listeners.Add(new Recorder(m_Logged));
        }

        /// <summary>The tooltips of the status bar's items.</summary>
        public string[] StatusTips()
        {
            return OnUI(() => Shell.MainStatus.Items.Cast<ToolStripItem>().Select(i => i.ToolTipText).Where(t => !string.IsNullOrEmpty(t)).ToArray());
        }

        /// <summary>The messages logged so far that start with <paramref name="start"/>.</summary>
        public string[] Logged(string start)
        {
            lock (m_Logged)
                return m_Logged.Where(m => m.StartsWith(start, StringComparison.Ordinal)).ToArray();
        }
    }

    /// <summary>
    /// The USB keyboard (015's handler on the DirectInput stand-in) in the running client: 021's
    /// manager reports it, hands its keys to the modules' commands and its joystick to the PTZ
    /// module, and logs it taken away.
    /// </summary>
    public class UsbKeyboardDeviceTests : IClassFixture<UsbKeyboardClient>
    {
        private const string Centred = "x=32767\ny=32767\nz=32767\n";
        private readonly UsbKeyboardClient m_Client;
        private readonly UsbKeyboardSession m_Shell;

        public UsbKeyboardDeviceTests(UsbKeyboardClient client)
        {
            m_Client = client;
            m_Shell = client.Shell.Session;
            m_Client.Write(Centred);
            m_Shell.CloseAllTiles();
            m_Shell.ShowAllCameras();
            PlayerTilesTests.Until(() => m_Shell.List().Contains("Parking"));
        }

        /// <summary>The speeds the site stand-in's PTZ camera moves at, "axis speed" each.</summary>
        private static string[] SiteSpeeds(int camera)
        {
            Assembly site = typeof(SiteServerHost).Assembly;
            object data = site.GetType("Syravex.Stubs.SiteServer.Sessions").GetField("Data").GetValue(null);
            object ptz = ((IDictionary)data.GetType().GetField("Ptz", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data))[camera];
            lock (ptz)
            {
                Dictionary<string, int> speeds = (Dictionary<string, int>)ptz.GetType().GetField("Speeds").GetValue(ptz);
                return speeds.OrderBy(s => s.Key).Select(s => s.Key + " " + s.Value).ToArray();
            }
        }

        [Fact]
        public void KeyboardNamedByTheSettingIsReportedConnected()
        {
            Assert.Contains("Connected", PlayerTilesTests.Eventually(m_Shell.StatusTips, "Connected"));
        }

        [Fact]
        public void MappedKeysPressedShowTheirCameraInATile()
        {
            // Two then Camera: the live module's command shows camera number 2 (Parking).
            m_Client.Write("buttons=2,10\n" + Centred);

            Assert.Equal(new[] { "0,0 Parking Live Play" }, PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Parking Live Play"));
            m_Client.Write(Centred);
        }

        [Fact]
        public void JoystickOnAPtzCamerasTileSendsPanTiltZoomToTheSite()
        {
            m_Shell.DoubleClickInList("Parking");
            PlayerTilesTests.Eventually(m_Shell.Tiles, "0,0 Parking Live Play");
            Assert.True(PlayerTilesTests.Until(m_Shell.PtzBarVisible));
            m_Shell.SelectTile("Parking");

            m_Client.Write("x=49151\ny=16383\nz=40959\n");
            Assert.Equal(new[] { "Pan 50", "Tilt -50", "Zoom 25" }, PlayerTilesTests.Eventually(() => SiteSpeeds(102), "Pan 50", "Tilt -50", "Zoom 25"));

            // Back to the centre: the camera stops.
            m_Client.Write(Centred);
            Assert.Empty(PlayerTilesTests.Eventually(() => SiteSpeeds(102)));
        }

        /// <summary>A keyboard command that takes every sequence and keeps the last one.</summary>
        private class LastSequence : IKeyboardCommand
        {
            public string Last;

            public bool CanExecute(string parameter)
            {
                Last = parameter;
                return true;
            }

            public bool Execute(string parameter)
            {
                return true;
            }
        }

        [Fact]
        public void SitePrefixTypedOnTheKeypadReachesTheCommands()
        {
            // The default prefixes: keypad minus for the site, keypad divide for the camera.
            KeyboardManagerService manager = new KeyboardManagerService();
            LastSequence command = new LastSequence();
            manager.RegisterKeyboardCommand(command);
            foreach (Keys key in new[] { Keys.Subtract, Keys.D1, Keys.Divide, Keys.NumPad2, Keys.Return })
                manager.OnKeyRequested(this, new EventArgs<Keys>(key));

            Assert.Equal("-1/2", command.Last);
        }

        [Fact]
        public void PrefixesMissingOrEmptyInTheConfigurationKeepTheirDefaults()
        {
            // The configuration names the site prefix alone and gives the camera prefix no value.
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, saved = File.ReadAllText(config);
            File.WriteAllText(config, saved.Replace("</configuration>", "<system.data><keyboard><add name=\"SitePrefix\" value=\"-\" /><add name=\"CameraPrefix\" value=\"\" /></keyboard></system.data></configuration>"));
            try
            {
                SitePrefixTypedOnTheKeypadReachesTheCommands();
                Assert.Equal(@"\*", new KeyboardManagerService().MonitorPrefix);
            }
            finally
            {
                File.WriteAllText(config, saved);
            }
        }

        [Fact]
        public void RotationAndAuxKeysReachTheModulesAsThemselves()
        {
            Assert.Equal(new[] { "valRotationLeft", "valAuxOn", "valTiltDown" },
                new UsbKeyboardTranslator().ConvertKeyTypesToReviewUsbKeyTypes(new[] { KeyTypes.valRotationLeft, KeyTypes.valAuxOn, KeyTypes.valTiltDown }).Select(k => k.ToString()));
        }

        [Fact]
        public void KeyboardTakenAwayIsLoggedAsADisconnectionAndTheClientGoesOn()
        {
            m_Client.Write("x=-1\ny=-1\nz=-1\n");

            Assert.Equal(new[] { "Usb keyboard Disconnection : XAbsolute:-1, YAbsolute:-1, ZAbsolute:-1" },
                PlayerTilesTests.Eventually(() => m_Shell.Logged("Usb keyboard Disconnection").Distinct().ToArray(), "Usb keyboard Disconnection : XAbsolute:-1, YAbsolute:-1, ZAbsolute:-1"));

            // Back again, it is read as before.
            int read = m_Shell.Logged("When Event is raised").Length;
            m_Client.Write(Centred);
            Assert.True(PlayerTilesTests.Until(() => m_Shell.Logged("When Event is raised").Length > read));
        }
    }
}
