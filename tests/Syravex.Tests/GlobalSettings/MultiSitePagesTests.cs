/*
 * UI tests drive the control center's multi-site workspace through a session object. Each test
 * opens a running control center from the class-shared ControlCenterSite fixture and disposes it
 * when the test ends. It selects the Multi-Site tab and the Membership editor, then works page
 * controls by their field or handler names. A site joins by ticking membership and applying a
 * server and passkey. Later steps browse the site-group and user-group trees by backslash-joined
 * node paths and check what stays selected after adds and removals.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;
using Strings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>The multi-site explorer's membership page from the control center's start.</summary>
    public class MultiSitePagesTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// xUnit builds one fixture per test class and hands it to the constructor, so every test
        /// here shares it and only calls Open on it.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public MultiSitePagesTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void AJoinWithAnEmptyPasskeyIsRefused()
        {
            // The using block disposes the running control center even when an assertion throws.
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                center.Session.SelectEditorTab("Membership");
                center.Session.Tick<CurrentSiteMembershipPage>("m_multiSiteCheckBox", true);
                // Only the server is typed and the passkey is left empty, so the join must be
                // refused.
                center.Session.Type<CurrentSiteMembershipPage>("m_multiSiteServerTextBox", "127.0.0.1");
                // The resource is cast to string so Assert.Equal compares two strings. Here Apply
                // must return the refusal text, where the other tests expect null for an accepted
                // save.
                Assert.Equal((string)Strings.UserInterface.PasskeyNotEmpty, center.Session.Apply());
            }
        }
    }

    /// <summary>A member site's Synchronization tab in the site groups, from the control center's start.</summary>
    public class SiteSynchroPageTests : IClassFixture<ControlCenterSite>
    {
        private readonly ControlCenterSite m_site;

        public SiteSynchroPageTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void ASiteNotSynchronizedSinceTheLastChangeShowsItsLastSynchronizationOnce()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Multi-Site");
                center.Session.SelectEditorTab("Membership");
                center.Session.Tick<CurrentSiteMembershipPage>("m_multiSiteCheckBox", true);
                // Type takes field-name and value pairs, here the server then the passkey, so this
                // join is accepted.
                center.Session.Type<CurrentSiteMembershipPage>("m_multiSiteServerTextBox", "127.0.0.1", "m_passkeyTextBox", "secret");
                Assert.Null(center.Session.Apply());
                // SelectNode walks the tree from the root by node text: Sites Management, then its
                // Site Groups child.
                center.Session.SelectNode<MultiSitesExplorerPanel>("m_multiSitesTreeView", "Sites Management", "Site Groups");
                // A new site group changes the data after the site's last synchronization.
                center.Session.Handle<SiteGroupsBrowserPanel>("m_barItemAdd_Click");
                // Applying saves the added group, which moves the data past the site's last
                // synchronization.
                Assert.Null(center.Session.Apply());
                // The node path runs from the All Sites group down to the member site itself.
                center.Session.SelectNode<SiteGroupsBrowserPanel>("m_siteGroupsTreeView", "All Sites", "Stand-in Site (1)");
                center.Session.SelectEditorTab("Synchronization");
                // Assert.Single fails on zero matches and on two, so a last-synchronization line
                // shown twice on the page is caught.
                Assert.Single(center.Session.Texts<SiteSynchroPage>(), t => t.Contains("Last synchronization"));
            }
        }
    }

    /// <summary>A member site's membership page and user groups, from the control center's start.</summary>
    public class MemberSitePagesTests : IClassFixture<ControlCenterSite>
    {
        private readonly ControlCenterSite m_site;

        public MemberSitePagesTests(ControlCenterSite site)
        {
            m_site = site;
        }

        /// <summary>Shows the site's Membership page, joining the multi-site server first if the site is not a member.</summary>
        private static void Membership(RunningControlCenter center)
        {
            center.Session.SelectTab("Multi-Site");
            center.Session.SelectEditorTab("Membership");
            // The helper returns at once if the box is already ticked, so an existing membership
            // is not typed over and applied a second time.
            if (center.Session.Ticked<CurrentSiteMembershipPage>("m_multiSiteCheckBox"))
                return;
            center.Session.Tick<CurrentSiteMembershipPage>("m_multiSiteCheckBox", true);
            center.Session.Type<CurrentSiteMembershipPage>("m_multiSiteServerTextBox", "127.0.0.1", "m_passkeyTextBox", "secret");
            Assert.Null(center.Session.Apply());
        }

        [Fact]
        public void AMemberSitesSavedServerPortStaysWhenMembershipIsClearedAndTickedAgain()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                Membership(center);
                // The port is typed and applied while the site is a member. The box is then
                // cleared and ticked without applying, and the port read back must still be 8751.
                center.Session.Type<CurrentSiteMembershipPage>("m_serverPortTextBox", "8751");
                Assert.Null(center.Session.Apply());
                center.Session.Tick<CurrentSiteMembershipPage>("m_multiSiteCheckBox", false);
                center.Session.Tick<CurrentSiteMembershipPage>("m_multiSiteCheckBox", true);
                Assert.Equal("8751", center.Session.Read<CurrentSiteMembershipPage>("m_serverPortTextBox"));
            }
        }

        [Fact]
        public void DeletingAGroupsFirstUserSelectsTheGroup()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                Membership(center);
                center.Session.SelectNode<MultiSitesExplorerPanel>("m_multiSitesTreeView", "Sites Management", "User Groups");
                center.Session.Handle<GlobalGroupsBrowserPanel>("createANewGroupToolStripMenuItem_Click");
                // Selected returns the full node path of the tree's selection; right after a
                // create, that is the new group.
                string group = center.Session.Selected<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView");
                center.Session.Handle<GlobalGroupsBrowserPanel>("createANewUserToolStripMenuItem_Click");
                // The remove handler asks for confirmation, and DialogResult.Yes answers it. This
                // removes the user just created, the group's only user.
                center.Session.Handle<GlobalGroupsBrowserPanel>("m_barItemRemove_Click", DialogResult.Yes);
                // Once its user is removed, the selection must fall back to the parent group.
                Assert.Equal(group, center.Session.Selected<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView"));
                // The test expects SelectNode to throw for the removed user's path, which is the
                // group followed by the default name New global user 1.
                Assert.Throws<System.InvalidOperationException>(() => center.Session.SelectNode<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView", group, "New global user 1"));
            }
        }

        [Fact]
        public void ANewUserGoesUnderTheFirstSelectedGroupWhenAnotherNodeHasTheFocus()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                Membership(center);
                center.Session.SelectNode<MultiSitesExplorerPanel>("m_multiSitesTreeView", "Sites Management", "User Groups");
                center.Session.Handle<GlobalGroupsBrowserPanel>("createANewGroupToolStripMenuItem_Click");
                string first = center.Session.Selected<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView");
                center.Session.Handle<GlobalGroupsBrowserPanel>("createANewGroupToolStripMenuItem_Click");
                string focused = center.Session.Selected<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView");
                // Both new groups end up selected: first is listed first, and focused is the
                // later-created group.
                center.Session.SelectNodes<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView", first, focused);
                center.Session.Handle<GlobalGroupsBrowserPanel>("createANewUserToolStripMenuItem_Click");
                string user = center.Session.Selected<GlobalGroupsBrowserPanel>("m_globalGroupsTreeView");
                // Cutting the user's path at its last backslash leaves the parent. For A\New
                // global user 1 this keeps A, which must equal first, not focused.
                Assert.Equal(first, user.Substring(0, user.LastIndexOf('\\')));
            }
        }

        [Fact]
        public void ADeletedSiteGroupLeavesTheTree()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                Membership(center);
                center.Session.SelectNode<MultiSitesExplorerPanel>("m_multiSitesTreeView", "Sites Management", "Site Groups");
                center.Session.Handle<SiteGroupsBrowserPanel>("m_barItemAdd_Click");
                string group = center.Session.Selected<SiteGroupsBrowserPanel>("m_siteGroupsTreeView");
                // Confirms deletion of the site group just added and selected.
                center.Session.Handle<SiteGroupsBrowserPanel>("m_barItemRemove_Click", DialogResult.Yes);
                // After the deletion some node must still be selected.
                Assert.NotNull(center.Session.Selected<SiteGroupsBrowserPanel>("m_siteGroupsTreeView"));
                // Split turns the stored backslash path into the segments SelectNode takes, and
                // selecting the deleted group must now throw.
                Assert.Throws<System.InvalidOperationException>(() => center.Session.SelectNode<SiteGroupsBrowserPanel>("m_siteGroupsTreeView", group.Split('\\')));
            }
        }
    }
}
