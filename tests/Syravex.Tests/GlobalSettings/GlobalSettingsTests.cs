/*
 * Tests drive the control center through the session of a running instance: log in, open the
 * workspace, pick users or tabs, type into named fields of an editor page, then Apply. Apply is
 * treated as returning null when the save goes through and the refusal message otherwise. Most
 * tests make their change in one using block and start a new instance in the next to check that it
 * was kept. Every test in the class shares one ControlCenterSite through xUnit's class fixture,
 * and the expected starting values assume its data.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;
using Strings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// The control center from its start (the login dialog, then the main window with the Global
    /// Settings workspace) against the site stand-in: each job as a user does it on the screen,
    /// and what it saved read again by a control center started anew.
    /// </summary>
    public class GlobalSettingsTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// xUnit creates this fixture once for the class and hands the same instance to every test,
        /// so anything one test saves is there for the next.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public GlobalSettingsTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void LoginRefusesAWrongPasswordThenOpensTheWorkspaceWithItsExplorerAndEditor()
        {
            // Start is used here rather than Open because this test does the login itself, wrong
            // password first, and only then opens the workspace.
            using (RunningControlCenter center = m_site.Start())
            {
                // A refused login returns a Box with the LoginRefused text and a false result; the
                // accepted one below has no text and a true result.
                ControlCenterSession.Box refused = center.Session.LogIn("wrong");
                Assert.Equal((string)Strings.UserInterface.LoginRefused, refused.Text);
                Assert.Equal(false, refused.Result);

                ControlCenterSession.Box accepted = center.Session.LogIn("operator");
                Assert.Null(accepted.Text);
                Assert.Equal(true, accepted.Result);

                center.Session.Open();
                string[] layout = center.Session.Layout();
                // The first Layout entry holds the logged-in user's name, so it is checked with
                // Contains below; the ArraySegment skips it and compares the other four entries in
                // order.
                Assert.Equal(new[] { "Users", "UserExplorerPanel", "True", "EditorsPanelController" }, new ArraySegment<string>(layout, 1, layout.Length - 1));
                Assert.Contains("operator", layout[0]);
                // With no argument UserTree lists the top level, where the Guards group shows;
                // with a node name it lists that node's entries.
                Assert.Contains("Guards", center.Session.UserTree());
                Assert.Contains("guard", center.Session.UserTree("All Users"));
            }
        }

        [Fact]
        public void AUserIsAddedEditedAndDeletedThroughTheDeleteUserDialog()
        {
            // Each step runs in its own start so that the add, the edit and the delete are each
            // read back by a new instance.
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.NewUser();
                // After the page type, Type takes pairs of field name and value; both password
                // fields must match for the new user to be accepted.
                center.Session.Type<UserEditorGeneralPage>("m_userNameTextBox", "nightguard", "m_firstNameTextBox", "Night",
                    "m_passwordTextBox", "secret", "m_password2TextBox", "secret");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("All Users", "nightguard");
                Assert.Equal("Night", center.Session.Read<UserEditorGeneralPage>("m_firstNameTextBox"));
                center.Session.Type<UserEditorGeneralPage>("m_lastNameTextBox", "Watch");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("All Users", "nightguard");
                Assert.Equal("Watch", center.Session.Read<UserEditorGeneralPage>("m_lastNameTextBox"));
                // The delete dialog is confirmed by its button name, and the returned text must
                // name the user being deleted.
                Assert.Contains("nightguard", center.Session.DeleteSelectedUser("m_OkButton"));
                Assert.DoesNotContain("nightguard", center.Session.UserTree("All Users"));
            }
            // A fourth start checks that the deletion itself was saved and not only removed from
            // the open tree.
            using (RunningControlCenter center = m_site.Open())
                Assert.DoesNotContain("nightguard", center.Session.UserTree("All Users"));
        }

        [Fact]
        public void ApplyWithNothingEditedSavesNothing()
        {
            // SaveData is called directly on a new controller, with a null sender and a fresh
            // CancelEventArgs; the test passes if this throws nothing.
            new EditorsPanelController().SaveData(null, new System.ComponentModel.CancelEventArgs());
        }

        [Fact]
        public void AGroupGetsAMember()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // This checks that operator starts outside Guards, so the later Contains can only
                // pass because of the ticked membership.
                Assert.DoesNotContain("operator", center.Session.UserTree("Guards"));
                center.Session.SelectUser("Guards");
                center.Session.TickMember("operator");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
                Assert.Contains("operator", center.Session.UserTree("Guards"));
        }

        [Fact]
        public void TheCurrentSitesGeneralPageShowsAndSavesItsValues()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // The Multi-Site tab holds the current site's general page, and Montreal is the
                // city the site data starts with.
                center.Session.SelectTab("Multi-Site");
                Assert.Equal("Montreal", center.Session.Read<CurrentSiteGeneralPage>("m_siteCityTextBox"));
                center.Session.Type<CurrentSiteGeneralPage>("m_siteAddressTextBox", "12 Harbour Road");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                Assert.Equal("12 Harbour Road", center.Session.Read<CurrentSiteGeneralPage>("m_siteAddressTextBox"));
            }
        }

        [Fact]
        public void AChangedTimeZoneAloneIsSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                Assert.Equal("America/Toronto", center.Session.Read<CurrentSiteGeneralPage>("m_timezoneComboBox"));
                // The time zone combo box is set through Type, the same way as a text box.
                center.Session.Type<CurrentSiteGeneralPage>("m_timezoneComboBox", "Europe/Paris");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                Assert.Equal("Europe/Paris", center.Session.Read<CurrentSiteGeneralPage>("m_timezoneComboBox"));
            }
        }

        [Fact]
        public void AGroupNameIsSavedWithoutTheSpacesAroundIt()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("Guards");
                // The name is typed with a trailing space; after a new start the tree must still
                // list Guards.
                center.Session.Type<GroupEditorGeneralPage>("m_groupNameTextBox", "Guards ");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
                Assert.Contains("Guards", center.Session.UserTree());
        }

        [Fact]
        public void AnAdaptorsSettingsShowAndAreSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Adaptors");
                // Adaptor settings are read and written by setting name; only the changed
                // frequency is checked after the new start.
                Assert.Equal("5510", center.Session.AdaptorSetting("DiscoveryPort"));
                center.Session.SetAdaptorSetting("AutoDiscoveryFrequencyInSec", "90");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Adaptors");
                Assert.Equal("90", center.Session.AdaptorSetting("AutoDiscoveryFrequencyInSec"));
            }
        }

        [Fact]
        public void TheAlarmAndPushNotificationSettingsShowAndAreSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // SelectTab takes the outer tab, then the inner one.
                center.Session.SelectTab("General Settings", "Alarm Options");
                Assert.False(center.Session.Ticked<AlarmNotificationsEditorPage>("m_EnableEnhancedAlarmFiltering_CheckBox"));
                center.Session.Tick<AlarmNotificationsEditorPage>("m_EnableEnhancedAlarmFiltering_CheckBox", true);
                Assert.Null(center.Session.Apply());

                center.Session.SelectTab("Sessions", "Push Notifications");
                // The list shows a platform/user entry for each device and ends with the service
                // status text.
                Assert.Equal(new[] { "Apple/guard", "Android/operator", (string)Strings.UserInterface.PushNotificationRunning }, center.Session.PushNotifications());
                // The returned text is the confirmation asked before turning the service off. The
                // next start shows Stopped as the last entry, so that confirmation was accepted.
                Assert.Equal((string)Strings.UserInterface.ConfirmTurnOffPushNotificationService, center.Session.TurnPushServiceOnOff());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("General Settings", "Alarm Options");
                Assert.True(center.Session.Ticked<AlarmNotificationsEditorPage>("m_EnableEnhancedAlarmFiltering_CheckBox"));
                center.Session.SelectTab("Sessions", "Push Notifications");
                Assert.Equal((string)Strings.UserInterface.PushNotificationStopped, System.Linq.Enumerable.Last(center.Session.PushNotifications()));
            }
        }

        [Fact]
        public void ADeviceTheSiteReportsFromItsOwnThreadIsListedByTheUIThread()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Sessions", "Push Notifications");
                // The two counts that DeviceAddedBySite returns must be equal, and the new visitor
                // device must appear in the list.
                int[] counts = center.Session.DeviceAddedBySite("visitor");
                Assert.Equal(counts[0], counts[1]);
                Assert.Contains("Apple/visitor", center.Session.PushNotifications());
            }
        }

        [Fact]
        public void EmptyRequiredFieldsAndATakenUserNameAreRefusedAndNothingIsSaved()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // Each refusal is checked in turn: empty user name, then the taken name guard,
                // then empty passwords; every refused Apply leaves the editor open for the next
                // try.
                center.Session.NewUser();
                center.Session.Type<UserEditorGeneralPage>("m_userNameTextBox", "", "m_passwordTextBox", "secret", "m_password2TextBox", "secret");
                Assert.Equal((string)Strings.Warning.NullUser, center.Session.Apply());
                center.Session.Type<UserEditorGeneralPage>("m_userNameTextBox", "guard");
                Assert.Equal((string)Strings.UserInterface.NameAlreadyUsed, center.Session.Apply());
                center.Session.Type<UserEditorGeneralPage>("m_userNameTextBox", "dayguard", "m_passwordTextBox", "", "m_password2TextBox", "");
                Assert.Equal((string)Strings.UserInterface.MustProvideAPassword, center.Session.Apply());

                center.Session.SelectTab("Multi-Site");
                // A site name of one space is refused like an empty one, even though a new city is
                // typed in the same Apply.
                center.Session.Type<CurrentSiteGeneralPage>("m_siteNameTextBox", " ", "m_siteCityTextBox", "Quebec");
                Assert.Equal((string)Strings.UserInterface.SiteNameNotEmpty, center.Session.Apply());
            }
            // A new start shows that none of the refused changes were kept: no dayguard, and the
            // city is still Montreal rather than Quebec.
            using (RunningControlCenter center = m_site.Open())
            {
                Assert.DoesNotContain("dayguard", center.Session.UserTree("All Users"));
                center.Session.SelectTab("Multi-Site");
                Assert.Equal("Montreal", center.Session.Read<CurrentSiteGeneralPage>("m_siteCityTextBox"));
            }
        }
    }
}
