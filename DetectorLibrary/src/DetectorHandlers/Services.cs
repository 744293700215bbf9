/*
 * Reports every service in the cached win32_Service table as two items in the "Services" section.
 * One maps the service name to Started or Stopped, and the other maps "<name> Start Mode" to its
 * StartMode. ExtractServices is registered as this extractor's handler. On an exception it logs
 * the error and returns the items gathered up to that point.
 */
using System;
using System.Collections.Generic;
using System.Data;

using SRCommon;
using SRCommon.Parser;
using Detector.DataManagement;

namespace DetectorLibrary.DetectorHandlers
{
    /// <summary>
    /// Summary description for Services.
    /// </summary>
    public class Services : ParamsExtractorBase
    {
        private const string ServiceClass = "win32_Service";
        private const string StartMode = " Start Mode";

        public Services(WMITableCache cache, WmiAccess wmiAccess)
            : base(cache, wmiAccess)
        {
            this.wmiAccess = wmiAccess;
        }

        protected override void InitHandlers()
        {
            otherHandler = new GetParametersHandlerDlg(ExtractServices);
        }

        private List<ParamItem> ExtractServices()
        {
            List<ParamItem> result = new List<ParamItem>();
            Logger.Debug("Running ExtractServices");
            try
            {
                DataTable winServiceTable = cache[ServiceClass];


                foreach (DataRow winServiceRow in winServiceTable.Rows)
                {

                    // Started is compared as the string "True". Any other value, including an
                    // empty DBNull value, is reported as Stopped.
                    if (winServiceRow["Started"].ToString() == "True")
                        result.Add(new ParamItem("Services", winServiceRow["Name"].ToString(), "Started"));
                    else
                        result.Add(new ParamItem("Services", winServiceRow["Name"].ToString(), "Stopped"));

                    result.Add(new ParamItem("Services", winServiceRow["Name"].ToString() + StartMode, winServiceRow["StartMode"].ToString()));
                }
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to ExtractServices", ex);
                return result;
            }
        }
    }
}
