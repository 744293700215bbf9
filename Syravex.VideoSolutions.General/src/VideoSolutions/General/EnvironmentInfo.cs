using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Syravex.VideoSolutions.General
{
    /// <summary>
    /// Where the product runs: the process and host names, its directories, and the settings it
    /// keeps under HKEY_LOCAL_MACHINE\Software\<see cref="SyravexKey"/>\<see cref="NextivaKey"/>.
    /// </summary>
    public static partial class EnvironmentInfo
    {
        /// <summary>The company key under HKLM\Software.</summary>
        public const string SyravexKey = "Syravex";

        /// <summary>The product key under <see cref="SyravexKey"/>.</summary>
        public const string NextivaKey = "Nextiva";

        /// <summary>Name of the registry value holding the database connection string.</summary>
        public const string DBConnectValueName = "DBConnect";

        /// <summary>Name of the registry value holding the recorder (LVM) computer id.</summary>
        public const string LVMComputerIdValueName = "LVMComputerId";

        /// <summary>The running program's name, without extension.</summary>
        public static string CurrentProcessName
        {
            get
            {
                using (Process process = Process.GetCurrentProcess())
                    return process.ProcessName;
            }
        }

        /// <summary>This machine's name.</summary>
        public static string CurrentHostName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>The directory the program runs from.</summary>
        public static DirectoryInfo GetBaseDirectory()
        {
            return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// The directory a component keeps its own data in, named after its id, under
        /// "PrivateData" beside the program; made when missing.
        /// </summary>
        public static DirectoryInfo GetPrivateDataStoreDirectory(Guid storeId)
        {
            return Directory.CreateDirectory(Path.Combine(Path.Combine(GetBaseDirectory().FullName, "PrivateData"), storeId.ToString("B")));
        }

        /// <summary>The directory holding the adaptors' profile files ("AdaptorProfiles" beside the program); made when missing.</summary>
        public static DirectoryInfo GetAdaptorProfilesDirectory()
        {
            return Directory.CreateDirectory(Path.Combine(GetBaseDirectory().FullName, "AdaptorProfiles"));
        }

        /// <summary>The database connection string set at installation; throws when it is not set.</summary>
        public static string GetDBConnect()
        {
            string value = ReadProductValue(DBConnectValueName);
            if (value == null)
                throw new InvalidOperationException("The " + DBConnectValueName + " registry value is not set.");
            return value;
        }

        /// <summary>The id of this recorder computer: the registry setting, or the machine name when not set.</summary>
        public static string GetLVMComputerId()
        {
            return ReadProductValue(LVMComputerIdValueName) ?? Environment.MachineName;
        }

        private static string ReadProductValue(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\" + SyravexKey + "\\" + NextivaKey, false))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }
    }
}
