namespace Syravex.MelroVex.Package.Internal
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using Syravex.MelroVex.General;
	using Syravex.MelroVex.Collections;
	using Syravex.MelroVex.XML;
	using Syravex.MelroVex.XML.ComponentModel;
	using Syravex.MelroVex.XML.DocumentObjectModel;
	using Syravex.MelroVex.Security;
	using Syravex.MelroVex.Diagnostics.ExceptionHandling;
	using Syravex.MelroVex.Helpers;
	using Syravex.MelroVex.Package.User;

	/// <summary>
	/// This class is responsible for installing and uninstalling of the packages.
	/// </summary>
	public sealed class Installation
	{
		#region Constants

		private const Int32 READBUFFERSIZE = 2 * 1024;
		private const String REGSVR32 = "regsvr32.exe";

		#endregion


		#region Constructor

		private Installation() // There shouldn't be any instances
		{
		}

		/// <summary>
		/// Combines the folder with the entry name and returns null when the result lies outside the folder.
		/// </summary>
		private static String CombineInFolder(String folder, String entryName)
		{
			String root = Path.GetFullPath(folder);
			String path = Path.GetFullPath(Path.Combine(root, entryName));
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path : null;
		}

		#endregion


		#region Methods

		/// <summary>
		/// This method installs the specified package using name.
		/// </summary>
		/// <param name="packageFilePath">The file path pointing to the packag.</param>
		public static void Install(String packageFilePath)
		{
			FileStream packageFile = null;
			try
			{
				if (!(System.IO.File.Exists(packageFilePath)))
				{
					throw new InstallerException("The specified file path is not valid");
				}

				packageFile = System.IO.File.OpenRead(packageFilePath);

				Install(packageFile);
			}

			finally
			{
				if (packageFile != null)
				{
					packageFile.Close();
				}
			}
		}

		/// <summary>
		/// This method installs the specified package stream.
		/// </summary>
		/// <param name="packageFile">The <see cref="FileStream"/> pointing to the package (.nap file).</param>
		public static void Install(FileStream packageFile)
		{
			if (!(packageFile.CanRead))
			{
				throw new InstallerException("The specified file stream does not have the required file access values.");				
			}

			if (System.IO.Path.GetExtension(packageFile.Name).ToUpper() != InstallationConstants.AdaptorsFileExt)
			{
				throw new InstallerException("The specified file is not a valid nextiva adaptor package.");
			}

			// Get the base directory
			String baseDirectory = EnvironmentInfo.GetBaseDirectory().FullName;
			baseDirectory = baseDirectory.Substring(0, baseDirectory.LastIndexOf(Path.DirectorySeparatorChar));

			if (baseDirectory == null || baseDirectory == String.Empty)
			{
				throw new InstallerException("Package can't be installed on this system.");
			}

			// Get the destination directory
			DirectoryInfo destination = EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(InstallationConstants.AdaptorsRepositoryId));

			if (destination.FullName == Path.GetDirectoryName(packageFile.Name))
			{
				throw new InstallerException("Package can't be installed twice.");
			}

			UnpackStream packageFileUnpack = null;
			FileStream fs = null;
			FileStream napFile = null;

			try
			{
				napFile = new FileStream(Path.Combine(destination.FullName, Path.GetFileName(packageFile.Name)), FileMode.Create, FileAccess.ReadWrite);
				StreamHelper.CopyStream(packageFile, napFile);
				napFile.Flush();
				napFile.Seek(0, SeekOrigin.Begin);

				packageFileUnpack = new UnpackStream(napFile);

				Entry entry;
				while((entry = packageFileUnpack.GetNextEntry()) != null)
				{
					Int32 dataReaded = 0;
					Int32 totDataReaded = 0;
					Byte[] entryData = new Byte[entry.UncompressedSize];
					Byte[] readBuffer = new Byte[READBUFFERSIZE];

					// Read the whole data of a file
					while((dataReaded = packageFileUnpack.Read(readBuffer, 0, READBUFFERSIZE)) > 0)
					{
						System.Array.Copy(readBuffer, 0, entryData, totDataReaded, dataReaded);
						totDataReaded += dataReaded;
					}

					// Install the file
					String installationPath = null;
					switch (entry.TypeOfFile)
					{
						case FileType.BIN :
							installationPath = CombineInFolder(baseDirectory + Directories.BIN, entry.Name);
							break;
						case FileType.PIN :
							installationPath = CombineInFolder(baseDirectory + Directories.PIN, entry.Name);
							break;
						case FileType.XMLPROFILE :
							installationPath = CombineInFolder(baseDirectory + Directories.XMLPROFILE, entry.Name);
							break;
					}
					if (installationPath == null)
					{
						throw new InstallerException("!!!");
					}
					fs = System.IO.File.Create(installationPath);
					fs.Write(entryData, 0, entryData.Length);
					fs.Close();

					switch (entry.RegistrationType)
					{
						case RegistrationType.RegAsm :
							// register assembly
							Assembly pinAssembly = null;
							try
							{
								pinAssembly = Assembly.LoadFrom(installationPath);
							}

							catch (System.BadImageFormatException ex)
							{
								throw new ArgumentException("The specified file is not an assembly.", ex);
							}

							RegistrationServices regsrv = new RegistrationServices();

							if (!regsrv.RegisterAssembly(pinAssembly, AssemblyRegistrationFlags.SetCodeBase))
							{
								throw new ArgumentException("Can't register the specified file.");
							}

							break;
						case RegistrationType.Regsvr32 :
							// Use regsvr32.exe
							Process newProcess = new Process();

							// Invoke process for regsvr32.exe
							newProcess.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), REGSVR32);
							newProcess.StartInfo.Arguments = "\"" + installationPath + "\"";
							newProcess.StartInfo.CreateNoWindow = true;
							newProcess.StartInfo.RedirectStandardError = true;
							newProcess.StartInfo.UseShellExecute = false;
							newProcess.Start();
							newProcess.WaitForExit();

							if (newProcess.StandardError.ReadToEnd().Length > 0)
							{
								throw new ArgumentException("Regsvr32 can't be performed on the specified file.");
							}
							break;
					}
				}
			}

			catch (Exception ex)
			{
				ExceptionManager.PublishNow(ex);
				throw;
			}
			finally
			{
				if (packageFileUnpack != null)
				{
					packageFileUnpack.Close();
				}

				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// This method uninstalls the specified package using name.
		/// </summary>
		/// <param name="packageName">The name of the package.</param>
		public static void Uninstall(String packageName)
		{
			FileStream packageFile = null;
			try
			{
				// Get the destination directory
				DirectoryInfo destination = EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(InstallationConstants.AdaptorsRepositoryId));

				String pkg = Path.Combine(destination.FullName, packageName);

				if (!(System.IO.File.Exists(pkg)))
				{
					throw new UninstallerException("Only installed packages can be uninstalled.");
				}

				packageFile = System.IO.File.OpenRead(pkg);

				Uninstall(packageFile);
			}

			finally
			{
				if (packageFile != null)
				{
					packageFile.Close();
				}
			}
		}

		/// <summary>
		/// This method uninstalls the specified package stream.
		/// </summary>
		/// <param name="packageFile">The <see cref="FileStream"/> pointing to the package (.nap file).</param>
		public static void Uninstall(FileStream packageFile)
		{
			String napFilePath = packageFile.Name;

			if (System.IO.Path.GetExtension(napFilePath).ToUpper() != InstallationConstants.AdaptorsFileExt)
			{
				throw new UninstallerException("The specified file is not a valid nextiva adaptor package.");
			}

			// Get the base directory
			String baseDirectory = EnvironmentInfo.GetBaseDirectory().FullName;
			baseDirectory = baseDirectory.Substring(0, baseDirectory.LastIndexOf(Path.DirectorySeparatorChar));

			if (baseDirectory == null || baseDirectory == String.Empty)
			{
				throw new UninstallerException("Package can't be uninstalled on this system.");
			}

			// Get the destination directory
			DirectoryInfo destination = EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(InstallationConstants.AdaptorsRepositoryId));

			if (destination.FullName != Path.GetDirectoryName(napFilePath))
			{
				throw new UninstallerException("Only installed packages can be uninstalled.");
			}

			UnpackStream packageFileUnpack = null;

			// Iterate through the entries
			try
			{
				packageFileUnpack = new UnpackStream(packageFile);

				String uninstallationPath;

				Entry entry;
				while((entry = packageFileUnpack.GetNextEntry()) != null)
				{
					// get the absolute path for the uninstall
					uninstallationPath = null;

					try
					{
						switch (entry.TypeOfFile)
						{
							case FileType.BIN :
								uninstallationPath = CombineInFolder(baseDirectory + Directories.BIN, entry.Name);
								break;
							case FileType.PIN :
								uninstallationPath = CombineInFolder(baseDirectory + Directories.PIN, entry.Name);
								break;
							case FileType.XMLPROFILE :
								uninstallationPath = CombineInFolder(baseDirectory + Directories.XMLPROFILE, entry.Name);
								break;
						}

						// if such file installed
						if (uninstallationPath == null)
						{
							continue;
						}
						else if (System.IO.File.Exists(uninstallationPath))
						{
							switch (entry.RegistrationType)
							{
								case RegistrationType.RegAsm :
									Assembly pinAssembly = null;
									// Loaded from its bytes, so the file is not locked and the delete below succeeds
									pinAssembly = Assembly.Load(System.IO.File.ReadAllBytes(uninstallationPath));

									RegistrationServices regsrv = new RegistrationServices();

									if (!regsrv.UnregisterAssembly(pinAssembly))
									{
										throw new UninstallerException(String.Format("regasm: Can't unregister the specified file: {0}", uninstallationPath));
									}
									break;
								case RegistrationType.Regsvr32 :
									Process newProcess = new Process();
									// Invoke process for regsvr32
									newProcess.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), REGSVR32);
									newProcess.StartInfo.Arguments = " /u \"" + uninstallationPath + "\"";
									newProcess.StartInfo.CreateNoWindow = true;
									newProcess.StartInfo.RedirectStandardError = true;
									newProcess.StartInfo.UseShellExecute = false;
									newProcess.Start();
									newProcess.WaitForExit();

									if (newProcess.StandardError.ReadToEnd().Length > 0)
									{
										throw new UninstallerException(String.Format("regsvr32: Can't unregister the specified file: {0}", uninstallationPath));
									}
									break;
							}

							// Delete the file
							System.IO.File.Delete(uninstallationPath);
						}
						else
						{
							// file does not exist, raise an informational exception
							throw new UninstallerException(String.Format("The specified file path is not valid: {0}", uninstallationPath));
						}
					}
					catch (UnregisterException)
					{
						// can't unregister the file, delete anyway and don't publish the exception
						System.IO.File.Delete(uninstallationPath);								
					}

						// Publish any other exception thrown from here
					catch (Exception ex)
					{
						ExceptionManager.Publish(ex);
					}
				}
			}

			finally
			{
				if (packageFileUnpack != null)
				{
					packageFileUnpack.Close();
				}

				if (packageFile != null)
				{
					packageFile.Close();
				}

				// Delete the package, if exists
				if (System.IO.File.Exists(napFilePath))
				{
					System.IO.File.Delete(napFilePath);
				}
			}
		}

		public static StringList InstalledAdaptors()
		{
			StringList installedPackages = null;

			installedPackages = new StringList();

			// Get the private data path
			DirectoryInfo privateData = EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(InstallationConstants.AdaptorsRepositoryId));

			// Get all the .nap files inside private data repository
			FileInfo[] files = privateData.GetFiles("*.nap");

			// put them into StringList
			foreach(FileInfo packageFileInfo in files)
			{
				installedPackages.Add(packageFileInfo.Name);
			}

			return installedPackages;
		}

		public static NapFileStream GetPackage(String packageName)
		{
			NapFileStream napFile = null;
			try
			{
				// Get the private data path
				DirectoryInfo privateData = EnvironmentInfo.GetPrivateDataStoreDirectory(new System.Guid(InstallationConstants.AdaptorsRepositoryId));

				// Construct the NAP file
				String napFileName = Path.Combine(privateData.FullName, packageName);
				
				if(!File.Exists(napFileName))
				{
					throw new FileNotFoundException();
				}

				napFile = new NapFileStream(napFileName, FileMode.Open, FileAccess.Read);
			}

			catch
			{
				if(napFile != null)
				{
					napFile.Close();
				}
			}

			return napFile;
		}
		#endregion
	}
}
