/*
 * Burns exported files to CD, DVD or Blu-ray through the SolteLin burner library and reports
 * progress as "DiscWriteStatusChanged" event-broker topics. A caller creates a task with
 * CreateDiscWriterTask and hands it to WriteDisc, which runs WriteDiscAsync on a thread-pool
 * thread. The worker finds the drive, checks free space, merges with the last track when the disc
 * already holds one, builds the file tree with SetImageLayout and ConfigureFileLayout, then
 * writes. Burner callbacks find their task through m_Tasks, keyed by the DataDisc hash code, and
 * each status change is passed to the UI thread before it is published. Source files that were
 * burned are deleted, and a task with files left over is reported as PartiallyCompleted.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using SolteLin.Burner;

using Syravex.Video.Modules.DiscWriter.Entities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.DiscWriter.Services
{
	public class DiscWriterManagerService : IDiscWriterManagerService
	{
		#region Private Fields

		/// <summary>
		/// Injected through the ServiceDependency WorkItem property; its EventTopics carry every
		/// status event this service raises.
		/// </summary>
		private WorkItem m_WorkItem = null;
		/// <summary>
		/// Running tasks keyed by the hash code string of their DataDisc, so the burner callbacks
		/// can map their sender back to a task; entries are added in QueueNewTask and removed when
		/// a burn finishes.
		/// </summary>
		private Dictionary<string, IDiscWriterTask> m_Tasks = null;
		/// <summary>
		/// Created lazily by InitializeDvdEngine; it stays assigned even when its Initialize call
		/// fails.
		/// </summary>
		private SolteLin.Burner.Engine m_Engine = null;
		/// <summary>
		/// Recordable drives keyed by a one-character drive letter string, filled by
		/// LoadRecordableDevices; GetDeviceByDeviceLetter returns null for a letter not in the map.
		/// </summary>
		private Dictionary<string, SolteLin.Burner.Device> m_Devices = null;
        /// <summary>
        /// Drive names held by LockDevice; the Contains checks keep each name in the list at most
        /// once.
        /// </summary>
        private SynchronizedList<string> m_LockedDrives = new SynchronizedList<string>();
		/// <summary>
		/// Shared by all tasks; OnStatus raises it to 100 at lead-out, and no shown code lowers it
		/// again.
		/// </summary>
		private int m_CurrentProgress = 0;

		/// <summary>
		/// Guards the engine and device lookups; the locked methods call each other, which the
		/// re-entrant lock permits.
		/// </summary>
		private object m_Locker = new Object();

		/// <summary>
		/// Handed to Library.SetLicense in Initialize.
		/// </summary>
		private const string license = @"YOUR_SOLTELIN_LICENSE_XML";

		#endregion

		#region Constructors

		public DiscWriterManagerService()
		{
			// m_Devices and m_Engine are left null here and are created on first use or by
			// Initialize.
			m_Tasks = new Dictionary<string, IDiscWriterTask>();
		}

		#endregion

		#region IDiscWriterManagerService Members

		public IDiscWriterTask CreateDiscWriterTask(DiscWriterFile fileName, string destination, DiscWriteOptions options)
		{
			// Wraps the single file in a one-element array so both overloads follow the same path.
			return CreateDiscWriterTask(new[] { fileName }, destination, options);
		}

		/// <summary>
		/// A BackupOnly task gets no DataImage, so writing it to disc fails.
		/// </summary>
		public IDiscWriterTask CreateDiscWriterTask(DiscWriterFile[] fileLocations, string destination, DiscWriteOptions options)
		{
			var discWriterTask = new DiscWriterTask(fileLocations, destination, options);
			// The flag test uses the full mask, so a task is treated as backup-only only when the
			// BackupOnly bit is set.
			if (((options & DiscWriteOptions.BackupOnly) != DiscWriteOptions.BackupOnly))
			{
				var dataDisc = new DataDisc();
				discWriterTask.DataImage = dataDisc;
				ConfigureDataImage(dataDisc);
			}
			return discWriterTask;
		}
		/// <summary>
		/// Walks one source path into the image tree under root and returns the bytes counted,
		/// including the item that did not fit; a result at or above freeSpace means it stopped
		/// early. Example: freeSpace 10 MB with files of 6 MB and 5 MB returns 11 MB after adding
		/// only the first file. Every file it adds goes into HandeledDataFiles, which later decides
		/// which sources are deleted.
		/// </summary>
		private ulong ConfigureFileLayout(IDiscWriterTask task, DataFile root, DiscWriterFile file, Dictionary<string, DataFile> folderList, ulong freeSpace)
		{
			ulong directorySize = 0;
			try
			{
				string path = file.SourcePath;

				if (IsPathDirectory(path))
				{
					// Subfolders are handled before the files in this folder, so the files get
					// only the space the subfolders leave.
					string[] directories = Directory.GetDirectories(path);
					foreach (string directory in directories)
					{
						DirectoryInfo di = new DirectoryInfo(directory);
						DataFile folder = GetDataFile(true, di.FullName, di.Name);

						// Each return value at or above freeSpace makes this method return, so
						// directorySize is always below freeSpace here and the unsigned
						// subtraction cannot wrap.
						ulong unsuccessfullWrites = ConfigureFileLayout(
							task,
							folder,
							new DiscWriterFile(directory, file.ImageTargetFilePath + di.Name),
							folderList,
							freeSpace - directorySize
							);
						directorySize += unsuccessfullWrites;
						if (directorySize >= freeSpace)
						{
							// The partly filled folder node is still attached, so the files that
							// did fit inside it stay in the image.
							root.Children.Add(folder);
							return directorySize;//not enough space
						}
						else
						{
							root.Children.Add(folder);
						}
					}
					string[] files = Directory.GetFiles(path);
					foreach (string oneFile in files)
					{
						FileInfo fi = new FileInfo(oneFile);
						directorySize += (ulong)fi.Length;

						// XML files need an extra 1,048,576 bytes of headroom in the check, but
						// the headroom is not added to directorySize. Example: freeSpace 2,000,000
						// with a 1,000,000-byte XML file gives 2,048,576, so the file is treated
						// as not fitting.
						int xmlBuff = (fi.Extension != ".xml") ? 0 : 1024 * 1024; //1MB

						// A file that does not fit is neither added to the tree nor marked as
						// handled, but its size is in the returned total.
						if ((ulong)((long)directorySize + (long)xmlBuff) >= freeSpace)
						{
							return directorySize;//not enough space
						}

						DataFile df = GetDataFile(false, fi.FullName, fi.Name);
						root.Children.Add(df);
						task.HandeledDataFiles.Add(oneFile);
					}
				}
				else
				{
					// Splits the target path at its last backslash to get the folder part with its
					// trailing backslash. Example: "\Video\clip.avi" becomes "\Video\", while
					// "\clip.avi" (slash at 0) becomes "\", which maps to the root node.
					string folderName = file.ImageTargetFilePath;
					int pos = folderName.LastIndexOf("\\");
					string name = (pos == 0) ? "\\" : folderName.Substring(0, pos + 1);

					FileInfo fi = new FileInfo(path);
					directorySize += (ulong)fi.Length;

					int xmlBuff = (fi.Extension != ".xml") ? 0 : 1024 * 1024; //1MB

					if ((ulong)((long)directorySize + (long)xmlBuff) >= freeSpace)
					{
						return directorySize;//not enough space
					}

					// Builds any missing folder nodes along the target path before the file node
					// is attached.
					DataFile folder = GetOrCreateFolder(name, root, file, folderList);
					DataFile df = GetDataFile(false, fi.FullName, fi.Name);
					task.HandeledDataFiles.Add(path);
					folder.Children.Add(df);

				}
				return directorySize;
			}
			catch (Exception exc)
			{
                // Logged here, then rethrown so that WriteDiscAsync reports the task as failed.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
				throw;
			}
		}
		private DataFile GetDataFile(bool isDirectory, string filePath, string longFilename)
		{
			DataFile dataFile = new DataFile();
			dataFile.IsDirectory = isDirectory;
			dataFile.FilePath = filePath;
			dataFile.LongFilename = longFilename;
			return dataFile;
		}

		/// <summary>
		/// Returns the folder node for a path such as "\A\B\", creating and caching every missing
		/// level in folderList. Example: "\A\B\" visits "\A" and then "\A\B", and the trailing
		/// backslash is removed before the final lookup. On any exception it logs and returns null.
		/// </summary>
		private DataFile GetOrCreateFolder(string folderName, DataFile root, DiscWriterFile file, Dictionary<string, DataFile> folderList)
		{
			DataFile result = null;
			// The name of the last folder in the startup path; a "Review" level gets its source
			// FilePath cut from the file's SourcePath at that name.
			string lastFolder = new DirectoryInfo(ReviewHelper.Instance.ReviewStartupPath).Name;
			if (folderList.ContainsKey(folderName))
			{
				result = folderList[folderName];
			}
			else
			{
				try
				{
					DataFile parent = root;
					// The search starts at 1 so the leading backslash at 0 is skipped and the
					// first prefix found is "\A", not an empty string.
					int pos = 1;
					for (int posold = folderName.IndexOf("\\", pos); posold != -1; posold = folderName.IndexOf("\\", posold + 1))
					{
						string ptemp = folderName.Substring(0, posold);
						if (folderList.ContainsKey(ptemp))
						{
							parent = folderList[ptemp];
						}
						else
						{
							DataFile pNew = new DataFile();
							pNew.IsDirectory = true;
							pNew.LongFilename = ptemp.Substring(ptemp.LastIndexOf("\\") + 1);
							if (pNew.LongFilename == "Review")
							{
								// Example: startup folder name "Review" and SourcePath
								// "C:\Apps\Review\Export\a.avi" give "C:\Apps\" + "Review".
								pNew.FilePath = file.SourcePath.Substring(0, file.SourcePath.IndexOf(lastFolder)) + lastFolder;
							}
							else
							{
								// Any other level gets a source path derived from its parent
								// node's FilePath.
								pNew.FilePath = parent.FilePath + "\\" + pNew.LongFilename;
							}
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "pNew = " + pNew.FilePath);
							folderList.Add(ptemp, pNew);
							parent.Children.Add(pNew);
							parent = pNew;
						}
					}
					// folderList keys carry no trailing backslash, so it is removed before the
					// lookup; a path whose folders were not all built throws here and ends in the
					// catch.
					string folder = folderName.Substring(0, folderName.Length - 1);
					result = folderList[folder];
				}
				catch (Exception exc)
				{
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
				}
			}
			return result;
		}

		private void ConfigureDataImage(DataDisc dataDisc)
		{
			string movieName = "Export Media";
			// The same label is set for the UDF, Joliet and ISO volumes, so the disc shows one
			// name whichever file system a reader uses.
			dataDisc.UdfVolumeProps.VolumeLabel = movieName;
			dataDisc.JolietVolumeProps.VolumeLabel = movieName;
			dataDisc.IsoVolumeProps.VolumeLabel = movieName;
			dataDisc.ImageType = SolteLin.Burner.ImageType.UdfJoliet;
			dataDisc.ImageConstraints = 4;
			dataDisc.TranslateFilenames = false;

			if (SupportMulitSession())
			{
				// another session will follow, don't close this disc
				dataDisc.CloseDisc = false;
			}
			else
			{
				// the last/only session should be closed
				dataDisc.CloseDisc = true;
			}
		}

		private bool SupportMulitSession()
		{
			// Reads the setting on each call and defaults to false, so single-session closing
			// applies unless the setting is present.
			return ReviewHelper.Instance.Settings.GetBoolean("ReviewMultiSessionSupportEnabled", false);
		}

		private SolteLin.Burner.Device GetDeviceByDeviceLetter(string destination)
		{
			lock (m_Locker)
			{
				// Touching Devices creates an empty map when none exists, so a lookup before any
				// load returns null.
				if (Devices.ContainsKey(destination))
				{
					return Devices[destination];
				}
				else
				{
					return null;
				}
			}
		}

        /// <summary>
        /// Looks only at the first file location. A directory counts all files in it and its
        /// subfolders, a single existing file counts 1, and a missing path counts 0.
        /// </summary>
        public int GetDataFilesCount(IDiscWriterTask task)
		{
            if (task.FileLocations.Length == 0)
            {
                return 0;
            }
			string directory = task.FileLocations[0].SourcePath;
			if (!Directory.Exists(directory))
				return File.Exists(directory) ? 1 : 0;
			string[] files = Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories);
			return files.Length;
		}

        public void WriteDisc(IDiscWriterTask discWriterTask)
		{
			GenericEventHandler<IDiscWriterTask> writeDiscHandler = new GenericEventHandler<IDiscWriterTask>(WriteDiscAsync);
			// Runs the burn on a thread-pool thread and returns at once. The outcome is reported
			// only through DiscWriteStatusChanged events.
			writeDiscHandler.BeginInvoke(discWriterTask, null, null);
		}

        /// <summary>
        /// The burn itself, run off the caller's thread; every outcome, including errors, is
        /// reported through RaiseDiscWriteChangedEvent rather than returned.
        /// </summary>
        private void WriteDiscAsync(IDiscWriterTask discWriterTask)
		{
            DataDisc dataImage = ((DiscWriterTask)discWriterTask).DataImage;

			try
			{
				// Only the first character of Destination is used, so "E:\" and "E" select the
				// same drive.
				SolteLin.Burner.Device device = GetDeviceByDeviceLetter(discWriterTask.Destination.Substring(0, 1));

				// A null device from the lookup surfaces as an exception in the next line and is
				// reported as a failed task.
				dataImage.Device = device;
				// A missing device or a BackupOnly task (no DataImage) fails the write below.
				dataImage.SessionStartAddress = device.NewSessionStartAddress;

                int fileCount = GetDataFilesCount(discWriterTask);
				if (fileCount == 0)
				{
                    // Dictionary.Remove ignores a missing key, so this is harmless when the task
                    // was never queued.
                    m_Tasks.Remove(dataImage.GetHashCode().ToString());
					if (discWriterTask.FileLocations.Length > 0)
					{
						// With nothing left to burn, the source folder is deleted and the task is
						// reported as complete at 100 percent.
						DeleteFolder(discWriterTask.FileLocations[0].SourcePath);
					}
					ReviewDiscWriteTaskChangedEventArgs ea = new ReviewDiscWriteTaskChangedEventArgs();
					ea.Task = discWriterTask;
					ea.TaskStatus = ReviewTaskStatus.Completed;
					ea.DiscWriteStatus = DiscWriteStatus.ClosingTrack;
					ea.PercentDone = 100;

					RaiseDiscWriteChangedEvent(ea);
					return;
				}
				// MediaFreeSpace is scaled by 2048 bytes per block, and 0 also means the drive is
				// not ready or has no media.
				ulong freeSpace = this.GetMediaFreeDiscSpace(discWriterTask);
				if (freeSpace == 0)
				{
					throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Review could not read the disk in the DVD drive, or the disk is full."));
				}

				// New files go into this separate image when the disc already has a track; that
				// image is then merged into the loaded previous session.
				DataDisc oDataDisk = new DataDisc();
				oDataDisk.ImageType = SolteLin.Burner.ImageType.UdfJoliet;
				oDataDisk.SessionStartAddress = device.NewSessionStartAddress;

				// Example: a disc whose LastTrack is 3 and whose status is Incomplete gives 2, and
				// a blank disc with LastTrack 1 gives 0, so no loading or merging happens.
				int lastTrack = GetLastCompleteTrack(device);
				if (lastTrack > 0)
				{
					// The previous session must be loaded before Merge, so its contents remain
					// visible alongside the new files.
					if (!dataImage.LoadFromDisc(lastTrack))
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not load tracklast session.");
						throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Review could not read the disk in the DVD drive, or the disk is full."));
					}
				}

				dataImage.CachePolicy.CacheSmallFiles = true;
				dataImage.SimulateBurn = false;

				SetWriteMethod(device, dataImage);

				// Uses the last speed the drive lists; see GetWriteDeviceSpeed.
				device.WriteSpeedKB = GetWriteDeviceSpeed(device);

				if (lastTrack > 0)
				{
					SetImageLayout(discWriterTask, oDataDisk, ExportFileType.DataFile, freeSpace);
					if (!dataImage.Merge(oDataDisk))
					{
						ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not merge with last session.");
						throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Review could not write to the disk in the DVD drive. It may be damaged or corrupted."));
					}
				}
				else
				{
					SetImageLayout(discWriterTask, dataImage, ExportFileType.DataFile, freeSpace);
				}

				// CheckWriteDisc throws instead of returning false, so failures reach the catch
				// below.
				if (!CheckWriteDisc(device, dataImage, discWriterTask))
				{
					return;
				}

                // A failed count is only logged; the burn goes on without FilesCount being set.
                try
                {
                    ((DiscWriterTask)discWriterTask).FilesCount = CalculateNumberOfFilesToBurn(discWriterTask);
                }
                catch (Exception exc)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
                }
				// Handlers are attached before the task is queued, but they ignore a sender until
				// QueueNewTask has stored its hash.
				dataImage.OnStatus += new EventHandler<DataDiscStatusEventArgs>(dataImage_OnStatus);
				dataImage.OnProgress += new EventHandler<DataDiscProgressEventArgs>(dataImage_OnProgress);
                dataImage.OnContinueBurn += new EventHandler<DataDiscContinueEventArgs>(dataImage_OnContinueBurn);
                dataImage.OnFileStatus += new EventHandler<DataDiscFileStatusEventArgs>(dataImage_OnFileStatus);
				// From here on the burner callbacks can resolve this DataDisc to its task.
				QueueNewTask(discWriterTask, dataImage);

				if (dataImage.WriteToDisc())
				{
					ReviewDiscWriteTaskChangedEventArgs args = new ReviewDiscWriteTaskChangedEventArgs();
					// Only files that fitted on this disc are deleted. If files remain,
					// PartiallyCompleted tells the interface that another disc or session is needed for
					// the same task.
					foreach (string fileName in discWriterTask.HandeledDataFiles)
					{
						DeleteFile(fileName);
					}
                    // The source is counted again after the handled files were deleted; anything
                    // still there did not fit on this disc.
                    if (GetDataFilesCount(discWriterTask) > 0)
                    {
                        // The task is written again for the files left, which registers it anew.
                        m_Tasks.Remove(dataImage.GetHashCode().ToString());
                        dataImage.OnStatus -= new EventHandler<DataDiscStatusEventArgs>(dataImage_OnStatus);
                        dataImage.OnProgress -= new EventHandler<DataDiscProgressEventArgs>(dataImage_OnProgress);
                        dataImage.OnContinueBurn -= new EventHandler<DataDiscContinueEventArgs>(dataImage_OnContinueBurn);
                        dataImage.OnFileStatus -= new EventHandler<DataDiscFileStatusEventArgs>(dataImage_OnFileStatus);
                        args.TaskStatus = ReviewTaskStatus.PartiallyCompleted;
                        args.Task = discWriterTask;
                        args.DiscWriteStatus = DiscWriteStatus.ClosingTrack;

                        RaiseDiscWriteChangedEvent(args);
                    }
                    else
                    {
                        // All files were burned, so the whole source folder is removed along with
                        // the task entry.
                        m_Tasks.Remove(dataImage.GetHashCode().ToString());
                        if (discWriterTask.FileLocations.Length > 0)
                        {
                            DeleteFolder(discWriterTask.FileLocations[0].SourcePath);
                        }
                        args.Task = discWriterTask;
                        args.TaskStatus = ReviewTaskStatus.Completed;
                        args.DiscWriteStatus = DiscWriteStatus.ClosingTrack;
                        args.PercentDone = 100;

                        RaiseDiscWriteChangedEvent(args);
                    }
				}
				else
				{
					ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Data disc error: " + dataImage.Error.Message);
					throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Review could not write to the disk in the DVD drive. It may be damaged or corrupted."));
				}
			}
			catch (System.Exception exception)
			{
				// Every failure above, including one from the layout or space checks, ends here as
				// a Failed event carrying the exception.
				ReviewDiscWriteTaskFailedEventArgs args = new ReviewDiscWriteTaskFailedEventArgs();
				args.Task = discWriterTask;
                args.TaskStatus = ReviewTaskStatus.Failed;
				args.DiscWriteStatus = DiscWriteStatus.ClosingTrack;
				args.Error = exception;

				RaiseDiscWriteChangedEvent(args);
                // The null check guards the BackupOnly case, where no DataImage exists.
                dataImage?.Dispose();
			}
		}
        /// <summary>
        /// Logs the tree depth-first, printing children before their parent.
        /// </summary>
        private void PrintFiles(DataFile dataFile)
        {
            foreach (DataFile oFile in dataFile.Children)
            {
                PrintFiles(oFile);
            }
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, dataFile.FilePath + " " + dataFile.IsDirectory + " " + dataFile.LongFilename);
        }

		private static void SetWriteMethod(SolteLin.Burner.Device device, DataDisc dataDisc)
		{
			dataDisc.WriteMethod = SolteLin.Burner.WriteMethod.Default;

			// CD media use DAO, DVD media use DVDRestrictedSpeed and Blu-ray media use
			// DVDConformWrite; any other media keeps Default.
			if (device.MediaIsCD)
			{
				dataDisc.WriteMethod = SolteLin.Burner.WriteMethod.DAO;
			}
			else if (device.MediaIsDVD)
			{
				dataDisc.WriteMethod = SolteLin.Burner.WriteMethod.DVDRestrictedSpeed;
			}
			else if (device.MediaIsBD)
			{
				dataDisc.WriteMethod = SolteLin.Burner.WriteMethod.DVDConformWrite;
			}

		}

        /// <summary>
        /// Data files are placed first and must all fit, or an exception is thrown. Other file
        /// types fill the space that is left and stop at the first one that does not fit. They
        /// throw only if none were handled.
        /// </summary>
        private void SetImageLayout(IDiscWriterTask discWriterTask, DataDisc dataDisc, ExportFileType fileType, ulong freeSpace)
		{
			// The root node uses "\" for both its path and name, matching the "\" key in
			// folderList that ConfigureFileLayout resolves for files at the top level.
			DataFile rootDataFile = new DataFile();
			ulong size = 0;
			//create RootFolder
			rootDataFile.IsDirectory = true;
			rootDataFile.FilePath = "\\";
            rootDataFile.LongFilename = "\\";

            Dictionary<string, DataFile> folderList = new Dictionary<string, DataFile>();
			folderList.Add(@"\", rootDataFile);
            List<DiscWriterFile> removableMedia = new List<DiscWriterFile>();
            List<DiscWriterFile> notRemovableMedia = new List<DiscWriterFile>();
            // The first loop places files whose FileType is DataFile, and the second places every
            // other type, so data files always get the space first.
            foreach (DiscWriterFile dwFile in discWriterTask.FileLocations)
            {
                if (dwFile.FileType == ExportFileType.DataFile)
                {
                    notRemovableMedia.Add(dwFile);
                    continue;
                }
                else
                {
                    removableMedia.Add(dwFile);
                    continue;
                }
            }
            // Clears the list, so only the files placed below, data files first, count as
            // handled and are deleted after the burn.
            discWriterTask.HandeledDataFiles.Clear();
            foreach (DiscWriterFile file in notRemovableMedia)
            {
                // Each call gets only the space left by earlier ones. Example: 10 MB free and a 4
                // MB data file leave 6 MB for the next file.
                ulong unsuccessfullWrites = this.ConfigureFileLayout(discWriterTask, rootDataFile, file, folderList, freeSpace);
                if (unsuccessfullWrites >= freeSpace)
                {
                    // Converts bytes to MB by dividing by 2048 × 512 = 1,048,576. Example:
                    // 5,242,880 bytes gives 5.
                    int needFor = (int)(unsuccessfullWrites / (2048 * 512));
                    throw new System.Exception(string.Format(ReviewLocalizationManager.Instance.LocalizeString("The disk in the DVD drive does not have enough space to store the exported video.\r\n" +
                        "You need at least {0} MB."), needFor));
                }
                size += unsuccessfullWrites;
                freeSpace = freeSpace - unsuccessfullWrites;
            }

            // The handled count after the data files is the base line for the check below that
            // other files were added.
            int dataFilesHandled = discWriterTask.HandeledDataFiles.Count;
            foreach (DiscWriterFile file in removableMedia)
            {
                ulong unsuccessfullWrites = this.ConfigureFileLayout(discWriterTask, rootDataFile, file, folderList, freeSpace);
                // Example: 6 MB free with other-type files of 3 MB and 4 MB returns 7 MB after
                // adding the 3 MB file, so the loop stops but keeps that file in the tree.
                if (unsuccessfullWrites > freeSpace)
                {
                    if (discWriterTask.HandeledDataFiles.Count == dataFilesHandled)
                    {
                        throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Not enough free space on media.") + "\r\n" + 
                            string.Format("You need at least {0} MB.", (unsuccessfullWrites + size) / (2048 * 512)));
                    }
                    break;
                }
                size += unsuccessfullWrites;
                freeSpace = freeSpace - unsuccessfullWrites;
            }
			// The tree is handed to the image only after both passes, so a thrown space error
			// leaves the image layout unset.
			dataDisc.SetImageLayout(rootDataFile);
		}

		private int GetLastCompleteTrack(SolteLin.Burner.Device oDevice)
		{
			int lastTrack = 0;

			// A null DiscInfo gives 0, which WriteDiscAsync treats as a disc without a previous
			// session.
			SolteLin.Burner.DiscInfo discInfo = oDevice.ReadDiscInfo();
			if (null != discInfo)
			{
				lastTrack = discInfo.LastTrack;
				// An incomplete or empty disc reports an open track as its last one, so the last
				// complete track is one lower.
				if (SolteLin.Burner.DiscStatus.Incomplete == discInfo.DiscStatus || SolteLin.Burner.DiscStatus.Empty == discInfo.DiscStatus)
				{
					lastTrack--;
				}
			}
			return lastTrack;
		}

        private void QueueNewTask(IDiscWriterTask discWriterTask, DataDisc dataDisc)
		{
			// Dictionary.Add throws on a key already present, so a DataDisc can only be queued
			// again after its entry was removed.
			m_Tasks.Add(dataDisc.GetHashCode().ToString(), discWriterTask);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - WriteDisc, imageID =" + dataDisc.Device.Handle.ToString());
		}

        /// <summary>
        /// Counts every file under each directory location plus each existing single file. An
        /// exception ends counting early and returns the total reached so far.
        /// </summary>
        private int CalculateNumberOfFilesToBurn(IDiscWriterTask discWriterTask)
		{
			int filesCount = 0;

			try
			{
				foreach (DiscWriterFile fileLocation in discWriterTask.FileLocations)
				{
					if (IsPathDirectory(fileLocation.SourcePath))
					{
						string[] allFiles = Directory.GetFiles(fileLocation.SourcePath, "*.*", SearchOption.AllDirectories);
						if (allFiles != null)
						{
							filesCount += allFiles.Length;
						}
					}
					else if (File.Exists(fileLocation.SourcePath))
					{
						filesCount++;
					}
				}
			}
			catch (Exception exception)
			{
				ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
			}

			return filesCount;
		}

        public void CancelWriteDisc(IDiscWriterTask discWriterTask)
		{			
			DataDisc dataImage = ((DiscWriterTask)discWriterTask).DataImage;
		}

		/// <summary>
		/// Translates the burner's zero-based file number into a one-based index. Example:
		/// FileNumber 0 is reported as file 1.
		/// </summary>
		private void dataImage_OnFileStatus(object sender, SolteLin.Burner.DataDiscFileStatusEventArgs e)
		{
			string hash = ((SolteLin.Burner.DataDisc)sender).GetHashCode().ToString();
			DiscWriterTask task = null;
			if (m_Tasks.ContainsKey(hash.ToString()))
			{
				task = m_Tasks[hash] as DiscWriterTask;

				ReviewDiscWriteFilesProgressEventArgs args = new ReviewDiscWriteFilesProgressEventArgs();
				args.Task = task;
				args.TaskStatus = ReviewTaskStatus.Working;
				args.DiscWriteStatus = DiscWriteStatus.Writing;
                args.CurrentFileIndex = e.FileNumber + 1;
				// The total is recounted from the file system on each file callback.
				args.FilesCount = CalculateNumberOfFilesToBurn(task);

				this.RaiseDiscWriteChangedEvent(args);
			}
		}
        private void dataImage_OnContinueBurn(object sender, DataDiscContinueEventArgs e)
        {
        }

		/// <summary>
		/// Reports progress as Position / All × 100, clamped to 100. Example: Position 512 of All
		/// 2048 gives 25.
		/// </summary>
		private void dataImage_OnProgress(object sender, SolteLin.Burner.DataDiscProgressEventArgs e)
		{
			string hash = ((SolteLin.Burner.DataDisc)sender).GetHashCode().ToString();
            IDiscWriterTask task = null;
			if (m_Tasks.ContainsKey(hash.ToString()))
			{
				Int64 nPosition = e.Position;
				Int64 nAll = e.All;
				int progress = (int)(((double)nPosition * 100) / (double)nAll);
				if (progress > 100)
					progress = 100;

				task = m_Tasks[hash];

				ReviewDiscWriteTaskChangedEventArgs args = new ReviewDiscWriteTaskChangedEventArgs();
				args.Task = task;
				args.TaskStatus = ReviewTaskStatus.Working;
				args.PercentDone = progress;

				this.RaiseDiscWriteChangedEvent(args);
			}
		}

		/// <summary>
		/// Maps burner phases onto the coarser DiscWriteStatus values; a status not listed here
		/// leaves DiscWriteStatus unset in the event.
		/// </summary>
		private void dataImage_OnStatus(object sender, SolteLin.Burner.DataDiscStatusEventArgs e)
		{
			string hash = ((SolteLin.Burner.DataDisc)sender).GetHashCode().ToString();
            IDiscWriterTask task = null;
			if (m_Tasks.ContainsKey(hash.ToString()))
			{
				task = m_Tasks[hash];

				ReviewDiscWriteTaskChangedEventArgs args = new ReviewDiscWriteTaskChangedEventArgs();
				args.Task = task;
				args.TaskStatus = ReviewTaskStatus.Working;
				// Reports the shared progress value rather than one computed from the burner.
				args.PercentDone = m_CurrentProgress;

				switch (e.Status)
				{
					case DataDiscStatus.BuildingFileSystem:
						args.DiscWriteStatus = DiscWriteStatus.PreparingImage;
						break;
					case DataDiscStatus.WritingFileSystem:
						args.DiscWriteStatus = DiscWriteStatus.PreparingImage;
						break;
					case DataDiscStatus.WritingImage:
						args.DiscWriteStatus = DiscWriteStatus.Writing;
						break;
					case DataDiscStatus.CachingSmallFiles:
						args.DiscWriteStatus = DiscWriteStatus.CachingImage;
						break;
					case DataDiscStatus.CachingNetworkFiles:
						args.DiscWriteStatus = DiscWriteStatus.CachingImage;
						break;
					case DataDiscStatus.CachingCDRomFiles:
						args.DiscWriteStatus = DiscWriteStatus.CachingTrack;
						break;
					case DataDiscStatus.Initializing:
						args.DiscWriteStatus = DiscWriteStatus.WritingLeadIn;
						break;
					case DataDiscStatus.Writing:
						args.DiscWriteStatus = DiscWriteStatus.Writing;
						break;
					case DataDiscStatus.WritingLeadOut:
						args.DiscWriteStatus = DiscWriteStatus.WritingLeadOut;
						// Lead-out is treated as the point where the data is fully written.
						m_CurrentProgress = 100;
						args.PercentDone = m_CurrentProgress;
						break;
				}
				this.RaiseDiscWriteChangedEvent(args);
			}
		}
        /// <summary>
        /// Deletes the folder and everything in it; failures are only logged, so a locked file
        /// leaves the source in place without failing the task.
        /// </summary>
        public void DeleteFolder(string directoryToDelete)
        {
            try
            {
                Directory.Delete(directoryToDelete, true);
            }
            catch (System.Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
            }
        }      
        /// <summary>
        /// Like DeleteFolder, a failed delete is logged and not raised.
        /// </summary>
        public void DeleteFile(string fileToDelete)
        {
            try
            {
                File.Delete(fileToDelete);
            }
            catch (System.Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
            }
        }

        public void Eject(string device)
        {
            try
            {
                // An unknown drive gives a null device, whose failure is caught and logged like
                // any other eject error.
                SolteLin.Burner.Device primoDevice = GetDeviceByDeviceLetter(device.Substring(0, 1));
                primoDevice.Eject(true);
            }
            catch (System.Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
            }
        }

        /// <summary>
        /// Raise event to all listeners on UI thread.
        /// </summary>
        /// <param name="args"></param>
        private void RaiseDiscWriteChangedEvent(IReviewDiscWriteTaskChangedEventArgs args)
        {
            try
            {
                // The delegate is passed to Invoke on the UI sync control, and any error is logged
                // so a failed notification cannot stop the burn thread.
                GenericEventHandler<IReviewDiscWriteTaskChangedEventArgs> raiseEventDelegate = RaiseDiscWriteChangedEventOnUIThread;
                ReviewHelper.Instance.UISyncContextControl.Invoke(raiseEventDelegate, args);
            }
            catch (System.Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
            }
        }

        /// <summary>
        /// Raise event to all listeners on the UI thread.
        /// </summary>
        /// <param name="args"></param>
        private void RaiseDiscWriteChangedEventOnUIThread(IReviewDiscWriteTaskChangedEventArgs args)
        {
            try
            {
                // Published with Global scope on the injected WorkItem, so subscribers in any
                // WorkItem receive the status.
                this.WorkItem.EventTopics["DiscWriteStatusChanged"].Fire(
                            this,
                            new EventArgs<IReviewDiscWriteTaskChangedEventArgs>(args),
                            this.WorkItem,
                            PublicationScope.Global);
            }
            catch (System.Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
            }
        }

		/// <summary>
		/// Keeps an existing non-empty device map, so enumeration runs only while the map is empty.
		/// Drives that fail ReWritePossible are disposed right away; the ones kept stay open in
		/// m_Devices.
		/// </summary>
		private void LoadRecordableDevices()
		{
			// The engine must exist before devices can be enumerated from it.
			if (null == m_Engine)
			{
				InitializeDvdEngine();
			}

			if (null != Devices && Devices.Count > 0)
			{
				return;
			}

			Devices.Clear();
			SolteLin.Burner.DeviceEnumerator deviceEnumerator = m_Engine.CreateDeviceEnumerator();
			int nCount = deviceEnumerator.Count;
			for (int i = 0; i < nCount; i++)
			{
				SolteLin.Burner.Device primoDevice = deviceEnumerator.CreateDevice(i);
				if (null != primoDevice)
				{
					if (ReWritePossible(primoDevice))
					{
						Devices.Add(primoDevice.DriveLetter.ToString(), primoDevice);
					}
					else
					{
						primoDevice.Dispose();
					}
				}
			}
		}

		private bool ReWritePossible(SolteLin.Burner.Device device)
		{
			SolteLin.Burner.CDFeatures cDFeatures = device.CDFeatures;
			SolteLin.Burner.DVDFeatures dvdFeature = device.DVDFeatures;
			SolteLin.Burner.BDFeatures bdFeature = device.BDFeatures;

			// A drive counts as usable when it can write any rewritable format: CD-RW, a
			// rewritable DVD type or BD-RE.
			bool isCDRW = cDFeatures.CanWriteCDRW;
			// Only a drive that can write DVD±RW or DVD-RAM counts as usable here.
			bool isDVD = dvdFeature.CanWriteDVDMinusRW
						   || dvdFeature.CanWriteDVDPlusRW
						   || dvdFeature.CanWriteDVDRam;
			bool isBD = bdFeature.CanWriteBDRE;

			return isCDRW || isDVD || isBD;
		}

        public bool CheckValidityOfDevice(string drive)
        {
            // Only the drive letter is compared. Example: "E:\" is checked as "E".
            string driveLetter = drive.Substring(0, 1);

            // Loads drives on first use, so an empty map is never reported as invalid without
            // trying to enumerate first.
            if (null == Devices || Devices.Count == 0)
            {
                LoadRecordableDevices();
            }

            if (!Devices.ContainsKey(driveLetter))
            {
                return false;
            }

            return true;
        }

		public bool CheckReadinessOfDevice(string drive)
		{			
            SolteLin.Burner.Device device = GetDeviceByDeviceLetter(drive.Substring(0, 1));

			// With multi-session enabled any ready drive is accepted; otherwise the media must
			// also be blank, since every burn would close the disc.
			if (SupportMulitSession())
			{
				if (!DriveReady(device))
				{
					return false;
				}
			}
			else
			{
				if (!DriveReady(device) || !device.MediaIsBlank)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A drive the engine did not list as a recorder (no device) is not ready, so a readiness
		/// check of such a drive answers false, as its callers expect.
		/// </summary>
		private bool DriveReady(SolteLin.Burner.Device device)
		{
			// An UnitReady value of 0 counts as ready; any other value, or no device, counts as
			// not ready.
			bool ret = (device != null && device.UnitReady == 0);
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, ("device is ready : " + ret.ToString()));
			return ret;
		}

		public string GetRecordableDriveName()
		{
			return GetRecordableDriveName(true);
		}

		/// <summary>
		/// Returns the first drive letter in the map, or an empty string when no recordable drive
		/// was found.
		/// </summary>
		public string GetRecordableDriveName(bool reload)
		{
			if (reload)
			{
				LoadRecordableDevices();
			}
			else if (null == Devices || Devices.Count == 0)
			{
				LoadRecordableDevices();
			}

			string retValue = string.Empty;
			if (Devices.Count > 0)
			{
				Dictionary<string, SolteLin.Burner.Device>.KeyCollection keys = Devices.Keys;
				foreach (string key in keys)
				{
					retValue = key;
					break;
				}
			}
			return retValue;
		}

		private int GetWriteDeviceSpeed(SolteLin.Burner.Device device)
		{
			lock (m_Locker)
			{
				int speed = 0;
				// Keeps the transfer rate of the last descriptor in the list; an empty list gives
				// 0.
				System.Collections.Generic.IList<SolteLin.Burner.SpeedDescriptor> writeSpeedActual = device.GetWriteSpeeds();
				for (int i = 0; i < writeSpeedActual.Count; i++)
				{
					speed = writeSpeedActual[i].TransferRateKB;
				}
				return speed;
			}
		}

        public ulong GetMediaFreeDiscSpace(IDiscWriterTask discWriterTask)
		{
			lock (m_Locker)
			{
                SolteLin.Burner.Device device = this.GetDeviceByDeviceLetter(discWriterTask.Destination.Substring(0, 1));

                // Refresh runs before the ready and media checks, so they read the drive's current
                // state.
                device.Refresh();
                DataDisc dataImage = ((DiscWriterTask)discWriterTask).DataImage;
                if (!DriveReady(device) || device.MediaState != SolteLin.Burner.MediaReady.Present)
				{
					return 0;
				}
				// Example: 1000 free blocks give 2,048,000 bytes.
				return (ulong)(device.MediaFreeSpace * 2048);
			}
		}

        /// <summary>
        /// Returns a localized message when the drive is not ready or too small, and null when the
        /// task can be written.
        /// </summary>
        public string CheckEnoughSpace(IDiscWriterTask discWriterTask)
		{
			lock (m_Locker)
			{
                SolteLin.Burner.Device device = GetDeviceByDeviceLetter(discWriterTask.Destination.Substring(0, 1));
                DataDisc dataImage = ((DiscWriterTask)discWriterTask).DataImage;
				if (!DriveReady(device))
				{
                    return ReviewLocalizationManager.Instance.LocalizeString("Please insert writable media before continuing");
				}

				bool hasEnoughSpace = HasEnoughDiscSpace(device, dataImage);
                if (!hasEnoughSpace)
                {
                    return ReviewLocalizationManager.Instance.LocalizeString("Not enough free space on media.");
                }
                return null;
			}
		}

        /// <summary>
        /// Same checks as CheckEnoughSpace, but a failure throws so WriteDiscAsync reports it; when
        /// it returns, the value is always true.
        /// </summary>
        private bool CheckWriteDisc(SolteLin.Burner.Device device, SolteLin.Burner.DataDisc dataImage, IDiscWriterTask discWriterTask)
		{
			lock (m_Locker)
			{
				if (!DriveReady(device))
				{
                    throw new System.Exception(ReviewLocalizationManager.Instance.LocalizeString("Media not avalible or not enough free space."));
				}

				bool hasEnoughSpace = HasEnoughDiscSpace(device, dataImage);
				if (!hasEnoughSpace)
				{
                    string strError = string.Format(ReviewLocalizationManager.Instance.LocalizeString("Not enough free space on media."));
                    throw new System.Exception(strError);
				}
				return true;
			}
		}

		/// <summary>
		/// An image size of 0 passes without a space check. Example: 100 free blocks give 204,800
		/// bytes, so a 300,000-byte image is rejected.
		/// </summary>
		private bool HasEnoughDiscSpace(SolteLin.Burner.Device device, SolteLin.Burner.DataDisc dataImage)
		{
			long freeSpace = device.MediaFreeSpace * 2048;
			long imageSizeInBytes = dataImage.ImageSizeInBytes;

			if (imageSizeInBytes == 0)
				return true;
			
			if (0 == freeSpace || freeSpace < imageSizeInBytes)
			{
				return false;
			}
			return true;
		}

		private bool IsPathDirectory(string strPath)
		{
			return Directory.Exists(strPath);
		}
        #endregion
        #region IReviewExportManagerService Members

        public bool IsDeviceLocked(string drive)
        {
            return m_LockedDrives.Contains(drive);
        }

        public void LockDevice(string drive)
        {
            if (!m_LockedDrives.Contains(drive))
            {
                m_LockedDrives.Add(drive);
            }
        }

        public void UnLockDevice(string drive)
        {
            if (m_LockedDrives.Contains(drive))
            {
                m_LockedDrives.Remove(drive);
            }
        }
        #endregion
		#region Public Fields

		[ServiceDependency]
		public WorkItem WorkItem
		{
			get { return m_WorkItem; }
			set { m_WorkItem = value; }
		}
		#endregion

		#region Private Propertiess

		/// <summary>
		/// Creates the engine on first access under m_Locker, so concurrent callers build it only
		/// once.
		/// </summary>
		private SolteLin.Burner.Engine DvdEngine
		{
			get
			{
				lock (m_Locker)
				{
					if (null == m_Engine)
					{
						InitializeDvdEngine();
					}
				}
				return m_Engine;
			}
		}


		/// <summary>
		/// Creates an empty map on first access; drives are added only by LoadRecordableDevices.
		/// </summary>
		private Dictionary<string, SolteLin.Burner.Device> Devices
		{
			get
			{
				if (null == m_Devices)
				{
					InitializeDevices();
				}
				return m_Devices;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the library and sets the license on the calling thread, then creates the device
		/// map and engine on a thread-pool thread, so the caller returns before the engine is
		/// ready.
		/// </summary>
		internal void Initialize()
		{
			SolteLin.Burner.Library.Initialize();
			SolteLin.Burner.Library.SetLicense(license);
			GenericEventHandler initDevicesMethod = delegate
			{
				InitializeDevices();
				InitializeDvdEngine();
			};

			initDevicesMethod.BeginInvoke(null, null);
		}

		private void InitializeDevices()
		{
			m_Devices = new Dictionary<string, SolteLin.Burner.Device>();
		}
		/// <summary>
		/// An engine whose Initialize fails is logged and kept, and the exception is swallowed, so
		/// callers continue with that engine.
		/// </summary>
		private void InitializeDvdEngine()
		{
			lock (m_Locker)
			{
				try
				{
					m_Engine = new SolteLin.Burner.Engine();
					if (!(m_Engine.Initialize()))
					{
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, m_Engine.Error.Message);
						throw new System.Exception("Failed to initialize CD/DVD");
					}
				}
				catch (Exception exception)
				{
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
				}
			}
		}
		#endregion

		#region Events Handling

		/// <summary>
		/// Runs on the UI thread when the application exits, so the library shuts down once at the
		/// end of its life.
		/// </summary>
		[EventSubscription("ApplicationExit", ThreadOption.UserInterface)]
		public void OnApplicationExit(object sender, EventArgs e)
		{
			ShutDown();
		}
		#endregion

		private void ShutDown()
		{
			SolteLin.Burner.Library.Shutdown();
		}

	}
}
