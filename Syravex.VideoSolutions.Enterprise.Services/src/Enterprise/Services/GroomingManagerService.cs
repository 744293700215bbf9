using System;
using System.Collections;
using System.Xml;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Services.PlugIns;

namespace Syravex.VideoSolutions.Enterprise.Services
{
    /// <summary>
    /// The grooming service, which the agent creates: it loads the groomer plug-ins, hands each the
    /// configured groomers' settings, and runs them all through <see cref="GroomersInvoker"/> at
    /// once and then at every grooming interval.
    /// </summary>
    public sealed class GroomingManagerService : Service
    {
        /// <summary>The parameter giving the grooming interval, in seconds (an hour when missing).</summary>
        public const string GroomingIntervalKey = "GroomingInterval";

        /// <summary>The parameter giving the groomers' settings: an XML element with one section per groomer.</summary>
        public const string ConfiguredGroomersKey = "ConfiguredGroomers";

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(GroomingManagerService));

        private readonly Hashtable m_groomers = new Hashtable();
        private GroomersInvoker m_invoker;
        private SyravexTimer m_timer;

        /// <summary>The groomers loaded, by plug-in ID.</summary>
        public ICollection Groomers
        {
            get { return m_groomers.Values; }
        }

        /// <summary>
        /// Loads and configures the groomers and starts grooming.
        /// </summary>
        public override void Initialize(Hashtable parameters)
        {
            PropertyBag configuration = new PropertyBag(this);
            if (parameters.ContainsKey(ConfiguredGroomersKey))
            {
                XmlDocument settings = new XmlDocument();
                settings.LoadXml((string)parameters[ConfiguredGroomersKey]);
                configuration[ConfiguredGroomersKey] = settings.DocumentElement;
            }

            PlugInFactory factory = PlugInFactory.GetPlugInFactory();
            foreach (PlugInInfo info in factory.GetPlugIns(GroomingConstants.GroomerType).Values)
            {
                try
                {
                    IGroomer groomer = (IGroomer)factory.CreateInstance(GroomingConstants.GroomerType, info.PlugInAtt.Id);
                    groomer.Configuration = configuration;
                    m_groomers[info.PlugInAtt.Id] = groomer;
                    s_logger.SystemLogger.Info(string.Format("Groomer {0} loaded.", info.PlugInAtt.Name));
                }
                catch (Exception ex)
                {
                    ExceptionManager.PublishNow(ex, string.Format("The groomer {0} could not be loaded.", info.PlugInAtt.Name));
                }
            }

            int interval = parameters.ContainsKey(GroomingIntervalKey) ? (int)parameters[GroomingIntervalKey] : 3600;
            m_invoker = new GroomersInvoker(m_groomers);
            m_timer = new SyravexTimer(Groom, null, 0, interval * 1000, "GroomingManagerService");
        }

        /// <summary>Stops grooming (a grooming pass under way ends first).</summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && m_timer != null)
                {
                    m_timer.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void Groom(object state)
        {
            bool succeeded = m_invoker.RunAllGroomers();
            s_logger.SystemLogger.Info(string.Format("Grooming pass ended ({0}): {1} completed, {2} partial, {3} in error so far.",
                succeeded ? "succeeded" : "with errors", m_invoker.NbCompleted, m_invoker.NbPartial, m_invoker.NbError));
        }
    }
}
