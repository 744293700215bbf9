/*
 * Plug-in groomer that trims audit records in batches. Each DoWork call asks an IDatabaseGrooming
 * object to groom audits with the configured threshold and batch size. It reports Completed when a
 * call grooms nothing and IncompleteWorked otherwise. The Configuration setter reads both numbers
 * from Property elements under Audit nodes of a ConfiguredGroomers XML element, and the getter
 * returns them as strings. DatabaseGrooming lets a caller inject the grooming object; when none is
 * set, DoWork builds a new one on each call. Counts of calls, items and elapsed ticks build up
 * across calls and feed GetDiagnostics.
 */
using System;
using System.Xml;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;

namespace Syravex.VideoSolutions.Enterprise.Services
{
    /// <summary>
    /// AuditGroomer implementation
    /// </summary>
    public class AuditGroomer : IGroomer, IPlugIn
    {        
        #region constants


            // groomer specific names

        private static readonly string TYPE = GroomingConstants.GroomerType;

        /// <summary>
        /// Names read by the Configuration setter: each Property element carries a name attribute
        /// and a value attribute.
        /// </summary>
        private const string NODE_PROPERTY = "Property";
        private const string ATTR_NAME = "name";
        private const string ATTR_VALUE = "value";

        /// <summary>
        /// Name of the children of the ConfiguredGroomers element that hold this groomer's
        /// settings.
        /// </summary>
        private const string SECTION = "Audit";

        /// <summary>
        /// Property names recognised by the setter; the getter uses the same strings as keys in the
        /// bag it returns.
        /// </summary>
        private const string THRESHOLD = "Threshold";
        private const string ITEMS_TO_PROCESS = "ItemsToProcess";
        private const string NAME = "Audit Groomer";
        /// <summary>
        /// Fixed plug-in Id that the constructor places on the attribute.
        /// </summary>
        private const string IDENTIFICATION = "BF789177-307D-4f2d-9FCC-D347D3F913B1";

        #endregion constants

        #region IPlugIn Implementation

        /// <summary>
        /// Returns the same attribute instance on every call, filled in by the constructor.
        /// </summary>
        public NextivaPlugInAttribute PlugInAtt
        {
            get { return AuditGroomerAtt; }
        }

        #endregion

        #region fields

        private NextivaPlugInAttribute AuditGroomerAtt = new NextivaPlugInAttribute();

        /// <summary>
        /// Batch size and threshold passed to GroomAudits. These defaults stay in force until the
        /// Configuration setter parses other values.
        /// </summary>
        private int m_auditItemsToProcess = 10;
        private int m_auditGroomingThreshold = 250000;

        /// <summary>
        /// Running totals for the life of the instance: only DoWork adds to them and only
        /// GetDiagnostics reads them.
        /// </summary>
        private long m_totalItemsGroomed = 0;
        private long m_totalGroomingCalls = 0;
        private long m_totalGroomingTime = 0;

        #endregion fields

        #region Init

        /// <summary>
        /// Fills the plug-in attribute once, so PlugInAtt.Name is available to the log lines in the
        /// Configuration setter and in DoWork.
        /// </summary>
        public AuditGroomer()
        {
            AuditGroomerAtt.Id = IDENTIFICATION;
            AuditGroomerAtt.Type = TYPE;
            AuditGroomerAtt.Name = NAME;
        }

        #endregion Init

        #region IGroomer implementation

