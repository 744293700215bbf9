/*
 * Drives the Networking, Profiles, General Settings and Sessions explorers through a running
 * control center and checks what survives a restart. Each test follows one pattern: open a control
 * center on the shared site, select a tab, read labels, type or tick values, then Apply. Apply
 * returns null when the change is accepted; otherwise it returns the warning text, which the test
 * compares with the resource string. Disposing the first control center and opening a second one
 * on the same site proves whether Apply wrote the value to the site.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;
using Strings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// The Networking, Profiles, General Settings and Sessions explorers of the control center:
    /// each opens, its page shows its labelled fields, and a value changed there is saved on the
    /// site and read again by a control center started anew over the same site.
    /// </summary>
    public class GlobalSettingsPagesTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// One site shared by every test in this class through xUnit's class fixture, so values one
        /// test saves are still there for the others.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public GlobalSettingsPagesTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void TheMailServerIsSavedAndNotWithAnEmptyAddress()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // The time server page is visited first so its label can be compared with the mail
                // server's field of the same name on the next page.
                center.Session.SelectTab("Networking", NetworkingManager.TIMESYNCHRONIZATION);
                Assert.Equal("Time server address:", center.Session.Read<NetworkingNTPServerPage>("labelIPAddress"));
                center.Session.SelectTab("Networking", NetworkingManager.MAILSERVER);
                Assert.Equal("Mail server address:", center.Session.Read<NetworkingMailServerPage>("labelIPAddress"));
                // Type takes alternating control names and values, so this sets the address, port
                // and sender in one call.
                center.Session.Type<NetworkingMailServerPage>("textBoxIPAddress", "127.0.0.1", "textBoxIPPort", "25", "textBoxFrom", "center@example.org");
                Assert.Null(center.Session.Apply());
                // An empty address is refused by the page (its field is marked), and nothing of it is saved.
                center.Session.Type<NetworkingMailServerPage>("textBoxIPAddress", "", "textBoxFrom", "other@example.org");
                center.Session.Apply();
            }
            // Disposing the first control center and opening a second one on the same site means
            // the values are read back from the site, not from the old screen.
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Networking", NetworkingManager.MAILSERVER);
                Assert.Equal("127.0.0.1", center.Session.Read<NetworkingMailServerPage>("textBoxIPAddress"));
                Assert.Equal("center@example.org", center.Session.Read<NetworkingMailServerPage>("textBoxFrom"));
            }
        }

        [Fact]
        public void AnEmptiedTimeServerPortLeavesThePortAndTheRestIsSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Networking", NetworkingManager.TIMESYNCHRONIZATION);
                // 123 is what the page shows before anything is typed, and the restart below
                // expects it again.
                Assert.Equal("123", center.Session.Read<NetworkingNTPServerPage>("textBoxIPPort"));
                center.Session.Type<NetworkingNTPServerPage>("textBoxIPAddress", "10.0.0.5", "textBoxIPPort", "");
                // Apply accepts this change even though the port field is empty, so the test does
                // not expect a warning.
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Networking", NetworkingManager.TIMESYNCHRONIZATION);
                Assert.Equal("10.0.0.5", center.Session.Read<NetworkingNTPServerPage>("textBoxIPAddress"));
                // The new address is kept, but the emptied port reads 123 again rather than blank.
                Assert.Equal("123", center.Session.Read<NetworkingNTPServerPage>("textBoxIPPort"));
            }
        }

        [Fact]
        public void ANewScheduleIsSavedAndAnEmptyNameRefused()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Profiles", ProfilesExplorerPanel.COVERAGEPROFILES);
                // AddSchedule creates the schedule and opens it in the coverage page, whose name
                // box already holds the given name.
                center.Session.AddSchedule("Night shift");
                Assert.Equal("Schedule name:", center.Session.Read<ScheduleCoveragePage>("controlCenterGenericLabel1"));
                Assert.Equal("Night shift", center.Session.Read<ScheduleCoveragePage>("tbScheduleName"));
                Assert.Null(center.Session.Apply());
                // A lone space is typed so that a name made only of blanks is tested, not just an
                // empty string.
                center.Session.Type<ScheduleCoveragePage>("tbScheduleName", " ");
                // The second Apply is refused with the coverage-name warning, and the name saved
                // by the first Apply stays in place.
                Assert.Equal((string)Strings.Warning.EnterACoverageName, center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Profiles", ProfilesExplorerPanel.COVERAGEPROFILES);
                // The browser list after a restart still holds the name saved before the blank one
                // was refused.
                Assert.Contains("Night shift", center.Session.ListItems<ScheduleBrowserPanel>("browserList"));
            }
        }

        [Fact]
        public void ThePlaybackSpeedIsSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("General Settings", (string)Strings.UserInterface.PlaybackOptions);
                Assert.Equal("Maximum frame rate (fps):", center.Session.Read<PlaybackOptionsEditorPage>("labelMaxFps"));
                // Reading a combo box gives its shown text; the speed starts at 1x before it is
                // changed.
                Assert.Equal("1x", center.Session.Read<PlaybackOptionsEditorPage>("comboBoxSpeed"));
                center.Session.Type<PlaybackOptionsEditorPage>("comboBoxSpeed", "8x");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("General Settings", (string)Strings.UserInterface.PlaybackOptions);
                Assert.Equal("8x", center.Session.Read<PlaybackOptionsEditorPage>("comboBoxSpeed"));
            }
        }

        [Fact]
        public void TheSessionsTimeOutSettingIsSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Sessions", "General");
                // Read on a check box gives its caption, and Ticked gives whether it is checked.
                Assert.Equal("Close the client sessions that time out", center.Session.Read<UserSessionsGeneralSettings>("checkBox1"));
                Assert.True(center.Session.Ticked<UserSessionsGeneralSettings>("checkBox1"));
                // Pressing the ticked box clears it.
                center.Session.Press<UserSessionsGeneralSettings>("checkBox1");
                // Apply gets DialogResult.Yes as the answer to a dialog, and the test expects that
                // dialog's text back, so a non-null result here does not mean a refusal.
                Assert.NotNull(center.Session.Apply(DialogResult.Yes));
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Sessions", "General");
                // The box is still clear after the restart, so the Yes answer let the change be
                // saved.
                Assert.False(center.Session.Ticked<UserSessionsGeneralSettings>("checkBox1"));
            }
        }
    }
}
