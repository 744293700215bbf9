/*
 * Drives the control center through a session against the ControlCenterSite fixture, one instance
 * of which serves every test in the class. Through the session, tests select tabs and read or
 * change controls on given editor pages by control name. Apply returns the message the save shows,
 * or null. Changes saved in one run are read back in a fresh run to prove they reached the site.
 * The rights test uses Start followed by an explicit log-in, while the others use Open.
 */
using System.Linq;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;
using Strings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// The control center from its start against the site stand-in: the Device Capability pages
    /// read and save through the site, a user with fewer rights logs in, and the title over the
    /// explorers follows the selected one.
    /// </summary>
    public class DeviceCapabilityAndRightsTests : IClassFixture<ControlCenterSite>
    {
        private readonly ControlCenterSite m_site;

        public DeviceCapabilityAndRightsTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void TheTamperingAndMotionDetectionPagesShowTheSitesSettingsAndSaveThem()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Device Capability");
                // The site starts with tampering detection on for new devices and default coverage
                // Always.
                Assert.True(center.Session.Ticked<CameraTamperingGeneralEditorPage>("checkEnableCTOnNewDevices"));
                Assert.Equal("Always", center.Session.Read<CameraTamperingGeneralEditorPage>("cbDefaultCoverage"));
                // Pressing the tick box turns it off, and saving it shows no message.
                center.Session.Press<CameraTamperingGeneralEditorPage>("checkEnableCTOnNewDevices");
                Assert.Null(center.Session.Apply());

                center.Session.SelectTab("Device Capability", "Motion Detection");
                Assert.True(center.Session.Chosen<MotionDetectionEditorPage>("rbMotionOnRecorder"));
                center.Session.Choose<MotionDetectionEditorPage>("rbMotionOnDevice");
                // Moving motion detection to the device makes Apply return the confirmation text,
                // with its escape sequences turned into characters.
                Assert.Equal(Strings.UserInterface.ConfirmActivityDetectionChange.InterpretEscCharacters(), center.Session.Apply());
            }
            // A second, fresh run must read back both saved changes.
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Device Capability");
                Assert.False(center.Session.Ticked<CameraTamperingGeneralEditorPage>("checkEnableCTOnNewDevices"));
                center.Session.SelectTab("Device Capability", "Motion Detection");
                Assert.True(center.Session.Chosen<MotionDetectionEditorPage>("rbMotionOnDevice"));
            }
        }

        [Fact]
        public void TurningTamperingDetectionOnForAllCamerasListsTheCameraThatIsNotConnected()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Device Capability");
                // Pressing the button with a Yes answer returns the prompt it showed.
                Assert.Equal((string)Strings.UserInterface.BeforeApplyingCTGlobalSettings,
                    center.Session.Press<CameraTamperingGeneralEditorPage>("buttonEnableCTOnAllDevices", System.Windows.Forms.DialogResult.Yes));
                string failed = string.Empty;
                // Polls every 100 ms, for up to about 10 s, until the results box holds text.
                for (int i = 0; i < 100 && failed.Length == 0; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    failed = center.Session.Read<CameraTamperingGeneralEditorPage>("tbExtraInformations");
                }
                Assert.Contains((string)Strings.UserInterface.FailedToApplyCTSettingsOnServices, failed);
                // Only the camera that is not connected, Loading Dock, is listed; Entrance is not.
                Assert.Contains("Loading Dock", failed);
                Assert.DoesNotContain("Entrance", failed);
            }
        }

        [Fact]
        public void AGuardWithoutAdministrationRightsLogsInToAWindowWithoutExplorers()
        {
            using (RunningControlCenter center = m_site.Start())
            {
                // A null Text means the log-in showed no error.
                Assert.Null(center.Session.LogIn("guard", "guard").Text);
                center.Session.Open(false);
                // Without administration rights there are no explorers, and a label reports
                // insufficient privileges.
                Assert.Empty(center.Session.Explorers());
                Assert.Contains((string)Strings.UserInterface.InsufficientPrivilegesOperation, center.Session.Labels());
            }
        }

        [Fact]
        public void TheTitleFollowsTheSelectedExplorer()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("General Settings");
                // The last entry of Explorers() is expected to match the tab just selected.
                Assert.Equal("General Settings", center.Session.Explorers().Last());
                center.Session.SelectTab("Sessions");
                Assert.Equal("Sessions", center.Session.Explorers().Last());
            }
        }
    }
}