        /// <summary>
        /// The getter builds a new bag each time, so changes made to the returned bag do not reach
        /// the groomer.
        /// </summary>
        public PropertyBag Configuration
        {
            get
            {
                PropertyBag result = new PropertyBag(this);

                result.Add(THRESHOLD, m_auditGroomingThreshold.ToString());
                result.Add(ITEMS_TO_PROCESS, m_auditItemsToProcess.ToString());
                return result;
            }
            set
            {
                // A null value leaves the settings unchanged and only logs. A bag without
                // ConfiguredGroomers is passed over without a message, but the final log line
                // still reports the settings in force.
                if (value != null)
                {
                    Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();

                    if (value.ContainsKey("ConfiguredGroomers"))
                    {
                        try
                        {
                            // A value that is not an XmlElement becomes null and is skipped.
                            XmlElement groomerSettings = value["ConfiguredGroomers"] as XmlElement;

                            if (groomerSettings != null)
                            {
                                // Audit children are read in document order, so when a property
                                // appears more than once the last value parsed wins. Example:
                                // Threshold 1000 followed later by Threshold 5000 leaves 5000.
                                foreach (XmlNode node in groomerSettings.SelectNodes(SECTION))
                                {
                                    XmlNodeList nodeList = node.SelectNodes(NODE_PROPERTY);

                                    // name is declared outside the try so that the catch can
                                    // report which property was being read.
                                    String name = "";

                                    foreach (XmlNode nextValue in nodeList)
                                    {
                                        // Each property has its own try, so a missing attribute or
                                        // a value that Convert.ToInt32 cannot parse is published
                                        // and the loop goes on. The affected field keeps its
                                        // earlier value.
                                        try
                                        {
                                            name = nextValue.Attributes[ATTR_NAME].Value;

                                            // Any name other than the two recognised ones is
                                            // ignored, and the match is case-sensitive.
                                            switch (name)
                                            {
                                                case THRESHOLD:
                                                    m_auditGroomingThreshold =
                                                            Convert.ToInt32(nextValue.Attributes[ATTR_VALUE].Value);
                                                    break;
                                                case ITEMS_TO_PROCESS:
                                                    m_auditItemsToProcess =
                                                            Convert.ToInt32(nextValue.Attributes[ATTR_VALUE].Value);
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionManager.PublishNow(ex,
                                                                        string.Format(
                                                                            "Exception converting value '{0}' to Int32",
                                                                            name));
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors outside the per-property loop are published, and the setter
                            // still reaches its final log line.
                            ExceptionManager.PublishNow(ex);
                        }
                    }                    
                }
                else
                {
                    m_logger.SystemLogger.Info(String.Format("{0} configuration is not set, passed value is null",
                                                             PlugInAtt.Name));
                }

                m_logger.SystemLogger.Info(String.Format("Groomer {0} : auditGroomingThreshold {1}, auditItemsToProcess {2}",
                                                         PlugInAtt.Name,
                                                         m_auditGroomingThreshold.ToString(),
                                                         m_auditItemsToProcess.ToString()));
            }
        }

        /// <summary>
        /// Write-only injection point. While it is left null, DoWork creates its own grooming
        /// object on each call.
        /// </summary>
        public IDatabaseGrooming DatabaseGrooming
        {
            set { mDatabaseGrooming = value; }
        }

        public GroomingWorkResults DoWork()
        {
            // The start time is taken before the try, so the elapsed time covers building the
            // grooming object as well as the grooming call.
            long startTicks = DebugCounter.NowTicks;

            try
            {
                // only set if no mock existed
                IDatabaseGrooming grooming = mDatabaseGrooming ?? new DatabaseGrooming(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());

                // grooming will do a batch and return how many it groomed this iteration
                int itemsGroomed = grooming.GroomAudits(m_auditGroomingThreshold, m_auditItemsToProcess);

                // Note return is dependent on having provided a max batch size to accomplish work
                GroomingWorkResults result = (itemsGroomed <= 0) ? GroomingWorkResults.Completed : GroomingWorkResults.IncompleteWorked;

                // Elapsed ticks and the other totals are added only when the call succeeds; a call
                // that throws adds nothing to any counter.
                long now = DebugCounter.NowTicks;

                m_totalGroomingTime += (now - startTicks);

                // Example: three calls that groom 10, 10 and 0 items leave 20 items over 3 calls,
                // and the third call returns Completed.
                m_totalItemsGroomed += itemsGroomed;
                m_totalGroomingCalls += 1;

                m_logger.SystemLogger.Info(String.Format("Diagnostics of Groomer {0} : groomed {1} items, m_totalGroomingTime {2}, m_totalItemsGroomed {3}, m_totalGroomingCalls {4}",
                                      PlugInAtt.Name,
                                      itemsGroomed.ToString(),
                                      m_totalGroomingTime.ToString(),
                                      m_totalItemsGroomed.ToString(),
                                      m_totalGroomingCalls.ToString()));

                return result;
            }
            catch (Exception ex)
            {
                // We just publish it up, no major problem here if we receive an exception, continue to next groomer
                ExceptionManager.PublishNow(ex);

                // Error is returned instead of an exception, so the caller can move on to the next
                // groomer.
                return GroomingWorkResults.Error;
            }
        }

        #endregion IGroomer implementation

        #region IDiagnosable Implementation

        /// <summary>
        /// Time is stored in ticks and converted to milliseconds only here.
        /// </summary>
        public PropertyBag GetDiagnostics()
        {
            PropertyBag bag = new PropertyBag(this);

            bag.SetDiagnosticValue("Total number of items groomed", m_totalItemsGroomed, "The total number of items groomed");    
            bag.SetDiagnosticValue("Total time spent grooming (ms)", DebugCounter.ConvertTicksToMilliseconds(m_totalGroomingTime), "The total time spent grooming in (ms)");
            bag.SetDiagnosticValue("Total calls to groomer", m_totalGroomingCalls, "Number of total calls to groomer");
            // The average is left out until at least one call has succeeded, which avoids dividing
            // by zero. It uses integer division of ticks, so 1000 ticks over 3 calls averages 333
            // ticks before conversion.
            if (m_totalGroomingCalls > 0)
            {
                bag.SetDiagnosticValue("Average time per call to groomer (ms)", DebugCounter.ConvertTicksToMilliseconds(m_totalGroomingTime / m_totalGroomingCalls), "The Average time per call to groomer (ms)");    
            }
            return bag;
        }

        #endregion IDiagnosable Implementation      
         
        #region private fields

        private static IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(AuditGroomer));

        /// <summary>
        /// Stays null unless a caller has set DatabaseGrooming.
        /// </summary>
        private IDatabaseGrooming mDatabaseGrooming;

        #endregion private fields
    }
}
