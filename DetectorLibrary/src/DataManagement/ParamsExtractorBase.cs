using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using DetectorLibrary;
using SRCommon;

namespace Detector.DataManagement
{
    /// <summary>
    /// Base of the detector handlers. A handler registers, in <see cref="InitHandlers"/>, the
    /// methods that extract its parameters: under a (section, parameter) key in
    /// <see cref="tableParamHandling"/>, and one for all other parameters in
    /// <see cref="otherHandler"/>. <see cref="ExtractParameters"/> runs them on worker threads.
    /// </summary>
    public abstract class ParamsExtractorBase
    {
        /// <summary>A method that extracts some of the machine's parameters.</summary>
        public delegate List<ParamItem> GetParametersHandlerDlg();

        /// <summary>The WMI tables the handler reads.</summary>
        protected WMITableCache cache;

        /// <summary>Direct WMI access, for what is no table (security descriptors).</summary>
        protected WmiAccess wmiAccess;

        /// <summary>Extracting methods keyed by a DictionaryEntry of (section, parameter).</summary>
        protected Dictionary<DictionaryEntry, GetParametersHandlerDlg> tableParamHandling = new Dictionary<DictionaryEntry, GetParametersHandlerDlg>();

        /// <summary>The method for the parameters no key of <see cref="tableParamHandling"/> names.</summary>
        protected GetParametersHandlerDlg otherHandler;

        /// <summary>Keeps the sources and registers the handler's methods.</summary>
        protected ParamsExtractorBase(WMITableCache cache, WmiAccess wmiAccess)
        {
            this.cache = cache;
            this.wmiAccess = wmiAccess;
            InitHandlers();
        }

        /// <summary>Registers the handler's extracting methods.</summary>
        protected abstract void InitHandlers();

        /// <summary>
        /// Runs every registered method, each on its own worker thread, and gives all the
        /// parameters they extracted. A method that fails is logged and adds nothing.
        /// </summary>
        public List<ParamItem> ExtractParameters()
        {
            List<GetParametersHandlerDlg> handlers = new List<GetParametersHandlerDlg>(tableParamHandling.Values);
            if (otherHandler != null)
                handlers.Add(otherHandler);

            List<ParamItem> result = new List<ParamItem>();
            List<Thread> threads = new List<Thread>();
            foreach (GetParametersHandlerDlg handler in handlers)
            {
                Thread thread = new Thread(new WorkerThread(result, handler).DoJob);
                thread.IsBackground = true;
                thread.Start();
                threads.Add(thread);
            }
            foreach (Thread thread in threads)
                thread.Join();
            return result;
        }

        /// <summary>
        /// A parameter whose value is <paramref name="column"/> of the table's first row (the
        /// only one for classes such as Win32_OperatingSystem); null when the table has no row.
        /// </summary>
        protected ParamItem ExtractSingleRowParam(string section, string param, DataTable table, string column)
        {
            string value = table.Rows.Count == 0 ? null : table.Rows[0][column].ToString();
            return new ParamItem(section, param, value);
        }
    }
}
