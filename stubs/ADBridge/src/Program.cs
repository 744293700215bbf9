// Stand-in for the ADBridge service: the console program that runs it.
using System;
using System.Configuration;
using System.IO;

namespace Syravex.Stubs.ADBridge
{
    internal static class Program
    {
        /// <summary>
        /// Answers for the data file (argument 1, else the DataFile setting) at the endpoint
        /// (argument 2, else the Endpoint setting) until Enter is pressed or the input ends.
        /// </summary>
        private static void Main(string[] args)
        {
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["DataFile"]);
            string endpoint = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Endpoint"];
            using (new ADBridgeHost(endpoint, dataFile))
            {
                Console.WriteLine("ADBridge stand-in answering for {0} at {1}", dataFile, endpoint);
                if (Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
