/*
 * Removes investigations through the database grooming layer when DoWork is called. Each
 * successful call adds to the item, call and time totals that GetDiagnostics reports, including an
 * average time per call. The constructor fills the plug-in attribute with this groomer's fixed id,
 * type and name. The Configuration property holds no settings.
 */
using System;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Collections;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.Video.Data.DataAccess;

namespace Syravex.VideoSolutions.Enterprise.Services
{

    public class InvestigationGroomer : IGroomer, IPlugIn
    {
        #region NextivaPlugInAttribute
        /// <summary>
        /// Returns the attribute instance that the constructor fills; the same object is returned
        /// on every read.
        /// </summary>
        public NextivaPlugInAttribute PlugInAtt
        {
            get
            {
                return this.InvestigationGroomerAtt;
            }
        }
        #endregion

        #region NextivaPlugInAttribute
        // Constants
        private NextivaPlugInAttribute InvestigationGroomerAtt = new NextivaPlugInAttribute();
        private const string NAME = "Investigation Groomer";
        /// <summary>
        /// Fixed identifier string assigned to the plug-in attribute's Id in the constructor.
        /// </summary>
        private const string IDENTIFICATION = "8850CDAC-9AA6-4075-BFA8-6299A59A080F";
        #endregion

        #region Members
        private static readonly string TYPE = GroomingConstants.GroomerType;
        private static IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(InvestigationGroomer));

        private long m_totalItemsGroomed;// total number of investigations that were groomed
        private long m_totalGroomingCalls;// total number of calls for gooming investigations
        private long m_totalGroomingTime;// This contains the total grooming time in DateTime.Ticks
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the id, groomer type and display name on the attribute returned by PlugInAtt.
        /// </summary>
        public InvestigationGroomer()
        {
            this.InvestigationGroomerAtt.Id = InvestigationGroomer.IDENTIFICATION;
            this.InvestigationGroomerAtt.Type = InvestigationGroomer.TYPE;
            this.InvestigationGroomerAtt.Name = InvestigationGroomer.NAME;
        }
        #endregion

        #region IGroomer members
        /// <summary>
        /// Gets or sets the configuration data.
        /// All needed configuration data will come here.
        /// </summary>
        public PropertyBag Configuration
        {
            // Each read yields a new bag tied to this groomer, and the setter ignores its value,
            // so there is nothing to configure.
            get
            {
                return new PropertyBag(this);
            }
            set
            {
            }
        }


        /// <summary>
        /// Executes the actual grooming task.
        /// </summary>
        public GroomingWorkResults DoWork()
        {
            // Timing starts before the token is fetched, so the token lookup counts toward the
            // grooming time.
            long startTics = DebugCounter.NowTicks;
            // The token lookup sits outside the try block; an exception from it reaches the caller
            // rather than being turned into ErrorOccurred.
            var authenticationToken = Helpers.Security.GetAuthenticationToken();
            GroomingWorkResults retVal;
            try
            {
                IDatabaseGrooming groomer = new DatabaseGrooming(authenticationToken);
                int itemsGroomed = groomer.GroomInvestigations();

                // A count of zero or less is reported as NothingWasGroomed; any positive count is
                // reported as SomethingWasGroomed.
                if (itemsGroomed <= 0)
                {
                    retVal = GroomingWorkResults.NothingWasGroomed;
                }
                else
                {
                    retVal = GroomingWorkResults.SomethingWasGroomed;
                }

                // The totals are updated only after GroomInvestigations returns. A call that
                // throws leaves the time, item and call counters unchanged.
                long endTics = DebugCounter.NowTicks;
                m_totalGroomingTime += (endTics - startTics);
                m_totalItemsGroomed += itemsGroomed;
                ++m_totalGroomingCalls;

                m_logger.SystemLogger.Info(string.Format("Diagnostics of Groomer {0} : groomed {1} items, m_totalGroomingTime {2}, m_totalItemsGroomed {3}, m_totalGroomingCalls {4}",
                    this.PlugInAtt.Name,
                    itemsGroomed.ToString(),
                    m_totalGroomingTime.ToString(),
                    m_totalItemsGroomed.ToString(),
                    m_totalGroomingCalls.ToString()
                    ));
            }
            catch (Exception e)
            {
                retVal = GroomingWorkResults.ErrorOccurred;
                ExceptionManager.PublishNow(e);
            }

            return retVal;
        }

        /// <summary>
        /// Gets the diagnostics information.
        /// </summary>                
        public PropertyBag GetDiagnostics()
        {
            PropertyBag bag = new PropertyBag(this);

            bag.SetDiagnosticValue("Total number of items groomed", m_totalItemsGroomed, "The total number of items groomed");
            // The stored sum stays in DebugCounter ticks and is converted to milliseconds only
            // when it is reported.
            bag.SetDiagnosticValue("Total time spent grooming (ms)", DebugCounter.ConvertTicksToMilliseconds(m_totalGroomingTime), "The total time spent grooming in (ms)");
            bag.SetDiagnosticValue("Total calls to groomer", m_totalGroomingCalls, "Number of total calls to groomer");

            // The average is added only once a call has succeeded, which avoids dividing by zero.
            // Integer division truncates, so 10 ticks over 3 calls gives 3 ticks before
            // conversion.
            if (m_totalGroomingCalls > 0)
            {
                bag.SetDiagnosticValue("Average time per call to groomer (ms)",
                                        DebugCounter.ConvertTicksToMilliseconds(m_totalGroomingTime / m_totalGroomingCalls),
                                        "The Average time per call to groomer (ms)");
            }

            return bag;
        }

        #endregion
    }
}
