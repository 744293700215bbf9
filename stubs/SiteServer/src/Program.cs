// Stand-in for the site's server: the console program that runs it.
using System;
using System.Configuration;
using System.IO;

namespace Syravex.Stubs.SiteServer
{
    internal static class Program
    {
        /// <summary>
        /// Serves the data file (argument 1, else the DataFile setting) at the address (argument 2,
        /// else the Endpoint setting), and its remoting services on the port (argument 3, else the
        /// RemotingPort setting, if any), until Enter is pressed or the input ends.
        /// </summary>
        private static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["DataFile"];
            string endpoint = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Endpoint"];
            dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile);
            SiteData data = SiteData.Load(dataFile);
            string remotingPort = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["RemotingPort"];
            using (new SiteServerHost(endpoint, data))
            using (string.IsNullOrEmpty(remotingPort) ? null : new SiteRemotingHost(int.Parse(remotingPort), data))
            {
                Console.WriteLine("Site stand-in serving {0} at {1}", dataFile, endpoint);
                if (Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
