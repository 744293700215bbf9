// Stand-in for the installer bootstrapper (setup.exe / setup_xp.exe), a host program that is not
// rebuilt here. SetupUpdater runs it as "setup1.exe -url=... -componentsurl=... -homesite=false
// -dest=setup.exe"; like the bootstrapper, it writes the configured installer to the -dest file.
// Here that file holds the settings it was given, one per line.
namespace SetupBootstrapper
{
    using System;
    using System.IO;
    using System.Linq;

    static class Program
    {
        static int Main(string[] args)
        {
            const string destSwitch = "-dest=";
            string dest = args.Where(a => a.StartsWith(destSwitch)).Select(a => a.Substring(destSwitch.Length)).LastOrDefault();
            if (string.IsNullOrEmpty(dest))
            {
                Console.Error.WriteLine("setup: -dest=<file> is required");
                return 1;
            }
            File.WriteAllLines(dest, args.Where(a => !a.StartsWith(destSwitch)));
            return 0;
        }
    }
}
