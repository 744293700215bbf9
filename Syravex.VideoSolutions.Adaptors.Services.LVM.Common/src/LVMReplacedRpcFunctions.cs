/*
 * Exposes to COM callers a set of lookups against the master site: the database connection string,
 * the multi-site name, an event interface implementation, a BMP conversion of an image, the
 * recorders that hold a source's recordings, and encrypted clip lists. Most calls resolve the
 * master site through SiteHelper first, then reach a data access object, the content manager
 * service or a per-recorder adapter through it. Time ranges arrive as seconds since the Unix epoch
 * and become UTC DateTime values before any service call. Failures are published through
 * ExceptionManager and usually rethrown, while clip search failures in
 * GetClipListFromContentManager return null instead. A static lock serializes every append to the
 * shared log file.
 */
#region Usings
using System;
using Syravex.Vms.Streaming.Common;
using System.Runtime.InteropServices;

using System.Collections.Generic;

using Syravex.VideoSolutions;
using Syravex.Video.Data;
using Syravex.Video.Services.Common;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Helpers;
using Syravex.Logging;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.ContentManager.Common;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.Utils;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.General;
#endregion
namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    /// <summary>
    /// COM-visible with a fixed Guid, so COM clients bind to this class by that CLSID across
    /// builds.
    /// </summary>
    [ComVisible(true)]
    [Guid("877f7734-2fc0-4d91-ac06-6ad0ec0461dd")]
    public sealed class LVMReplacedRpcFunctions : ILvmReplacedRpcFunctions
    {
        /// <summary>
        /// Static, so one lock covers every instance and thread that writes through LogToFile and
        /// keeps their appends to the same file from interleaving.
        /// </summary>
        private static object m_LogLock = new object();

        #region Public Functions

        public string GetODBCConnectionString()
        {
            // Stays empty when the lookup throws; the exception is published but swallowed, so
            // callers see an empty string rather than an error.
            string temp = string.Empty;
            try
            {
                temp = EnvironmentInfo.GetDBConnect();
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e, "An exception occured while retrieving the DBConnect value from the registry.");
            }
            return temp;
        }

        public string GetMainSiteMultiSitesName()
        {
            string temp = string.Empty;
            Site nextivaSite = SiteHelper.CreateMasterSite();
            // When no master site can be created the empty string is returned; exceptions from
            // site creation or the data access call are not caught here.
            if (nextivaSite != null)
            {
                ISites dataAccess = DataAccessFactory.CreateInstance<ISites>(nextivaSite);
                temp = dataAccess.GetMainSiteMultiSitesName();
            }
            return temp;
        }

        public object ImplementInterface(Guid interfaceId, string provider)
        {
            object serverObject = null;

            try
            {
                //get the event interface
                Type eventType = EventInterfaceHelper.TypeFromInterfaceId(interfaceId);

                // An unknown interface Guid becomes an ArgumentException, which the catch below
                // publishes and rethrows.
                if (eventType == null)
                    throw new ArgumentException("The requested Guid is invalid.", "interfaceId");

                // Read the main site.
                Site masterSite = SiteHelper.CreateMasterSite();
                // With no master site the method returns null rather than throwing.
                if (masterSite != null)
                {
                    serverObject = EventInterfaceHelper.ImplementEventInterface("EventService", eventType, masterSite, provider);
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                throw;
            }

            return serverObject;
        }

        public byte[] ConvertImageToBitmap(Byte[] _originalImage)
        {
            return ImageConversionHelper.ConvertImage(_originalImage, System.Drawing.Imaging.ImageFormat.Bmp);
        }

        public void FindOnlineClips(int SourceId, long UtcStart, long UtcEnd, out int[] RecorderList)
        {
            IContentManagerInternal contentManager = null;
            Site currentSite = null;
            // Filled in place by GetRecorderList through the ref argument; if nothing is added the
            // caller gets an empty array, not null.
            List<int> recorders = new List<int>();
            try
            {
                LogToFile("calling get nextiva site");
                currentSite = SiteHelper.CreateMasterSite();
                LogToFile("returned from get nextiva site");

                if (currentSite == null) throw new ApplicationException(AssemblyStrings.Error.NextivaSystemCannotBeReached);
                //Get Content Manager service
                LogToFile("calling get service");
                contentManager = (IContentManagerInternal)ServiceFactory.GetService(typeof(IContentManagerInternal), "ContentManagerService", currentSite);
                LogToFile("returned from get service");
                if (contentManager == null) throw new ApplicationException(AssemblyStrings.Error.NextivaServiceCannotBeReached);

                LogToFile("calling getRecorderList");
                // The seconds are added to the Unix epoch in UTC, so a UtcStart of 3600 becomes
                // one hour past the epoch.
                DateTime utcStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(UtcStart);
                DateTime utcEnd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(UtcEnd);
                contentManager.GetRecorderList(SourceId, utcStart, utcEnd, ref recorders);
                LogToFile("returned from getRecorderList");
            }
            catch (Exception e)
            {
                LogToFile(e.Message);
                ExceptionManager.Publish(e);
                throw;
            }
            // Assigned only on success; on any exception the method rethrows before reaching here.
            RecorderList = recorders.ToArray();
        }

        public string GetClipList(int RecorderId, int SourceId, long UtcStart, long UtcEnd, bool updateLastAccess)
        {
            IRecorderAdapter recorderAdapter;
            Site currentSite;
            try
            {
                LogToFile("calling get nextiva site");
                currentSite = SiteHelper.CreateMasterSite();
                LogToFile("returned from get nextiva site");
                if (currentSite == null) throw new ApplicationException(AssemblyStrings.Error.NextivaSystemCannotBeReached);
                //Get Recorder Adapter service by RecorderId
                LogToFile("calling get service");
                // Each recorder has its own adapter service, named from its id, so RecorderId 7
                // looks up "LvmRecorderAdapter_7".
                recorderAdapter = (IRecorderAdapter)ServiceFactory.GetService(typeof(IRecorderAdapter), String.Format("LvmRecorderAdapter_{0}", RecorderId), currentSite);
                LogToFile("returned from get service");
                if (recorderAdapter == null) throw new ApplicationException(AssemblyStrings.Error.NextivaServiceCannotBeReached);
                LogToFile("calling getMassExportClipList");
                DateTime utcStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(UtcStart);
                DateTime utcEnd = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(UtcEnd);
                // The adapter's string is returned unchanged; only lookup failures and adapter
                // exceptions are logged, published and rethrown.
                return recorderAdapter.GetClipList(SourceId, utcStart, utcEnd, updateLastAccess);
            }
            catch (Exception e)
            {
                LogToFile(e.Message);
                ExceptionManager.Publish(e);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// This function gets the clip list via the ContentManager.
        /// If the main site or the ContentManager cannot be reached, an exception is thrown.
        /// </summary>
        /// <returns>
        /// Clip List XML, encrypted.
        /// If the media search fails, null is returned.
        /// </returns>
        public string GetClipListFromContentManager(int sourceId, long utcStart, long utcEnd)
        {
            Site nextivaSite = null;
            // Exceptions from site creation are swallowed so that a throw and a null site both end
            // in the same ApplicationException below.
            try 
            {
                LogToFile("Calling CreateMasterSite");
                nextivaSite = SiteHelper.CreateMasterSite();
            }
            catch {}
            if (nextivaSite == null)
            {
                LogToFile(string.Format("Failed to create Master site. GetClipList for source id {0} failed.", sourceId));
                throw new ApplicationException(AssemblyStrings.Error.NextivaSystemCannotBeReached);
            }

            IContentManagerInternal contentManager = null;
            // Lookup exceptions and a service that does not implement IContentManagerInternal (the
            // as cast yields null) both lead to the exception below.
            try
            { 
                LogToFile("Calling GetService for ContentManager");
                contentManager = ServiceFactory.GetService(typeof(IContentManagerInternal), "ContentManagerService", nextivaSite) as IContentManagerInternal;
            }
            catch { }            
            if (contentManager == null)
            {
                LogToFile(string.Format("Failed to contact Content Manager service. GetClipList for source id {0} failed.", sourceId));
                throw new ApplicationException(AssemblyStrings.Error.NextivaSystemCannotBeReached);
            }


            // Passed to FindMedia as its export-by-id argument; the search here is never by id.
            const Boolean isExportById = false;
            string outputClipList = null;
            var start_time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(utcStart);
            var end_time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) + TimeSpan.FromSeconds(utcEnd);
            try
            {
                MediaData mediaData = contentManager.FindMedia(sourceId, start_time, end_time, isExportById, false);
                // Recorder endpoints are filled in before Encrypt is called on the media data.
                FillRecordersRpcEndpoint(nextivaSite, mediaData.Recorders);
                outputClipList = mediaData.Encrypt();
            }
            catch (SDKException e)
            {
                // RecordersRemoved is answered with an encrypted empty MediaData; any other SDK
                // error or exception leaves outputClipList null, which is what the caller
                // receives.
                if (e.ErrorCode == EErrorCodes.RecordersRemoved)
                {
                    // media found, no clips are available - it is not an error, return an empty clip list
                    MediaData mediaData = new MediaData();
                    outputClipList = mediaData.Encrypt();
                }
                else
                    LogToFile(string.Format("Failed to FindMedia for source id {0}. An SDK exception occurred: {1}", sourceId, e.Message));
            }
            catch (Exception e)
            {
                LogToFile(string.Format("Failed to FindMedia for source id {0}. An unexpected exception occurred: {1}", sourceId, e));
            }
            
            // The null result is written as "(null)" so the log line still shows that the search
            // failed.
            LogToFile(string.Format("GetClipListFromContentManager sor source id '{0}' returns xml=\n{1}", sourceId, outputClipList ?? "(null)"));
            return outputClipList;
        }

        /// <summary>
        /// For each recorder, scans the rows of the first table from the computer list and copies
        /// the ipaddr of the first row whose compid equals RecorderId into RpcEndpoint. Recorders
        /// with no matching row keep their endpoint. With no recorders, or an empty or missing
        /// computer list, nothing changes; the cost is recorders times rows.
        /// </summary>
        private static void FillRecordersRpcEndpoint(Site site, RecorderList mediaDataRecorders)
        {
            if (mediaDataRecorders.Count == 0)
                return;
            IComputers ds = DataAccessFactory.CreateInstance<IComputers>(site);
            GetComputerDS dataSet = ds.GetComputers();
            if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                LogToFile(string.Format("Failed to get computers list for getting RPC endpoint."));
                return;
            }
            // iterate over recorders, for each recorder iterate over computers and find it
            for(int nRecorderIndex = 0; nRecorderIndex < mediaDataRecorders.Count; nRecorderIndex++)
            {
                Recorder recorder = mediaDataRecorders[nRecorderIndex];
                for (int nComputerIndex = 0; nComputerIndex < dataSet.Tables[0].Rows.Count; nComputerIndex++)
                {
                    GetComputerDS.proc_GetComputerByIdRow row = (GetComputerDS.proc_GetComputerByIdRow)dataSet.Tables[0].Rows[nComputerIndex];
                    if (row.compid == recorder.RecorderId)
                    {
                        recorder.RpcEndpoint = row.ipaddr;
                        // Stops at the first matching row, so a duplicate compid further down is
                        // never used.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Appends one line per call, carrying the process name and a 12-hour local time with
        /// seconds such as "3:07:09PM". The file is opened and closed on each call, and any I/O
        /// error, such as a missing directory, is swallowed so that logging never fails the caller.
        /// </summary>
        static void LogToFile(string s)
        {
            lock(m_LogLock)
            {
                try
                {
                    System.IO.StreamWriter w = System.IO.File.AppendText("c:\\logs\\LVMReplacedRpcFunctions.log");
                    string log = string.Format("APP:{0} T:{1} M:{2}", System.Diagnostics.Process.GetCurrentProcess().ProcessName, System.DateTime.Now.ToString("h:mm:sstt"), s);
                    w.WriteLine(log);
                    w.Close();
                }
                catch { }
            }
        }
    }
}
