#pragma warning disable 1591
#pragma warning disable 1570
namespace Syravex.VideoSolutions.Enterprise.Services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;

    using Syravex.VideoSolutions.Enterprise.Services.Common;
    using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

    /// <summary>
    /// Object used to invoke all groomers configured for this server.
    /// </summary>
    public class GroomersInvoker
    {
        /// <summary>
        /// List of configured groomers for the server.
        /// </summary>
        private Hashtable m_ConfiguredGroomers = null;

        // Stats properties
        private int m_NbCompleted = 0;
        /// <summary>
        /// These counters accumulate across every RunAllGroomers call on the instance and are never
        /// reset.
        /// </summary>
        private int m_NbError = 0;
        private int m_NbPatial = 0;

        #region Logging
        private static Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger(typeof(Syravex.VideoSolutions.Enterprise.Services.GroomingManagerService));
        #endregion

        /// <summary>
        /// Creates a new instance of GroomersInvoker using a clone of the groomers parameters.
        /// </summary>
        /// <param name="groomers"></param>
        public GroomersInvoker(Hashtable groomers)
        {
            // This is a shallow copy. Later changes to the caller's table do not change the set of
            // groomers run here, but the groomer objects themselves are shared.
            m_ConfiguredGroomers = (Hashtable)groomers.Clone();
        }

        /// <summary>
        /// Private constructor, forces caller to pass an HashTable
        /// </summary>
        private GroomersInvoker()
        {
        }

        /// <summary>
        /// Loop that calls DoWork on all available and activated groomers until all their job have been completed.
        /// <returns>True if all groomers reported that they successfully completed their job, False otherwise.</returns>
        /// </summary>
        public bool RunAllGroomers()
        {
            // Gets a List containing all available groomers
            List<IGroomer> groomers = GetAllGroomersList();

            // Initially, all groomers are considered as worked as expected
            // If any groomer returns a fault or an internal error is thrown while calling it,
            // the invoker will return false
            bool retVal = true;

            // The post-increment check allows at most 100 passes. With the 50 ms sleep after each
            // pass, a run can take at least 5 seconds plus the groomers' own work time.
            int nbLoops = 0;
            // Calls DoWork on all groomers until they all return to an inactive state.
            while (groomers.Count > 0 && nbLoops++ < 100)
            {
                List<IGroomer> stillActiveGroomers = new List<IGroomer>();

                // Each pass calls every groomer still active, in dictionary enumeration order.
                // That order is not defined.
                foreach (IGroomer groomer in groomers)
                {
                    GroomingWorkResults result = CallGroomer(groomer);

                    // Only PartialResults keeps a groomer in the next pass. Completed, Fault and
                    // any other value drop it.
                    if (result == GroomingWorkResults.PartialResults)
                    {
                        // The groomer still have work to do, add it to the stillActive list
                        stillActiveGroomers.Add(groomer);
                    }
                    else if (result == GroomingWorkResults.Fault)
                    {
                        // An error occurred while processing.
                        retVal = false;
                    }
                }

                groomers.Clear();
                // After the last pass this holds the groomers that were still partial, which are
                // the ones logged below.
                groomers = stillActiveGroomers;

                // Sleep to let the schedule time to know that some time has passed at every loop to avoid infinite
                // iteration within a ms
                Thread.Sleep(50);
            }

            // Groomers processing may hang if a groomer constantly report partial results (due to programming error)
            // If any groomers are incomplete, log them
            if (groomers.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Groomers list: ");
                foreach (IGroomer groomer in groomers)
                {
                    sb.Append("(" + groomer.PlugInAtt.Name + ", " + groomer.PlugInAtt.Id + ") ");
                }
                // This figure is the pass limit, not the number of passes actually made.
                m_logger.Warn(string.Format("RunAllGroomers(): Groomers incomplete after {0} attempts, stopping invoke, they will be invoked again at next grooming interval", 100));
                m_logger.Warn(sb.ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Returns the number of groomers who completed their job.
        /// </summary>
        public int NbCompleted
        {
            get { return m_NbCompleted; }
        }

        /// <summary>
        /// Returns the number of groomers who failed the last time they were called.
        /// </summary>
        public int NbError
        {
            get { return m_NbError; }
        }

        /// <summary>
        /// Returns the number of groomers who reported partial results.
        /// </summary>
        public int NbPartial
        {
            get { return m_NbPatial; }
        }

        /// <summary>
        /// Calls the DoWork of the specified groomer. If the groomer throws an exception,
        /// the error is published and Fault is returned.
        /// </summary>
        /// <param name="groomer">Groomer object for which to call DoWork.</param>
        /// <returns>GroomingWorkResults value reported by the groomer or Fault if the groomer has thrown an exception.</returns>
        private GroomingWorkResults CallGroomer(IGroomer groomer)
        {
            GroomingWorkResults retVal;

            try
            {
                // Every DoWork call moves exactly one counter, so the three counters sum to the
                // number of calls made.
                retVal = groomer.DoWork();

                if (retVal == GroomingWorkResults.PartialResults)
                {
                    m_NbPatial++;
                }
                else if (retVal == GroomingWorkResults.Completed)
                {
                    m_NbCompleted++;
                }
                else
                {
                    // Any value other than PartialResults or Completed is counted as an error,
                    // including Fault.
                    m_NbError++;
                }
            }
            catch (Exception ex)
            {
                // The exception is published rather than rethrown, so a throwing groomer is
                // treated like one returning Fault, and the other groomers still run.
                ExceptionManager.Publish(ex, "An error occured while calling a groomer.");
                retVal = GroomingWorkResults.Fault;
                m_NbError++;
            }

            return retVal;
        }

        private List<IGroomer> GetAllGroomersList()
        {
            List<IGroomer> groomersList = new List<IGroomer>();

            if (m_ConfiguredGroomers != null)
            {
                IDictionaryEnumerator enumerator = m_ConfiguredGroomers.GetEnumerator();
                while (enumerator.MoveNext()) 
                {
                    // The cast throws InvalidCastException if a value in the table is not an
                    // IGroomer. Null values are only logged and skipped.
                    IGroomer groomer = (IGroomer)enumerator.Value;
                    if (groomer != null)
                    {
                        groomersList.Add(groomer);
                    }
                    else
                    {
                        m_logger.Warn("Received a null groomer from m_ConfiguredGroomers: " + enumerator.Key);
                    }
                }
            }

            return groomersList;
        }
    }
}
