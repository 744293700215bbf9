/*
 * Runs one extractor delegate and appends its items to a list that may be shared by several
 * WorkerThread instances. It locks on that list so concurrent DoJob calls do not interleave their
 * AddRange calls.
 */
using Detector.DataManagement;
using SRCommon;
using System;
using System.Collections.Generic;

namespace DetectorLibrary
{
    /// <summary>
    /// Each worker thread sends param infomration to be maintained in the server 
    /// </summary>
    public class WorkerThread
    {
        private static object lockObject = new object();
        private List<ParamItem> _paramsLists;
        private ParamsExtractorBase.GetParametersHandlerDlg _hadnlerDlg;
        public WorkerThread(List<ParamItem> paramsList, ParamsExtractorBase.GetParametersHandlerDlg handlerDlg)
        {
            _hadnlerDlg = handlerDlg;
            _paramsLists = paramsList;
        }

        public void DoJob()
        {
            try
            {
                List<ParamItem> params_list = _hadnlerDlg();
                lock (_paramsLists)
                {
                    _paramsLists.AddRange(params_list);
                }
            }
            catch (Exception ex)
            {
                // A failed handler adds nothing to the list. The static lock serializes error
                // logging across all instances.
                lock (lockObject)
                {
                    Logger.Error("Error running handler", ex);
                }
            }
        }
    }
}
