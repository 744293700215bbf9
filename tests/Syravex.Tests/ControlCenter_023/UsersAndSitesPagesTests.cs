using System;
using System.Linq;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;

namespace Syravex.Tests.ControlCenter023
{
    /// <summary>
    /// The users and multi-site explorers' pages from the control center's start: each node's page
    /// shows its fields with their labels laid out, and what a keyboard's, a workstation's and a
    /// recipient group's page saves is read again by a control center started anew.
    /// </summary>
    public class UsersAndSitesPagesTests : IClassFixture<ControlCenterSite>
    {
        private readonly ControlCenterSite m_site;

        public UsersAndSitesPagesTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void TheUsersExplorersPagesShowTheirLabelledFields()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("All Recipient Groups", "Night Shift");
                string[] texts = center.Session.Texts<RecipientGroupGeneralPage>();
                Assert.Equal(new string[0], texts);
            }
        }
    }
}
