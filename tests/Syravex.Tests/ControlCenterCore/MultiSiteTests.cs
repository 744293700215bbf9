/*
 * Tests multi-site membership and site-group data through MultiSitesManager against the class
 * fixture's site, which every test first joins through Joined. Joined writes membership only when
 * it is not already effective, so later calls reuse the saved membership. It then initializes the
 * manager and loads the group data. Changes go to the multi-site server through
 * SaveSiteGroupDeltas and are checked through a second manager that reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Xunit;

namespace Syravex.Tests.ControlCenterCore
{
    /// <summary>The current site in a multi-site system: the control center's multi-site manager over the site stand-in and its multi-site server.</summary>
    public class MultiSiteTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// The fixture is not used here; taking it as a parameter makes xUnit start the shared site
        /// before these tests run.
        /// </summary>
        public MultiSiteTests(ControlCenterSite site)
        {
        }

        /// <summary>The manager of a control center started now, its site joined (as the membership page's Apply does) and the multi-site data loaded.</summary>
        private static MultiSitesManager Joined()
        {
            MultiSitesManager manager = new MultiSitesManager();
            SiteEntity site = manager.GetCurrentSite(true);
            if (!site.MultiSiteMembership.IsMemberEffective)
            {
                site.MultiSiteMembership.IsMember = true;
                site.MultiSiteMembership.ServerAddress = "127.0.0.1";
                site.MultiSiteMembership.ServerPort = MultiSiteMembership.DefaultPort;
                site.MultiSiteMembership.Passkey = "secret";
                Assert.Equal(MultiSiteError.None, manager.ModifyCurrentSite(site));
            }
            // Initialize and LoadSiteGroupData run after any membership change, so the tree and
            // the groups reflect the joined state.
            manager.Initialize();
            Assert.Equal(MultiSiteError.None, manager.LoadSiteGroupData());
            return manager;
        }

        private static string[] Explorer(MultiSitesManager manager)
        {
            // Names of the top-level nodes of the multi-site tree, in tree order.
            return manager.GetTree(MultiSitesManager.MULTISITES_TREE).Childs.Select(n => n.NodeName).ToArray();
        }

        [Fact]
        public void JoiningWithAPasskeyMakesTheSiteAMemberAndLeavingEndsIt()
        {
            MultiSitesManager manager = Joined();
            // A new manager reads the site again, so these checks see the stored membership, not
            // the edited object.
            SiteEntity site = new MultiSitesManager().GetCurrentSite(true);
            Assert.True(site.MultiSiteMembership.IsMemberEffective);
            Assert.True(site.MultiSiteMembership.BaseSiteId > 0);
            Assert.Equal(new[] { MultiSitesManager.MULTISITES_CURRENTSITE, MultiSitesManager.MULTISITES_SITESMANAGEMENT }, Explorer(manager));

            site = manager.GetCurrentSite(false);
            site.MultiSiteMembership.IsMember = false;
            Assert.Equal(MultiSiteError.None, manager.ModifyCurrentSite(site));
            Assert.False(new MultiSitesManager().GetCurrentSite(true).MultiSiteMembership.IsMemberEffective);
            // After leaving, the tree keeps only the current-site node, and LoadSiteGroupData now
            // reports NotAMember.
            Assert.Equal(new[] { MultiSitesManager.MULTISITES_CURRENTSITE }, Explorer(manager));
            Assert.Equal(MultiSiteError.NotAMember, manager.LoadSiteGroupData());
        }

        [Fact]
        public void ASiteGroupWithTheSiteAndAGlobalGroupWithAUserAreKeptByTheMultiSiteServer()
        {
            MultiSitesManager manager = Joined();
            // North is created under the single top-level group, and the one site is then moved
            // into it. Nothing is sent until SaveSiteGroupDeltas.
            SiteGroupEntity north = manager.CreateSiteGroup(manager.QueryTopLevelSiteGroups().Single());
            manager.Rename(north, "North");
            BasicSiteEntity site = manager.QuerySites().Single();
            Assert.True(manager.Move(site, north));
            GlobalGroupEntity operators = manager.CreateGlobalGroup();
            Assert.True(manager.Rename(operators, "Operators"));
            Assert.True(manager.Rename(manager.CreateGlobalUser(operators), "alice"));
            manager.ModifyGlobalGroupAssociations(north, new List<int> { operators.Id });
            Assert.Equal(MultiSiteError.None, manager.SaveSiteGroupDeltas());

            // A second Joined builds a new manager, so the group, its site, the group link and the
            // user are all read back from the server.
            MultiSitesManager restarted = Joined();
            north = restarted.QueryChildGroups(restarted.QueryTopLevelSiteGroups().Single(), false).Single(g => g.Name == "North");
            Assert.Equal(site.Guid, restarted.QueryChildSites(north).Single().Guid);
            operators = restarted.QueryGlobalGroups().Single(g => g.Name == "Operators");
            Assert.True(restarted.AreLinked(north, operators));
            Assert.Equal(new[] { "alice" }, restarted.QueryChildUsers(operators).Select(u => u.LoginName));
        }

        [Fact]
        public void AGlobalGroupThatHoldsAUserIsNotDeleted()
        {
            MultiSitesManager manager = Joined();
            GlobalGroupEntity supervisors = manager.CreateGlobalGroup();
            Assert.True(manager.Rename(supervisors, "Supervisors"));
            Assert.True(manager.Rename(manager.CreateGlobalUser(supervisors), "bob"));

            // Delete returns false while the group holds bob, and both the group and its user
            // remain.
            Assert.False(manager.Delete(supervisors));
            Assert.Contains(manager.QueryGlobalGroups(), g => g.Name == "Supervisors");
            Assert.Equal(new[] { "bob" }, manager.QueryChildUsers(supervisors).Select(u => u.LoginName));
        }

        [Fact]
        public void SynchronizingSetsTheSitesSyncTimeAndItsStatus()
        {
            MultiSitesManager manager = Joined();
            manager.Rename(manager.QueryTopLevelSiteGroups().Single(), "All the sites");
            Assert.Equal(MultiSiteError.None, manager.SaveSiteGroupDeltas());
            // Once saved, the site has a LastSyncTime other than -1.
            Assert.NotEqual(-1L, manager.QuerySites().Single().LastSyncTime);

            DateTime before = DateTime.UtcNow;
            Assert.Equal(MultiSiteError.None, manager.Synchronize());
            // LastSync must fall between the times taken just before and just after Synchronize.
            Assert.InRange(manager.GetCurrentSite(true).MultiSiteMembership.LastSync, before, DateTime.UtcNow);
            Assert.Equal(MultiSiteError.None, manager.LoadSiteGroupData());
            // After reloading, the site's LastSyncTime is -1 again and its NextivaVersion is
            // filled in.
            Assert.Equal(-1L, manager.QuerySites().Single().LastSyncTime);
            Assert.NotEmpty(manager.QuerySites().Single().NextivaVersion);
        }
    }
}
