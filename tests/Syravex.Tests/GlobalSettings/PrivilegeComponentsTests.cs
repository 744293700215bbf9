/*
 * Checks that a group's Privileges page lists each component type with its "All" entry and the
 * site's components, and that granting a right on one camera is saved. It opens the Guards group,
 * compares each type's list, grants Entrance, applies, and after a restart reads the camera list
 * again. Granted entries then carry a leading plus sign.
 */
using Xunit;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>A group's Privileges page lists the site's components; a right on one is saved and read again after a restart.</summary>
    public class PrivilegeComponentsTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// Shared by this class's tests through xUnit's class fixture.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public PrivilegeComponentsTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void AGroupsPrivilegesListTheSitesComponentsAndKeepARightOnEntrance()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("Guards");
                center.Session.SelectEditorTab("Privileges");
                Assert.Equal(new[] { "All Monitors", "Wall Left", "Wall Right" }, center.Session.Privilege("Monitor"));
                Assert.Equal(new[] { "All Output Relays", "Door Strike", "Siren" }, center.Session.Privilege("Output Relay"));
                Assert.Equal(new[] { "All Tours", "Perimeter" }, center.Session.Privilege("Tour"));
                Assert.Equal(new[] { "All Salvos", "Perimeter Wall" }, center.Session.Privilege("Salvo"));
                // Maps are listed under two headings, each followed by its maps.
                Assert.Equal(new[] { "Top level maps", "Site Plan", "Sub level maps", "Loading Area" }, center.Session.Privilege("Map"));
                // Camera names repeat: Entrance, Loading Dock and Parking appear twice, so the
                // full order is compared.
                Assert.Equal(new[] { "All Cameras", "Inside", "Entrance", "Outside", "Loading Dock", "Parking", "Entrance", "Loading Dock", "Parking" },
                    center.Session.Privilege("Camera"));
                // Privilege with a second argument acts on that entry rather than listing.
                center.Session.Privilege("Camera", "Entrance");
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("Guards");
                center.Session.SelectEditorTab("Privileges");
                string[] cameras = center.Session.Privilege("Camera");
                Assert.Contains("+Entrance", cameras);
                // Parking, listed without a plus sign, shows that only the chosen camera got the
                // right.
                Assert.DoesNotContain("+Parking", cameras);
            }
        }
    }
}
