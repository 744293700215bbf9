using System;
using System.Linq;
using System.Threading;
using Syravex.Tests.Shell;
using Xunit;

namespace Syravex.Tests.Modules_026
{
    /// <summary>
    /// The investigation module (026) in the running client, on the site stand-in's investigation
    /// manager.
    /// </summary>
    public class InvestigationTests : IClassFixture<RunningShell<InvestigationSession>>
    {
        private readonly InvestigationSession m_Shell;

        public InvestigationTests(RunningShell<InvestigationSession> shell)
        {
            m_Shell = shell.Session;
        }

        /// <summary>What <paramref name="read"/> gives once it gives <paramref name="expected"/> (or after 30 seconds).</summary>
        private static T[] Eventually<T>(Func<T[]> read, params T[] expected)
        {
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

            Assert.Equal(new[] { "Loading dock break-in", "Parking lot damage" },
                Eventually(m_Shell.Investigations, "Loading dock break-in", "Parking lot damage"));
        }
    }
}
