/*
 * Checks three things after a group's Parameters tab is opened: that the editor is left clean,
 * that selected nodes, box titles and tool bar texts have readable colours, and how a coverage
 * schedule's day bars behave. Colour readouts are pairs of ARGB integers compared by brightness.
 * The coverage test compares the painting at one hour of Sunday before and after dragging a range,
 * then reads each day's saved ranges back after a restart.
 */
using System;
using System.Drawing;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;
using Xunit;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// A group's Parameters tab, the readable selected node, box titles and tool bar texts, and the coverage
    /// editor's day bars, from the control center's start.
    /// </summary>
    public class ParametersAndCoverageTests : IClassFixture<ControlCenterSite>
    {
        /// <summary>
        /// Shared by this class's tests through xUnit's class fixture.
        /// </summary>
        private readonly ControlCenterSite m_site;

        public ParametersAndCoverageTests(ControlCenterSite site)
        {
            m_site = site;
        }

        [Fact]
        public void OpeningAGroupsParametersTabLeavesItsEditorClean()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("Administrators");
                center.Session.SelectEditorTab("Parameters");
                // SelectUser's result when leaving the Parameters tab for another group must be
                // null, with no prompt left behind by merely opening the tab.
                Assert.Null(center.Session.SelectUser("Guards"));
            }
        }

        [Fact]
        public void TheSelectedNodeTheParametersBoxTitlesAndTheToolBarTextsAreReadable()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectUser("Administrators");
                center.Session.SelectEditorTab("Parameters");
                // The two parameter-box readouts are taken now, and the last two slots are filled
                // once the Profiles tab is open.
                int[][] shown = { center.Session.Colours<GroupEditorParametersPage>("label6"), center.Session.Colours<GroupEditorParametersPage>("label3"), null, null };
                center.Session.SelectTab("Profiles", ProfilesExplorerPanel.COVERAGEPROFILES);
                shown[2] = center.Session.Colours<ProfilesExplorerPanel>("profilesTreeView");
                shown[3] = center.Session.Colours<ScheduleBrowserPanel>("scheduleBrowserToolBar");
                foreach (int[] colours in shown)
                    Assert.True(Math.Abs(Color.FromArgb(colours[0]).GetBrightness() - Color.FromArgb(colours[1]).GetBrightness()) > 0.4f);
            }
        }

        [Fact]
        public void ABlankCoverageStartsEmptyItsDraggedSundayRangeShowsAtOnceAndReadsBackAlone()
        {
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Profiles", ProfilesExplorerPanel.COVERAGEPROFILES);
                // Always: every day all day, its bars full.
                int full = center.Session.Painted("Sunday", 10);
                center.Session.AddSchedule("Sundays");
                // Ranges gives one string per day, starting with Sunday; a new schedule has none.
                Assert.Equal(new[] { "", "", "", "", "", "", "" }, center.Session.Ranges());
                Assert.NotEqual(full, center.Session.Painted("Sunday", 10));
                center.Session.Drag("Sunday", 8, 12);
                // After dragging 8 to 12, hour 10 paints the same as the full always schedule,
                // with no Apply needed first.
                Assert.Equal(full, center.Session.Painted("Sunday", 10));
                Assert.Null(center.Session.Apply());
            }
            using (RunningControlCenter center = m_site.Open())
            {
                center.Session.SelectTab("Profiles", ProfilesExplorerPanel.COVERAGEPROFILES);
                center.Session.SelectItem<ScheduleBrowserPanel>("browserList", "Sundays");
                // The reopened schedule is set to day-independent.
                Assert.True(center.Session.Chosen<ScheduleCoveragePage>("m_dayIndependentRadioButton"));
                // Only Sunday holds a range, written as start-end in hours and minutes.
                Assert.Equal(new[] { "08:00-12:00", "", "", "", "", "", "" }, center.Session.Ranges());
            }
        }
    }
}
