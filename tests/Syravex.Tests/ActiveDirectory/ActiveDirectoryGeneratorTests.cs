/*
 * Two xUnit tests start an agent from a vvs.config that names a single generator and check what
 * that start leaves behind. The constructor writes the config, copies the generator's XML beside
 * it, writes a three-user directory.xml and clears user rows 9101 to 9104. Dispose clears those
 * rows again, resets the AppDomain setting and deletes the folder. The first test seeds four site
 * users, hosts ADBridge on the endpoint read from the profile template, starts the agent, then
 * reads the rows back. The second test points the profile filename at a file that does not exist
 * and expects the start to fail.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Agent;
using Syravex.Stubs.ADBridge;
using Syravex.Video.Data.DataAccess;
using Xunit;

namespace Syravex.Tests.ActiveDirectory
{
    /// <summary>
    /// The example agent, from a vvs.config naming 042's generator, starts it: the generator
    /// registers the Active Directory service, which lists the directory's users through the
    /// ADBridge stand-in and brings the site's Windows users in step with them.
    /// </summary>
    public class ActiveDirectoryGeneratorTests : IDisposable
    {
        /// <summary>
        /// Common SID prefix: directory users get suffixes 1 to 3, and dan's seeded row uses suffix
        /// 4, which directory.xml never lists.
        /// </summary>
        private const string Sid = "S-1-5-21-100-200-300-";
        private readonly DataAccessBase m_site = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
        /// <summary>
        /// xUnit builds a new class instance for each test, so the GUID gives every test its own
        /// folder.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "w22a-ad-" + Guid.NewGuid().ToString("N"));

        public ActiveDirectoryGeneratorTests()
        {
            Directory.CreateDirectory(m_folder);
            File.WriteAllText(Path.Combine(m_folder, "vvs.config"),
                "<agent unique.id=\"Agent_1\"><services><adaptors><adaptor name=\"ActiveDirectory\">" +
                "<generator name=\"ActiveDirectoryServiceGenerator\" /></adaptor></adaptors></services></agent>");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveDirectoryServiceGenerator.xml"), Path.Combine(m_folder, "ActiveDirectoryServiceGenerator.xml"));
            File.WriteAllText(Path.Combine(m_folder, "directory.xml"),
                "<Directory domain=\"SITE\">" +
                "<User account=\"ann\" sid=\"" + Sid + "1\" active=\"true\" />" +
                "<User account=\"bob\" sid=\"" + Sid + "2\" active=\"false\" />" +
                "<User account=\"cid\" sid=\"" + Sid + "3\" active=\"true\" /></Directory>");
            // Clearing before the test as well removes rows left by a run that never reached
            // Dispose, so the fixed-id INSERT cannot collide.
            m_site.CallWriter("DELETE FROM users WHERE userid BETWEEN 9101 AND 9104", null);
        }

        public void Dispose()
        {
            // Undoes the setting made by the refusal test, so it does not carry over to other
            // tests in the same AppDomain.
            AppDomain.CurrentDomain.SetData("ActiveDirectoryServiceRepresentativeProfileFilename", null);
            m_site.CallWriter("DELETE FROM users WHERE userid BETWEEN 9101 AND 9104", null);
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void Agent_StartsTheGenerator_SiteUsersFollowTheDirectorysUsers()
        {
            // ann's account was made anew (new SID, enabled again); bob's was renamed and disabled;
            // cid's account is as the site holds it; dan has no account any more.
            m_site.CallWriter("INSERT INTO users (userid, login, sid, isactive) VALUES " +
                "(9101, 'SITE\\ann', 'S-1-5-21-9', false), (9102, 'SITE\\robert', '" + Sid + "2', true), " +
                "(9103, 'SITE\\cid', '" + Sid + "3', true), (9104, 'SITE\\dan', '" + Sid + "4', true)", null);

            // The bridge is opened first and disposed last, so it keeps serving directory.xml for
            // as long as the agent runs.
            using (new ADBridgeHost(BridgeEndpoint(), Path.Combine(m_folder, "directory.xml")))
            using (AgentHost agent = new AgentHost(Path.Combine(m_folder, "vvs.config"), "tcp://127.0.0.1:8730/"))
            {
                Assert.True(agent.Start());
                // Exactly one generator and the one service it registers.
                Assert.Equal(1, agent.GeneratorCount);
                Assert.Equal(1, agent.ServiceCount);
                Assert.NotNull(agent.GetServiceProfile("ActiveDirectoryService"));
            }

            DataRowCollection rows = m_site.CallReader(new DataSet(), "SELECT userid, login, sid, isactive FROM users WHERE userid BETWEEN 9101 AND 9104 ORDER BY userid", new ArrayList()).Tables[0].Rows;
            // ann takes SID suffix 1 and becomes active, robert becomes bob and inactive, cid is
            // unchanged, and dan's row stays as seeded.
            Assert.Equal(new[] { "SITE\\ann|" + Sid + "1|True", "SITE\\bob|" + Sid + "2|False", "SITE\\cid|" + Sid + "3|True", "SITE\\dan|" + Sid + "4|True" },
                rows.Cast<DataRow>().Select(r => r["login"] + "|" + r["sid"] + "|" + r["isactive"]));
        }

        [Fact]
        public void Agent_RefusesTheGenerator_WhenItsServiceProfileFileIsWrong()
        {
            // Points the profile lookup at a file that is never written, so registration must
            // fail.
            AppDomain.CurrentDomain.SetData("ActiveDirectoryServiceRepresentativeProfileFilename", Path.Combine(m_folder, "missing.xml"));

            using (AgentHost agent = new AgentHost(Path.Combine(m_folder, "vvs.config"), "tcp://127.0.0.1:8730/"))
            {
                Assert.False(agent.Start());
                // Neither the generator nor its service may be kept after the refused start.
                Assert.Equal(0, agent.GeneratorCount);
                Assert.Equal(0, agent.ServiceCount);
            }
        }

        /// <summary>The ADBridge endpoint of the Active Directory service's profile template.</summary>
        private static string BridgeEndpoint()
        {
            // Single throws if the template has no ADBridgeEndpoint param or has more than one.
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdaptorProfiles", "ActiveDirectoryServiceRepresentative.xml"))
                .Descendants("param").Single(p => (string)p.Attribute("name") == "ADBridgeEndpoint").Value;
        }
    }
}
