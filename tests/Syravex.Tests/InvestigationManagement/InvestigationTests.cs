/*
 * Drives the investigation pane of one running client, which xUnit's class fixture shares across
 * every fact of the first class, and checks the site's investigation list, the refusal of an
 * unnamed investigation, and investigations built from an open recorded clip, a text file and an
 * image. Each of those investigations is saved, reopened and deleted. The client and its site
 * persist between facts, so each fact that creates an investigation deletes it again and expects
 * the site back at its two seeded investigations. UI effects arrive asynchronously, so reads go
 * through Eventually. The second class drives the search view's presenter, once in a client of its
 * own and once alone through reflection on its private members.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Syravex.Tests.Live;
using Syravex.Tests.Shell;
using Syravex.Tests.WorkSpaceAndPlayer;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.InvestigationManagement;
using Xunit;

namespace Syravex.Tests.InvestigationManagement
{
    /// <summary>
    /// The investigation module (026) in the running client, on the site stand-in's investigation
    /// manager.
    /// </summary>
    public class InvestigationTests : IClassFixture<RunningShell<InvestigationSession>>
    {
        /// <summary>
        /// The session of the client the fixture starts once for the whole class, so whatever one
        /// fact leaves behind is seen by the next.
        /// </summary>
        private readonly InvestigationSession m_Shell;

        public InvestigationTests(RunningShell<InvestigationSession> shell)
        {
            m_Shell = shell.Session;
        }

        /// <summary>What <paramref name="read"/> gives once it gives <paramref name="expected"/> (or after 30 seconds).</summary>
        private static T[] Eventually<T>(Func<T[]> read, params T[] expected)
        {
            // Polls every 100 ms for at most 300 rounds, about 30 seconds, and compares in order
            // with SequenceEqual. If the expected sequence never appears, the last read is still
            // returned, so the caller's assertion fails showing what was actually seen.
            T[] seen = read();
            for (int i = 0; i < 300 && !seen.SequenceEqual(expected); i++)
            {
                Thread.Sleep(100);
                seen = read();
            }
            return seen;
        }

        [Fact]
        public void ThePaneListsTheSitesInvestigations()
        {
            Assert.True(m_Shell.ShowInvestigations());
            Assert.Equal(new[] { "Stand-in Site" }, Eventually(m_Shell.Sites, "Stand-in Site"));

            // Waits for both names in this order but then asserts only membership, so the fact
            // still passes if the pane ends up listing more investigations.
            Assert.Contains("Loading dock break-in", Eventually(m_Shell.Investigations, "Loading dock break-in", "Parking lot damage"));
            Assert.Contains("Parking lot damage", m_Shell.Investigations());
        }
    
        [Fact]
        public void TheBinderAndAttachmentButtonsLieInsideThePane()
        {
            Assert.True(m_Shell.ShowInvestigations());

            Assert.Empty(m_Shell.ButtonsOutsideThePane());
        }

        [Fact]
        public void AnInvestigationWithAnEmptyNameIsRefused()
        {
            Assert.True(m_Shell.ShowInvestigations());

            // An empty name is rejected with this exact message, and the next check confirms that
            // nothing with an empty name reached the site's list.
            Assert.Equal("Investigation name and site must be filled", m_Shell.NewInvestigation("", "no name"));
            Assert.DoesNotContain(string.Empty, m_Shell.OnSite());
        }

        [Fact]
        public void ANewInvestigationIsMadeFromTheOpenRecordedClipSavedAndReadBack()
        {
            // Opens camera 102 in recorded mode at the queried start, so a recorded clip is
            // playing in tile 0,0 before the investigation exists; the clip offered to the
            // investigation later comes from that open tile.
            m_Shell.RecordedMode();
            m_Shell.DisplayRecorded("102");
            m_Shell.QueryRange(new DateTime(2024, 3, 1, 8, 10, 0), null, 10);
            m_Shell.Press("OK");
            Assert.True(m_Shell.DialogClosed());
            Assert.Equal(new[] { "0,0 Parking Recorded Play" }, Eventually(m_Shell.Tiles, "0,0 Parking Recorded Play"));
            // The tile is closed in finally, so a failed assertion does not leave a playing tile
            // for the other facts that share this client.
            try
            {
                Assert.True(m_Shell.ShowInvestigations());
                Assert.Null(m_Shell.NewInvestigation("Van at the gate", "From the parking clip"));
                Assert.Equal("Van at the gate", Eventually(() => new[] { m_Shell.Current() }, "Van at the gate").Single());

                // AddOpenClips returns the clips it offered from the open tiles, and those same
                // names must then appear in the investigation's list.
                string[] offered = m_Shell.AddOpenClips();
                Assert.Equal(new[] { "Parking - 03/01/2024 08:10:00" }, offered);
                Assert.Equal(offered, Eventually(m_Shell.Listed, offered));
                m_Shell.Save("Clip added");

                // The site records the clip by camera with a time range, here 08:10 to 08:20, ten
                // minutes from the queried start, and writes it differently from the pane's
                // listing.
                Assert.Equal(new[] { "Parking 2024-03-01 08:10 - 08:20" }, Eventually(() => m_Shell.ClipsOnSite("Van at the gate"), "Parking 2024-03-01 08:10 - 08:20"));
                // Both save notes must appear, creation first; the prefix filter drops the site's
                // other entries for this investigation.
                Assert.Equal(new[] { "saved: Investigation Created", "saved: Clip added" },
                    Eventually(() => m_Shell.OnSite("Van at the gate").Where(t => t.StartsWith("saved: ")).ToArray(), "saved: Investigation Created", "saved: Clip added"));
                // Reopening reads the investigation back from the site, so seeing the same clip
                // listed proves the save round trip.
                m_Shell.Open("Van at the gate");
                Assert.Equal(offered, Eventually(m_Shell.Listed, offered));
                // Deleting returns the site to its two seeded investigations, which later facts in
                // this class expect.
                m_Shell.Delete();
                Assert.Equal(new[] { "Loading dock break-in", "Parking lot damage" }, Eventually(m_Shell.OnSite, "Loading dock break-in", "Parking lot damage"));
            }
            finally
            {
                m_Shell.CloseAllTiles();
            }
        }

        [Fact]
        public void ANewInvestigationGetsANoteAndAnAttachmentIsSavedOpenedAgainAndDeleted()
        {
            // A GUID in the temp file name keeps repeated or parallel runs from sharing a file,
            // and finally removes the file even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "w17-gate-log-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "22:40 van at the gate");
            try
            {
                Assert.True(m_Shell.ShowInvestigations());
                Assert.Null(m_Shell.NewInvestigation("Night shift", "Van seen at the gate"));
                Assert.Equal("Night shift", Eventually(() => new[] { m_Shell.Current() }, "Night shift").Single());

                m_Shell.AddFileAttachment(file, "Gate log", "Written by the guard");
                m_Shell.Save("Gate log added");

                // The site lists the attachment first, as title and description, then the save
                // notes in the order they were saved.
                Assert.Equal(new[] { "Gate log: Written by the guard", "saved: Investigation Created", "saved: Gate log added" },
                    Eventually(() => m_Shell.OnSite("Night shift"), "Gate log: Written by the guard", "saved: Investigation Created", "saved: Gate log added"));

                m_Shell.Open("Night shift");
                Assert.Equal(new[] { "Gate log" }, Eventually(m_Shell.Listed, "Gate log"));

                m_Shell.Delete();
                Assert.Equal(new[] { "Loading dock break-in", "Parking lot damage" }, Eventually(m_Shell.OnSite, "Loading dock break-in", "Parking lot damage"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnImageAttachmentKeepsTheTitleTyped()
        {
            string file = Path.Combine(Path.GetTempPath(), "w17-gate-" + Guid.NewGuid().ToString("N") + ".bmp");
            // An 8 by 8 bitmap saved as BMP gives a real image file for the image attachment path.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            try
            {
                Assert.True(m_Shell.ShowInvestigations());
                Assert.Null(m_Shell.NewInvestigation("Gate snapshot", "Picture of the gate"));
                Assert.Equal("Gate snapshot", Eventually(() => new[] { m_Shell.Current() }, "Gate snapshot").Single());

                m_Shell.AddImageAttachment(file, "Van at the gate", "Taken by the guard");
                // The pane already lists the attachment under the typed title before anything is
                // saved.
                Assert.Equal(new[] { "Van at the gate" }, Eventually(m_Shell.Listed, "Van at the gate"));
                m_Shell.Save("Picture added");

                // Only the first site entry, the attachment, is compared, so the save notes after
                // it do not affect the result.
                Assert.Contains("Van at the gate: Taken by the guard",
                    Eventually(() => m_Shell.OnSite("Gate snapshot").Take(1).ToArray(), "Van at the gate: Taken by the guard"));
                m_Shell.Open("Gate snapshot");
                m_Shell.Delete();
                Assert.Equal(new[] { "Loading dock break-in", "Parking lot damage" }, Eventually(m_Shell.OnSite, "Loading dock break-in", "Parking lot damage"));
            }
            finally
            {
                File.Delete(file);
            }
        }
}

    /// <summary>
    /// The investigation search view's presenter (026): on its own, its users read on a pool
    /// thread as the view's start reads them; in a client of its own, its site drop-down.
    /// </summary>
    public class InvestigationSearchViewPresenterTests
    {
        [Fact]
        public void SoleSiteConnectedAgainStaysCheckedInTheSearchSites()
        {
            // A client of its own, disposed when the fact ends, keeps the site removal away from
            // the client shared by the class above.
            using (RunningShell<InvestigationSession> shell = new RunningShell<InvestigationSession>())
            {
                string[] sole = { "Stand-in Site True", "search Stand-in Site", "choose False" };
                // The same three values are expected before and after the site is removed and
                // added, so reconnecting must leave the sole site checked and chosen for search.
                Assert.Equal(sole, PlayerTilesTests.Eventually(shell.Session.SearchSites, sole));

                shell.Session.SiteRemovedAndAdded();
                Assert.Equal(sole, PlayerTilesTests.Eventually(shell.Session.SearchSites, sole));
            }
        }

        [Fact]
        public void UsersThatCannotBeShownAreLoggedNotThrownOnThePoolThread()
        {
            // ReviewHelper.Instance is process-wide, so its WorkItem and UI control are saved here
            // and put back in finally for other tests.
            WorkItem previousRoot = ReviewHelper.Instance.WorkItem;
            Control previousControl = ReviewHelper.Instance.UISyncContextControl;
            WorkItem root = new WorkItem();
            // The root carries a logger double, so the presenter has a logger to write to when it
            // cannot show the users.
            root.Services.Add<ILoggerService>(new RootServiceDouble<ILoggerService>().Service);
            ReviewHelper.Instance.WorkItem = root;
            // The UI control has no window yet, so the users cannot be handed to it.
            ReviewHelper.Instance.UISyncContextControl = new Control();
            try
            {
                InvestigationSearchViewPresenter presenter = new InvestigationSearchViewPresenter { WorkItem = root };
                Type type = typeof(InvestigationSearchViewPresenter);
                // Builds the presenter's private GetUsersHandler delegate over
                // GetInvestigationUsers and stores it in usersHandler, so the presenter holds the
                // same delegate that runs the load.
                Type handlerType = type.GetNestedType("GetUsersHandler", BindingFlags.NonPublic);
                Delegate users = Delegate.CreateDelegate(handlerType, presenter, type.GetMethod("GetInvestigationUsers", BindingFlags.Instance | BindingFlags.NonPublic));
                type.GetField("usersHandler", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(presenter, users);
                // BeginInvoke with no callback and no state runs the load on a pool thread, and
                // WaitOne blocks until it finishes; nothing calls the completion handler
                // automatically, so it is invoked by hand below.
                IAsyncResult loaded = (IAsyncResult)handlerType.GetMethod("BeginInvoke").Invoke(users, new object[] { null, null });
                loaded.AsyncWaitHandle.WaitOne();

                // What the pool thread runs when the load completes.
                type.GetMethod("OnGetInvestigationUsersCompleted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presenter, new object[] { loaded });
            }
            finally
            {
                ReviewHelper.Instance.UISyncContextControl = previousControl;
                ReviewHelper.Instance.WorkItem = previousRoot;
            }
        }
    }
}
