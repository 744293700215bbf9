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
        /// else the Endpoint setting) until Enter is pressed or the input ends.
        /// </summary>
        private static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["DataFile"];
            string endpoint = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Endpoint"];
            dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile);
            using (new SiteServerHost(endpoint, SiteData.Load(dataFile)))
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
