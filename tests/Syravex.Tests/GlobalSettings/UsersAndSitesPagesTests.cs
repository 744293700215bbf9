/*
 * Checks the users and multi-site explorers' pages: that each page shows its labelled fields laid
 * out, and that keyboard, workstation and recipient group changes are saved or refused as
 * expected. Laid takes the texts a page reports, each with its position after an '@', checks that
 * no two share a position, and keeps only the text. The save tests change one field per page,
 * apply, and read the values again after a restart.
 */
using System;
using System.Linq;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;
using Strings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// The users and multi-site explorers' pages from the control center's start: each page shows
    /// its fields with their labels laid out, and what a keyboard's, a workstation's and a
    /// recipient group's page saves is read again by a control center started anew.
    /// </summary>
    public class UsersAndSitesPagesTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// Shared by this class's tests through xUnit's class fixture.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public UsersAndSitesPagesTests(ControlCenterSite site)
        {
            m_site = site;
        }

        /// <summary>The texts shown, in place: each at its own spot (not piled at the page's corner).</summary>
        private static string[] Laid(string[] texts)
        {
            // Each text must contain '@', or Substring is given -1 and throws. The part from '@'
            // on is the position, and every position must be distinct.
            Assert.Equal(texts.Length, texts.Select(t => t.Substring(t.IndexOf('@'))).Distinct().Count());
            // Keeps the text before '@', so "Name:@12,8" becomes "Name:".
            return texts.Select(t => t.Substring(0, t.IndexOf('@'))).ToArray();
        }

        [Fact]
        public void TheUsersExplorersKeyboardWorkstationAndRecipientGroupPagesShowTheirLabelledFields()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // Picks whichever keyboard the tree lists first, so no name is assumed.
                center.Session.SelectUser("All Keyboards", center.Session.UserTree("All Keyboards").First());
                Assert.Equal(new[] { "Name:" }, Laid(center.Session.Texts<KeyboardGeneralPage>()));
                center.Session.SelectUser("All Workstations", center.Session.UserTree("All Workstations").First());
                Assert.Equal(new[] { "Computer:", "Name:" }, Laid(center.Session.Texts<WorkstationGeneralPage>()));

                center.Session.SelectUser("All Recipient Groups", center.Session.UserTree("All Recipient Groups").First());
                Assert.Equal(new[] { "Name:" }, Laid(center.Session.Texts<RecipientGroupGeneralPage>()));
                center.Session.SelectEditorTab("Recipients");
                Assert.Equal(new[] { "Security groups...", "Workstations...", "Users...", "Monitor groups..." }, Laid(center.Session.Texts<RecipientGroupRecipientPage>()));
                // Press here clicks the pick button, then closes the dialog that opens with the
                // cancel button, and returns that dialog's title.
                Assert.Equal("Select users", center.Session.Press<RecipientGroupRecipientPage>("m_pickUsersButton", "m_cancelButton"));
                center.Session.SelectEditorTab("Filters");
                // Superset passes when every shown label is in this set, so the page may omit some
                // but may show nothing else.
                Assert.Superset(new[] { "Name:", "Criteria", "Alarms:", "Priority:", "Any priority", "Sites:", "Escalation level:", "Custom:" }.ToHashSet(),
                    Laid(center.Session.Texts<RecipientGroupFilterPage>()).ToHashSet());
            }
        }
        [Fact]
        public void AKeyboardAWorkstationAndARecipientGroupAreSavedAndReadAgainAfterARestart()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                // Desk Keyboard is renamed here and is looked up as Lobby Keyboard after the
                // restart.
                center.Session.SelectUser("All Keyboards", "Desk Keyboard");
                center.Session.Type<KeyboardGeneralPage>("m_nameTextBox", "Lobby Keyboard");
                Assert.Null(center.Session.Apply());
                center.Session.SelectUser("All Workstations", "Front Desk");
                center.Session.Type<WorkstationGeneralPage>("m_computerTextBox", "LOBBY01");
                Assert.Null(center.Session.Apply());
                center.Session.SelectUser("All Recipient Groups", "Night Shift");
                center.Session.Type<RecipientGroupGeneralPage>("m_groupNameTextBox", "Late Shift");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("All Keyboards", "Lobby Keyboard");
                Assert.Equal("Lobby Keyboard", center.Session.Read<KeyboardGeneralPage>("m_nameTextBox"));
                center.Session.SelectUser("All Workstations", "Front Desk");
                Assert.Equal("LOBBY01", center.Session.Read<WorkstationGeneralPage>("m_computerTextBox"));
                // After the restart the recipient groups list holds only the new name.
                Assert.Equal(new[] { "Late Shift" }, center.Session.UserTree("All Recipient Groups"));
            }
        }

        [Fact]
        public void AnEmptyKeyboardNameIsRefusedAndNothingIsSaved()
        {
            string name;
            using (RunningControlCenter center = m_site.Open())
            {
                // Single requires exactly one keyboard, whose name is kept to compare after the
                // restart.
                name = center.Session.UserTree("All Keyboards").Single();
                center.Session.SelectUser("All Keyboards", name);
                // Blanks alone count as an empty name.
                center.Session.Type<KeyboardGeneralPage>("m_nameTextBox", "  ");
                Assert.Equal((string)Strings.UserInterface.KeyboardNameEmpty, center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
                Assert.Equal(new[] { name }, center.Session.UserTree("All Keyboards"));
        }

        [Fact]
        public void TheMultiSiteExplorersCurrentSitePagesShowTheirLabelledFields()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                // Required fields is among the allowed texts, so the page may show it alongside
                // the labels.
                Assert.Superset(new[] { "Site name:", "Address:", "City:", "Time zone:", "Required fields" }.ToHashSet(),
                    Laid(center.Session.Texts<CurrentSiteGeneralPage>()).ToHashSet());
                center.Session.SelectEditorTab("Membership");
                Assert.Superset(new[] { "This site is a member of a multi-site server", "Membership", "Server:", "Port:", "Synchronization" }.ToHashSet(),
                    Laid(center.Session.Texts<CurrentSiteMembershipPage>()).ToHashSet());
            }
        }
    }
}
