/*
 * Resolves assemblies that the runtime cannot find by itself. Initialize hooks the current
 * AppDomain's AssemblyResolve event, so each failed load is routed through GetAssembly.
 * GetAssembly first looks for a matching assembly already loaded in the domain, then probes the
 * folder holding this loader, its StreamConsumers subfolder, and its CameraAdaptors folder and
 * subfolders, in that order. The root folder is computed lazily once and shared through a static
 * field. A nested class splits the requested display name into comma-separated tokens for these
 * lookups, and each step is logged through GeneralLogger.
 */
using System;
using System.IO;
using System.Reflection;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.Vms.Security
{
    public static class AssemblyLoader
    {
        #region statics

        /// <summary>
        /// Separate locks guard hook registration, the lazy root-folder setup and the LoadFile
        /// calls, so these three steps never wait on one another.
        /// </summary>
        private static readonly object s_initializationLock = new object();
        private static readonly object s_rootDirectoryLock = new object();
        private static readonly object s_assemblyLoadingLock = new object();

        #endregion

        #region members

        private const string LogFileName = "AssemblyLoader.log";
        /// <summary>
        /// Folder that contains the assembly defining AssemblyLoader. It stays null until
        /// InitializeRootDirectory obtains a non-empty folder name or the internal setter assigns
        /// it, and once it is non-null InitializeRootDirectory leaves it unchanged.
        /// </summary>
        private static DirectoryInfo s_rootDirectory = null;

        #endregion //members


        #region private properties

        private static bool Initialized { get; set; }

        internal static DirectoryInfo RootDirectory
        {
            get { return s_rootDirectory; }
            set { s_rootDirectory = value; }
        }

        #endregion //private properties

        /// <summary>
        /// Handler for AppDomain.AssemblyResolve. Any exception from the lookup is logged and
        /// swallowed so the handler returns null, which leaves the assembly unresolved instead of
        /// throwing from inside the runtime's load.
        /// </summary>
        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                GeneralLogger.Log(LogFileName, String.Format("AssemblyResolve Name: {0}", args.Name));
                return GetAssembly(args.Name);
            }
            catch (Exception exception)
            {
                GeneralLogger.LogException(LogFileName, exception);
                Trace("AssemblyResolve failed :" + exception);
            }

            return null;
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once setup is done, and the inner
        /// test keeps two racing callers from subscribing the handler twice.
        /// </summary>
        public static void Initialize()
        {
            if (!Initialized)
            {
                lock (s_initializationLock)
                {
                    if (!Initialized)
                    {
                        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolve);
                        Initialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Probes a single given folder. The extension is stripped, so "Foo.dll" becomes the name
        /// "Foo", and the probe rebuilds dirFullName\Foo.dll from it. This path does no cache
        /// lookup and no root-folder setup.
        /// </summary>
        public static Assembly GetAssembly(string dirFullName, string fileName)
        {
            GeneralLogger.Log(LogFileName, String.Format("GetAssembly dirFullName: {0} fileName: {1}", dirFullName, fileName));
            SyravexSecurityAssemblyInfo assemblyInfo = new SyravexSecurityAssemblyInfo(Path.GetFileNameWithoutExtension(fileName));
            return GetAssembly(dirFullName, assemblyInfo);
        }

        public static Assembly GetAssembly(string assemblyName)
        {
            Assembly result = null;

            try
            {
                PrepareTrace();
                InitializeRootDirectory();

                SyravexSecurityAssemblyInfo assemblyInfo = new SyravexSecurityAssemblyInfo(assemblyName);
                if (assemblyInfo.Tokens.Length == 0)
                {
                    return null;
                }

                result = FindAssemblyInCache(assemblyInfo);
                if (result != null)
                {
                    GeneralLogger.Log(LogFileName, String.Format("assembly : {0} loaded from cache from {1}", assemblyName, result.Location));
                }

                // With no root folder no probing is possible, so the method returns null here
                // whatever the cache lookup found.
                if (s_rootDirectory == null)
                {
                    return null;
                }

                if (result == null)
                {
                    // Each later probe runs only if the earlier ones found nothing: root, then
                    // root\StreamConsumers, then root\CameraAdaptors with its subfolders.
                    result = GetAssembly(s_rootDirectory.FullName, assemblyInfo);
                    if (result != null)
                    {
                        GeneralLogger.Log(LogFileName, String.Format("assembly : {0} loaded from shared assemblies folder from {1}", assemblyName, result.Location));
                    }
                }

                if (result == null)
                {
                    result = GetAssembly(Path.Combine(s_rootDirectory.FullName, "StreamConsumers"), assemblyInfo);
                    if (result != null)
                    {
                        GeneralLogger.Log(LogFileName, String.Format("assembly : {0} loaded from StreamConsumers folder from {1}", assemblyName, result.Location));
                    }
                }

                if (result == null)
                {
                    result = GetAssemblyWithSubFolders(Path.Combine(s_rootDirectory.FullName, "CameraAdaptors"), assemblyInfo);
                    if (result != null)
                    {
                        GeneralLogger.Log(LogFileName, String.Format("assembly : {0} loaded from CameraAdaptors folder from {1}", assemblyName, result.Location));
                    }
                }
            }
            catch (Exception e)
            {
                // The message depends on whether the root folder was set. The caught exception is
                // kept as InnerException.
                if (s_rootDirectory == null)
                {
                    GeneralLogger.Log(LogFileName, "Root directory not initialized, could not load assembly " + assemblyName + ": " + e);
                    throw new Exception("Root directory not initialized, could not load assembly " + assemblyName, e);
                }
                GeneralLogger.Log(LogFileName, "Could not load assembly " + assemblyName + " from " + s_rootDirectory.FullName + ": " + e);
                throw new Exception("Could not load assembly " + assemblyName + " from " + s_rootDirectory.FullName, e);
            }

            return result;
        }

        private static Assembly GetAssemblyWithSubFolders(string dirFullName, SyravexSecurityAssemblyInfo assemblyInfo)
        {
            Assembly result = null;

            try
            {
                // try to obtain the highest assembly version existing in folders
                result = GetAssembly(dirFullName, assemblyInfo);
                if (result != null)
                {
                    // success -> return it
                    return result;
                }

                // Get the highest assembly version of one of all sub folders
                System.Version maxVersion = new System.Version(0, 0, 0, 0);
                foreach (string strSubFolder in Directory.GetDirectories(dirFullName))
                {
                    Assembly assy = GetAssembly(strSubFolder, assemblyInfo);
                    if (assy != null)
                    {
                        System.Version curVersion;
                        // If we can't parse (Adaptor_1.2.3.4), we'll take the first in the list
                        ParseFolder(strSubFolder, out curVersion);
                        if (curVersion >= maxVersion)
                        {
                            result = assy;
                            maxVersion = curVersion;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        private static bool ParseFolder(string adaptorPath, out System.Version ver)
        {
            ver = new System.Version(0, 0, 0, 0);

            char[] sep = new char[] { '_' };
            string[] adaptorPathTokens = Path.GetFileName(adaptorPath).Split(sep, StringSplitOptions.RemoveEmptyEntries);
            if (adaptorPathTokens.Length < 2)
            {
                return false;
            }

            try
            {
                ver = new System.Version(adaptorPathTokens[adaptorPathTokens.Length - 1]);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds dirFullName\&lt;short name&gt;.dll, or dirFullName\&lt;culture&gt;\&lt;short
        /// name&gt;.dll for satellite resources, and loads it only if the file exists. A missing
        /// file gives null, not an exception. For example, short name "Foo.resources" with culture
        /// "de" probes dir\de\Foo.resources.dll.
        /// </summary>
        private static Assembly GetAssembly(string dirFullName, SyravexSecurityAssemblyInfo assemblyInfo)
        {
            Assembly assembly = null;

            if (assemblyInfo.Tokens.Length == 0)
            {
                return null;
            }

            string filePath;
            if (!assemblyInfo.IsResource)
            {
                filePath = Path.Combine(dirFullName, (assemblyInfo.AssemblyShortName + ".dll"));
            }
            else
            {
                dirFullName = Path.Combine(dirFullName, assemblyInfo.Culture);
                filePath = Path.Combine(dirFullName, (assemblyInfo.AssemblyShortName + ".dll"));
            }

            if (File.Exists(filePath))
            {
                GeneralLogger.Log(LogFileName, String.Format("Loading assembly : {0} --> {1}", assemblyInfo.AssemblyName, filePath));
                Trace("Loading assembly :" + assemblyInfo.AssemblyName + ".");
                Trace("  --> " + filePath);
                // LoadFile calls from all threads go through this one shared lock, one at a time.
                lock (s_assemblyLoadingLock)
                {
                    assembly = Assembly.LoadFile(filePath);
                }
            }
            else
            {
                Trace("Assembly :" + assemblyInfo.AssemblyName + " does not exist.");
            }

            return assembly;
        }

        /// <summary>
        /// Lazily sets the root to the folder of the file that defines AssemblyLoader, using the
        /// same double-checked pattern as Initialize. If no folder name is obtained, the root stays
        /// null and a later call tries again.
        /// </summary>
        private static void InitializeRootDirectory()
        {
			
            if (s_rootDirectory == null)
            {
                lock (s_rootDirectoryLock)
                {
                    if (s_rootDirectory == null)
                    {
                        string assemblyLoaderAssemblyFolder = Path.GetDirectoryName(Assembly.GetAssembly(typeof(AssemblyLoader)).Location);
                        if (!string.IsNullOrEmpty(assemblyLoaderAssemblyFolder))
                        {
                            s_rootDirectory = new DirectoryInfo(assemblyLoaderAssemblyFolder);
                        }
                        
                        GeneralLogger.Log(LogFileName, String.Format("InitializeRootDirectory assemblyLoaderAssemblyFolder: {0} s_rootDirectory: {1}", assemblyLoaderAssemblyFolder, s_rootDirectory));
                    }
                }
            }
        }

        /// <summary>
        /// Scans the assemblies already loaded into the current AppDomain and returns the first
        /// match, comparing names case-insensitively. A plain assembly matches on simple name
        /// alone, so any loaded version is accepted. A satellite resource also needs an equal
        /// culture, which requires parsing each candidate's full name.
        /// </summary>
        private static Assembly FindAssemblyInCache(SyravexSecurityAssemblyInfo assemblyInfo)
        {
            Assembly retAssembly = null;

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            SyravexSecurityAssemblyInfo tmpVsAssemblyInfo = new SyravexSecurityAssemblyInfo();
            foreach (System.Reflection.Assembly assembly in assemblies)
            {
                if (assemblyInfo.IsResource)
                {
                    tmpVsAssemblyInfo.Initialize(assembly.FullName);
                    if (tmpVsAssemblyInfo.IsResource &&
                        string.Compare(assemblyInfo.AssemblyShortName,  tmpVsAssemblyInfo.AssemblyShortName, true) == 0 &&
                        string.Compare(assemblyInfo.Culture, tmpVsAssemblyInfo.Culture, true) == 0)
                    {
                        Trace("Return Assembly from cache, using full name (" + assemblyInfo.AssemblyName + ")");
                        retAssembly = assembly;
                        break;
                    }
                }
                else
                {
                    if (string.Compare(assemblyInfo.AssemblyShortName, assembly.GetName().Name, true) == 0)
                    {
                        Trace("Return Assembly from cache, using short name (" + assemblyInfo.AssemblyName + ")");
                        retAssembly = assembly;
                        break;
                    }
                }
            }

           return retAssembly;
        }

        private static void PrepareTrace()
        {
        }

		private static void Trace(string message)
		{
		}

        #region private classes

        /// <summary>
        /// Splits an assembly display name on commas. Position 0 is taken as the simple name and
        /// position 2 as the culture, following the enum order. A name counts as a satellite
        /// resource when its simple name has at least two dot-separated parts and the last part is
        /// "resources" in any case.
        /// </summary>
        private class SyravexSecurityAssemblyInfo
        {
            #region enums
            /// <summary>
            /// Positions of fields in the comma-split display name. Only Name and Culture are used
            /// as indexes.
            /// </summary>
            private enum AssemblyTokens
            {
                Name,
                Version,
                Culture,
                PublicKeyToken,
                _Count
            }
            #endregion

            #region memebers

            private const string RESOURCES = "resources";
            private string[] m_tokens;
            private bool m_isResource;
            private string m_assemblyShortName = string.Empty;
            private string m_assemblyName = string.Empty;
            private string m_culture = string.Empty;

            #endregion //memebers

            public SyravexSecurityAssemblyInfo()
            {
            }

            public SyravexSecurityAssemblyInfo(string assemblyName)
            {
                Initialize(assemblyName);
            }

            public void Initialize(string assemblyName)
            {
                m_assemblyName = assemblyName;
                m_tokens = assemblyName.Split(new char[] { ',' });
                if (this.Tokens.Length != 0)
                {
                    m_assemblyShortName = this.Tokens[(int)SyravexSecurityAssemblyInfo.AssemblyTokens.Name];
                    string[] nameTokens = this.AssemblyShortName.Split(new char[] { '.' });
                    if ((nameTokens.Length > 1) && (string.Compare(nameTokens[nameTokens.Length - 1], RESOURCES, true) == 0))
                    {
                        m_isResource = true;
                        // Assumes the third part is the culture. A resources name with fewer than
                        // three parts gets an empty culture.
                        m_culture = m_tokens.Length > (int)AssemblyTokens.Culture ? m_tokens[(int)AssemblyTokens.Culture] : string.Empty;
                        // A culture token that does not split into exactly two parts on '=' is
                        // kept as it stands, including any leading space.
                        string[] cultureTokens = m_culture.Split(new char[] { '=' });
                        if (cultureTokens.Length == 2)
                        {
                            m_culture = cultureTokens[1];
                        }
                    }
                }
            }

            #region accessors
            public string AssemblyName { get { return m_assemblyName; } }
            /// <summary>
            /// Raw comma-split tokens. Tokens after the first keep any space that followed the
            /// comma in the input.
            /// </summary>
            public string[] Tokens { get { return m_tokens; } }
            public bool IsResource { get { return m_isResource; } }
            public string Culture { get { return m_culture; } }
            public string AssemblyShortName { get { return m_assemblyShortName; } }
            #endregion //accessors
        }

        #endregion

    }
}
