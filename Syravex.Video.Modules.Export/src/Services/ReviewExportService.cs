/*
 * Copies a standalone review application, either into a folder on disk or as a list of source and
 * target pairs for a disc image. Both public methods parse the same XML manifest into a
 * ReviewFolder tree. In that tree, source paths start at ReviewHelper.Instance.ReviewStartupPath
 * and target paths start at the chosen destination. Each method then walks the tree and adds three
 * fixed files from the ReviewExportFiles folder. The relative manifest and fixed-file paths
 * resolve against the process's current directory, not the executable's folder.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

#endregion using directives

namespace Syravex.Video.Modules.Export.Services
{
  /// <summary>
  /// Holds no state; each call re-reads the manifest, so an edited manifest takes effect on the
  /// next export.
  /// </summary>
  public class ReviewExportService : IReviewExportService
    {
        public ReviewExportService()
        {
        }

        public  void ExportReviewFiles(string _destination)
        {
             // The application goes into a Review subfolder of the chosen destination, so D:\Out
             // becomes D:\Out\Review, while the launcher goes into D:\Out itself.
             string destination = Path.Combine(_destination, "Review");
            ReviewFolder copyList = Parse(@".\ReviewExportFiles\ReviewFilesToCopy.xml", ReviewHelper.Instance.ReviewStartupPath, destination);
            // Copying runs only when the Review folder does not exist yet; if it does, the call
            // returns without copying anything, the launcher included.
            if (!Directory.Exists(destination))
            {
                Directory.CreateDirectory(destination);
                // Manifest files are copied first, so the two config files copied next overwrite
                // any file of the same name that the manifest brought from the startup folder.
                CopyReview(destination, copyList);
                File.Copy(@".\ReviewExportFiles\Review.exe.config", destination + @"\Review.exe.config", true);
                File.Copy(@".\ReviewExportFiles\ProfileCatalog.xml", destination + @"\ProfileCatalog.xml", true);


                File.Copy(@".\ReviewExportFiles\ReviewLauncher.exe", Path.Combine(_destination, "ReviewLauncher.exe"), true);

            }
        }

        /// <summary>
        /// Copies depth-first: subfolders are handled before this folder's own files. A null folder
        /// is skipped; Parse returns one for a missing manifest, and LoadFiles returns one for a
        /// Folder element with no children.
        /// </summary>
        private void CopyReview(string destination, ReviewFolder copyList)
        {
            if (copyList == null)
                return;

            foreach (ReviewFolder Folder in copyList.SubFolders)
            {
               CopyReview(destination, Folder);
               
               }
            foreach (ReviewFile File in copyList.Files)
            {
                // The target folder is created only when this folder has files to copy, so a
                // listed folder with no matching files leaves no directory unless a subfolder
                // creates it.
                if (!Directory.Exists(copyList.DesitinationFolderPath))
                {
                    Directory.CreateDirectory(copyList.DesitinationFolderPath);
                }
              // Existing target files are overwritten.
              System.IO.File.Copy(File.CompleteFile, File.DesitinationCompleteFile, true);
            }


        }

        public List<DiscWriterFile> GetReviewExportDiscImage()
        {
            List<DiscWriterFile> files = new List<DiscWriterFile>();
            // Image targets are rooted paths inside the disc, so a manifest file x.dll in
            // subfolder Bin becomes \Review\Bin\x.dll.
            string destination = @"\Review";
            ReviewFolder folder = Parse(@".\ReviewExportFiles\ReviewFilesToCopy.xml", ReviewHelper.Instance.ReviewStartupPath, destination);
            CreateReviewImage(destination, files, folder);

    


            // The fixed files go through AddFileToDiscImage rather than a plain Add. If the
            // manifest already made an entry for the same target, that entry keeps its place but
            // takes its source from ReviewExportFiles.
            AddFileToDiscImage(files, @".\ReviewExportFiles\Review.exe.config", destination + @"\Review.exe.config");
            AddFileToDiscImage(files, @".\ReviewExportFiles\ProfileCatalog.xml", destination + @"\ProfileCatalog.xml");
            // The launcher sits at the disc root beside the Review folder, matching the on-disk
            // layout that ExportReviewFiles produces.
            AddFileToDiscImage(files, @".\ReviewExportFiles\ReviewLauncher.exe", @"\ReviewLauncher.exe");









            return files;

        }

        /// <summary>
        /// Target paths are compared case-insensitively. On a match only the source changes, so
        /// this method never adds a second entry for a target already in the list.
        /// </summary>
        private void AddFileToDiscImage(List<DiscWriterFile> files, string sourcePath, string targetPath)
        {
            DiscWriterFile fileToReplace = files.Find(f => 0 == string.Compare(f.ImageTargetFilePath, targetPath, true));
            if (null != fileToReplace)
            {
                fileToReplace.SourcePath = sourcePath;
                return;
            }
            //not found, add to collection
            files.Add(new DiscWriterFile(sourcePath, targetPath));    
           
        }

        /// <summary>
        /// Walks the tree in the same depth-first order as CopyReview but records pairs instead of
        /// copying; the destination argument is only passed along. An entry already in the list by
        /// DiscWriterFile's equality is not added again.
        /// </summary>
        private void CreateReviewImage(string destination, List<DiscWriterFile> files, ReviewFolder folder)
        {
             if (null == folder)
                 return;

             foreach (ReviewFolder fld in folder.SubFolders)
            {
                CreateReviewImage(destination, files, fld);
               
            }
             DiscWriterFile discFile;
             foreach (ReviewFile File in folder.Files)
             {
                 discFile = new DiscWriterFile(File.CompleteFile, File.DesitinationCompleteFile);

                 if (!files.Contains(discFile))
                     files.Add(discFile);

             }
        }

        /// <summary>
        /// Returns null after logging a warning when the manifest is missing; callers then handle
        /// only the fixed files. Clearing XmlResolver keeps the load from fetching external DTDs or
        /// entities. The root element must be named Folder, otherwise the XPath selects nothing and
        /// LoadFiles returns null.
        /// </summary>
        private ReviewFolder Parse(string XmlFileLocation, string rooDirectoryPath, string destination)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (!System.IO.File.Exists(XmlFileLocation))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("File is missing: {0} ", XmlFileLocation));
                return null;
            }
            doc.Load(XmlFileLocation);
            return LoadFiles(doc.SelectNodes("/Folder"), rooDirectoryPath, destination);

        }

        /// <summary>
        /// Turns a list of manifest nodes into one ReviewFolder for source folder p and target
        /// folder destination. Only Folder and File elements are read; other nodes, such as
        /// comments, are ignored. An empty list yields null, and a named Folder with no children
        /// adds that null to its parent's SubFolders.
        /// </summary>
        private ReviewFolder LoadFiles(XmlNodeList subFoldersList, string p, string destination)
        {
            if (subFoldersList != null && subFoldersList.Count > 0)
            {
                ReviewFolder CopyList = new ReviewFolder() { FolderPath = p, DesitinationFolderPath = destination };
                foreach (XmlNode node in subFoldersList)
                {
                    if (node.Name == "Folder")
                    {
                        if ((node.Attributes["Name"]) == null)
                        {
                            // A Folder without a Name, such as the root, adds no level: its
                            // children are read with the same paths, and the result replaces the
                            // folder built so far.
                            CopyList = LoadFiles(node.ChildNodes, p, destination);
                        }
                        else
                        {
                            // A named Folder appends its name to both paths. With startup path
                            // C:\App and destination D:\Out\Review, a Folder named Bin reads from
                            // C:\App\Bin and writes to D:\Out\Review\Bin.
                            CopyList.SubFolders.Add(LoadFiles(node.ChildNodes, Path.Combine(p, node.Attributes["Name"].Value), Path.Combine(destination, node.Attributes["Name"].Value)));
                        }

                    }
                    else if (node.Name == "File")
                    {

                        // A "File" with child elements takes every file in p except the names listed
                        // in its "Exclude" children. The exclusion names are matched exactly and
                        // case-sensitively on the file name only.
                        if (node.SelectSingleNode("*") != null)
                        {
                            List<string> excludeFiles = new List<string>();
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                if (childNode.Name == "Exclude")
                                {
                                    excludeFiles.Add(childNode.InnerText);
                                }
                            }
                            // Directory.GetFiles throws DirectoryNotFoundException when p does not
                            // exist. The exception leaves Parse, so ExportReviewFiles stops before
                            // creating the Review folder.
                            string[] files = Directory.GetFiles(p, "*.*");
                            for (int i = 0; i < files.Length; i++)
                            {
                                string fileName=Path.GetFileName(files[i]);

                                if (!excludeFiles.Contains(fileName))
                                {
                                    CopyList.Files.Add(new ReviewFile() { CompleteFile = files[i], DesitinationCompleteFile = Path.Combine(destination, Path.GetFileName(files[i])) });
                                }
                           }

                        }
                        else
                        {
                            // A "File" without child elements treats its text as a search pattern in p,
                            // such as "*.dll". Subdirectories are not searched.
                            string[] files = Directory.GetFiles(p, node.InnerText);
                            for (int i = 0; i < files.Length; i++)
                            { CopyList.Files.Add(new ReviewFile() { CompleteFile = files[i], DesitinationCompleteFile = Path.Combine(destination, Path.GetFileName(files[i])) }); }
                        }

                    }

                }
                return CopyList;
            }
            else
            {
                return null;
            }
        }

        #region ReviewFolder Internal Class

        /// <summary>
        /// One node of the manifest tree: a source folder, its target folder, and the files and
        /// subfolders taken from it. The constructor creates both lists so the walks can iterate
        /// them without null checks.
        /// </summary>
        private class ReviewFolder
        {
            public string FolderPath { get; set; }
            public string DesitinationFolderPath { get; set; }

            public List<ReviewFolder> SubFolders { get; set; }
            public List<ReviewFile> Files { get; set; }

            public ReviewFolder()
            {
                SubFolders = new List<ReviewFolder>();
                Files=new List<ReviewFile>();
            }
            public override string ToString()
            {
                return FolderPath;
            }

            internal List<string> GetAllFilesList()
            {
                List<string> files = new List<string>();
               if (SubFolders != null && SubFolders.Count > 0)
                {
                    foreach (ReviewFile file in Files)
                    {
                        files.Add(file.DesitinationCompleteFile);
                       }
                    foreach (ReviewFolder fld in SubFolders)
                    {

                        files.AddRange(fld.GetAllFilesList());
                    }
                }
                return files;

            }
        }

        #endregion ReviewFolder Internal Class

        #region ReviewFile Internal Class

        /// <summary>
        /// One file to copy, given as a full source path and a full target path.
        /// </summary>
        private class ReviewFile
        {
            public string DesitinationCompleteFile { get; set; }

            public string CompleteFile { get; set; }

            public override string ToString()
            {
                return CompleteFile;
            }
        }

        #endregion ReviewFile Internal Class

 
    }

}
