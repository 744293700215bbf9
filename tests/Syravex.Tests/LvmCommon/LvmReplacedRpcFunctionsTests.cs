/*
 * Checks the functions object against a real site database and a running agent. The site-settings
 * test inserts rows into sites2 and reads the connection string and main site name back. The image
 * test round-trips a PNG into a bitmap and checks that its pixels survive. The last test expects
 * interface and clip calls to throw when the agent's services cannot serve them. Each test undoes
 * its setup in a finally block (inserted rows, the AppDomain's site.settings slot, the temporary
 * agent file), so tests sharing the database or process see no leftovers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Agent;
using Syravex.Tests.DataAccess;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions.Adaptors.Services.LVM.Common;
using Xunit;

namespace Syravex.Tests.LvmCommon
{
    /// <summary>
    /// The functions 043 serves the LVM programs: the site's database setting and main site name
    /// (the test run's site database), image conversion, and the values and unreachable services
    /// they refuse.
    /// </summary>
    public class LvmReplacedRpcFunctionsTests
    {
        [Fact]
        public void SiteSettingsComeFromTheServicesDatabase()
        {
            LVMReplacedRpcFunctions functions = new LVMReplacedRpcFunctions();
            DataAccessBase site = new DataAccessBase(PostgreSqlDataPathTests.SiteToken());
            // Random GUIDs keep these rows apart from any already in sites2; only one row is
            // marked is_main, so the main-site name must come from that flag rather than from
            // whichever row comes first.
            Guid other = Guid.NewGuid(), main = Guid.NewGuid();
            site.CallWriter("INSERT INTO sites2 (site_guid, site_name, is_main) VALUES (@other, @south, false), (@main, @north, true)",
                new ArrayList { new SyravexSqlParameter("@other", other), new SyravexSqlParameter("@main", main),
                    new SyravexSqlParameter("@south", "South"), new SyravexSqlParameter("@north", "North") });
            try
            {
                // Contains rather than Equal checks only the database-name part, so host and
                // credential parts of the string may differ between machines.
                Assert.Contains("Database=syravex", functions.GetODBCConnectionString());
                Assert.Equal("North", functions.GetMainSiteMultiSitesName());
            }
            finally
            {
                // Deleting by the two GUIDs removes only this test's rows, and doing it in finally
                // keeps them from outliving a failed assertion.
                site.CallWriter("DELETE FROM sites2 WHERE site_guid IN (@other, @main)",
                    new ArrayList { new SyravexSqlParameter("@other", other), new SyravexSqlParameter("@main", main) });
            }
        }

        [Fact]
        public void ImagesAreConvertedToBitmaps()
        {
            byte[] png;
            using (Bitmap image = new Bitmap(4, 3))
            using (MemoryStream stream = new MemoryStream())
            {
                // One red pixel on an otherwise default bitmap gives a known value at a known
                // spot, checked again after conversion at (1, 1).
                image.SetPixel(1, 1, Color.Red);
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            byte[] bmp = new LVMReplacedRpcFunctions().ConvertImageToBitmap(png);

            using (Bitmap converted = new Bitmap(new MemoryStream(bmp)))
            {
                // A BMP file begins with the ASCII bytes BM, so this checks the output format
                // itself, not only that the bytes decode as some image.
                Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bmp, 0, 2));
                Assert.Equal(new Size(4, 3), converted.Size);
                Assert.Equal(Color.Red.ToArgb(), converted.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void UnknownInterfacesAndServicesTheSiteLacksAreRefused()
        {
            // The master site is the example agent's, whose directory holds no content manager
            // and no recorder adapter.
            string vvsConfig = Path.GetTempFileName();
            File.WriteAllText(vvsConfig, "<agent unique.id=\"Agent_lvm\"><services /></agent>");
            // Starting the agent can change the AppDomain's site.settings data, so the earlier
            // value is kept here and put back in finally.
            object siteBefore = AppDomain.CurrentDomain.GetData("site.settings");
            int port;
            // Binding to port 0 lets the OS choose a free loopback port; the listener is stopped
            // at once so the agent can bind that port itself.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            try
            {
                using (AgentHost agent = new AgentHost(vvsConfig, "tcp://127.0.0.1:" + port + "/"))
                {
                    Assert.True(agent.Start());
                    LVMReplacedRpcFunctions functions = new LVMReplacedRpcFunctions();
                    int[] recorders;

                    // A random GUID matches no known interface, so the ArgumentException names
                    // interfaceId as the bad parameter.
                    ArgumentException wrongId = Assert.Throws<ArgumentException>(() => functions.ImplementInterface(Guid.NewGuid(), "lvm"));
                    Assert.Equal("interfaceId", wrongId.ParamName);
                    // The agent file declares an empty services element, so each clip lookup finds
                    // no recorder adapter or content manager and throws ApplicationException.
                    Assert.Throws<ApplicationException>(() => functions.FindOnlineClips(3, 86400, 90000, out recorders));
                    Assert.Throws<ApplicationException>(() => functions.GetClipList(7, 3, 86400, 90000, false));
                    Assert.Throws<ApplicationException>(() => functions.GetClipListFromContentManager(3, 86400, 90000));
                }
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("site.settings", siteBefore);
                File.Delete(vvsConfig);
            }
        }
    }
}
