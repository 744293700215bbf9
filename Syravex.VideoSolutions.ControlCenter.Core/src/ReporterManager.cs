/*
 * Edits the reporting service's settings from the UI. The constructor must discover the directory
 * service first, because the reporter agent is looked up through it. It then creates the empty
 * settings tree, which Initialize fills with Logs and Audits nodes. Settings are read and written
 * through the agent, either one value at a time through properties or as property bags. A bag for
 * one output type is a sub-bag of a cached full bag. Most failures are published through
 * UIExceptionManager and turned into empty, false or null results instead of being thrown.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Summary description for ReporterManager.
	/// </summary>
	public class ReporterManager : Subject
	{
		/// <summary>
		/// Read from the UI string resources when the type loads; LOGGINGSETTINGS is both the tree
		/// name and the key LoadTree checks.
		/// </summary>
		public static string LOGGINGSETTINGS = (string)AssemblyStrings.UserInterface.ReportingSettings;
		public static string FILEOUTPUT = (string)AssemblyStrings.UserInterface.FileOutput;
		public static string EVENTOUTPUT = (string)AssemblyStrings.UserInterface.EventOutput;
		public static string GENERALSETTINGS = (string)AssemblyStrings.UserInterface.GeneralSettings;
		public static string LOGS = (string)AssemblyStrings.UserInterface.Logs;
		public static string AUDITS = (string)AssemblyStrings.UserInterface.AuditTrail;

		SystemAuditor m_auditor = SystemAuditor.GetInstance();

		private IDirectoryService      m_directoryService;
		private IMasterReporter		   m_agent;

		/// <summary>
		/// Holds the full bag from the last GetReporterProperties call; the per-output-type setter
		/// writes into this cached bag and sends all of it.
		/// </summary>
		private PropertyBag m_reporterPropertyBag;
		public ReporterManager()
		{
			FindDirectoryService();
			FindReporterService();

			// Only creates the tree here; Initialize adds the child nodes.
			CreateTree(LOGGINGSETTINGS);
		}
		/// <summary>
		/// A LoadTree failure is published at DEBUG level, and DataInitialized is still raised so
		/// listeners are not left waiting.
		/// </summary>
		public void Initialize()
		{
			try
			{
				LoadTree(LOGGINGSETTINGS);
			}
			catch(Exception err)
			{
				UIExceptionManager.PublishNow(this,err,err.Message, Level.DEBUG);
			}
			
			if (DataInitialized != null)
				DataInitialized();
		}
		public delegate void DataInitializedEventHandler();
		public event DataInitializedEventHandler DataInitialized;
		#region Properties
		public string FileOutputDirectory
		{
			get
			{
				// Returns an empty string when the agent call fails.
				string FileOutput = string.Empty;
				try
				{
					FileOutput = m_agent.FileOutputDirectory;
				}
				catch (Exception err)
				{
					UIExceptionManager.PublishNow(this, err);
					FileOutput = string.Empty;
				}

				return FileOutput;
			}
			set
			{
				try
				{
					m_agent.FileOutputDirectory = value;
				}
				catch (Exception err)
				{
					UIExceptionManager.PublishNow(this, err);
				}
			}
		}

		public string LogsRetentionTime
		{
			get
			{
				string RetentionTime = string.Empty;
				try
				{
					// The number becomes text for the UI; a retention time of 30 is returned as
					// "30".
					RetentionTime = m_agent.LoggingRetentionTime.ToString();
				}
				catch (Exception err)
				{
					UIExceptionManager.PublishNow(this, err);
					RetentionTime = string.Empty;
				}
				return RetentionTime;
			}
			set
			{
				try
				{
					// Text such as "abc" throws a FormatException, which is caught and published,
					// and the agent keeps its old value; a null string converts to 0.
					int retTime = Convert.ToInt32(value);
					m_agent.LoggingRetentionTime = retTime;
				}
				catch (Exception err)
				{
					UIExceptionManager.PublishNow(this, err);
				}
			}
		}

		/// <summary>
		/// Unlike the neighbouring properties, this one has no catch, so agent errors reach the
		/// caller.
		/// </summary>
		public int AuditsRetentionTime
		{
			get
			{
				return m_agent.AuditRetentionTime;
			}
			set
			{
				m_agent.AuditRetentionTime = value;
			}
		}

		public bool EnabledAudits
		{
			get
			{
				// The getter has no catch and passes errors on; only the setter catches them.
				return m_agent.AuditEnabled;
			}
			set
			{
				try
				{
					m_agent.AuditEnabled = value;
				}
				catch (Exception err)
				{
					UIExceptionManager.PublishNow(this, err);
				}
			}
		}

		public bool IsAdministrator
		{
			get
			{
				return m_agent.IsAdministrator;
			}
		}
		#endregion
		private void LoadTree(string treeName)
		{
			DataNode rootNode = GetTree(treeName);
			// Clearing first keeps a repeated Initialize from adding Logs and Audits twice.
			rootNode.Clear();
			// Only the logging settings tree gets children; any other name leaves its root empty.
			if (treeName == LOGGINGSETTINGS)
			{
                
				//Logging node
				DataNode loggingNode = new DataNode();
				loggingNode.NodeName = LOGS;

				
				loggingNode.Type = (int)NodeType.Logging;
				rootNode.AddChild(loggingNode);

				//Audits node
				loggingNode = new DataNode();
				loggingNode.NodeName = AUDITS;

				loggingNode.Type = (int)NodeType.Logging;
				rootNode.AddChild(loggingNode);
			}
		}

		/// <summary>
		/// FILEOUTPUT maps to "FileOutput" and EVENTLOGOUTPUT maps to "EventLogOutput_Master", and
		/// the sub-bag under that key is returned. Any other type leaves the key empty and returns
		/// the whole bag. Each call fetches the bag from the agent again and replaces the cache.
		/// Any exception gives null.
		/// </summary>
		public PropertyBag GetReporterProperties(ReporterConstants.OutputType outputType)
		{
			PropertyBag bag = null;
			string outputConfigName;
			try
			{
				outputConfigName = string.Empty;
				switch (outputType)
				{
					case ReporterConstants.OutputType.FILEOUTPUT:
						outputConfigName = "FileOutput";
						break;
					case ReporterConstants.OutputType.EVENTLOGOUTPUT:
						outputConfigName = "EventLogOutput_Master";
						break;
				}

				m_reporterPropertyBag = this.GetReporterProperties();
				if (outputConfigName != string.Empty)
				{
					bag = (PropertyBag)m_reporterPropertyBag[outputConfigName];
					return bag;
				}
				return m_reporterPropertyBag;
			}
			catch (Exception err)
			{
				UIExceptionManager.PublishNow(this, err, AssemblyStrings.Error.GettingReporterPropertiesFailed);
			}
			return null;
		}

		/// <summary>
		/// The cache must already be loaded by GetReporterProperties: the sub-bag is replaced in
		/// the cached full bag and the whole bag is sent. Output types without a key return false
		/// without contacting the agent. The failure keys are ignored, and an audit entry is
		/// written only when the agent reports success.
		/// </summary>
		public bool SetReporterProperties(ReporterConstants.OutputType outputType, PropertyBag bag)
		{
			bool bRet = false;
			try
			{
				string outputConfigName = string.Empty;

				switch (outputType)
				{
					case ReporterConstants.OutputType.FILEOUTPUT:
						outputConfigName = "FileOutput";
						break;
					case ReporterConstants.OutputType.EVENTLOGOUTPUT:
						outputConfigName = "EventLogOutput_Master";
						break;
				}


				if (outputConfigName != string.Empty)
				{
					m_reporterPropertyBag[outputConfigName] = bag;
					StringList failures = null;
					bRet = m_agent.SetProperties(m_reporterPropertyBag, out failures);
				}
			}
			catch (Exception err)
			{
				UIExceptionManager.PublishNow(this, err, AssemblyStrings.Error.SettingReporterPropertiesFailed);
			}
			if (bRet)
			{
				m_auditor.Audit(AssemblyStrings.Audit.ReporterPropertiesModified);
			}
			return bRet;
		}

		/// <summary>
		/// On failure the previous cached bag is returned, or null if none was ever loaded, because
		/// the field is left unchanged.
		/// </summary>
		public PropertyBag GetReporterProperties()
		{
			try
			{
				StringList keysToFilter = null;
				m_reporterPropertyBag = m_agent.GetProperties(keysToFilter);
			}
			catch(Exception err)
			{
				UIExceptionManager.PublishNow(this, err, AssemblyStrings.Error.GettingReporterPropertiesFailed);
			}
			return m_reporterPropertyBag;
		}

		/// <summary>
		/// Sends the bag as given, without updating m_reporterPropertyBag or writing an audit
		/// entry.
		/// </summary>
		public bool SetReporterProperties(PropertyBag bag)
		{
			bool result = false;
			StringList failureKeys = null;
			try
			{
				result = m_agent.SetProperties(bag, out failureKeys);
			}
			catch(Exception err)
			{
				UIExceptionManager.PublishNow(this,err, AssemblyStrings.Error.SettingReporterPropertiesFailed);
			}
			return result;
		}

		#region Discovery
		/// <summary>
		/// This method will look for a DirectoryService
		/// </summary>
		private void FindDirectoryService()
		{
			try
			{
				m_directoryService = (IDirectoryService) ServiceFactory.GetService(typeof(IDirectoryService),"DirectoryService",NextivaSDKConnector.NextivaSite);
			}		
			catch(Exception err)
			{
				UIExceptionManager.PublishNow(this,err,AssemblyStrings.Error.DiscoveryOfDirectoryServiceFailed);
			}
		}

		private void FindReporterService()
		{
			Profile reporterProfile = null;
			
			try
			{
				// The first endpoint of the directory's own profile is used as the query
				// destination. If there are no endpoints or no profile matches, m_agent is not
				// assigned.
				if(m_directoryService.Profile.Endpoints.Endpoint.Length > 0 )
				{
					Endpoint reporterEndpoint = m_directoryService.Profile.Endpoints.Endpoint[0];
					// Queries for agents in the fixed category identifier at that destination, and
					// the first profile returned is used.
					LinkedList list  = m_directoryService.Query(string.Format(ProfileQuery.QueryAgentCategoryEndpoint,"5284F2E1-5352-40ab-867D-46090E7E0297",reporterEndpoint.destination));
					if (list != null && list.Count > 0)
					{
						reporterProfile = (Profile)list[0];
						m_agent = (IMasterReporter)ServiceFactory.GetService(typeof(IMasterReporter), reporterProfile, NextivaSDKConnector.NextivaSite);
					}
				}
			}
			catch(Exception err)
			{
				UIExceptionManager.PublishNow(this,err,AssemblyStrings.Error.DiscoveryOfReporterServiceFailed);
			}
		}

		#endregion

		/// <summary>
		/// Walks the controls depth first and lets each IPropertyBagCompliant control save its
		/// value, visiting a parent before its children. Nothing runs unless both the bag and the
		/// collection are non-null.
		/// </summary>
		private void FillBag(ICollection collection, PropertyBag bag)
		{
			try
			{
				if (bag != null && collection != null)
				{
					// An item that is not a Control throws on this cast; the catch publishes the
					// error, and the walk stops there.
					foreach (Control control in collection)
					{
						if (control is IPropertyBagCompliant)
						{
							((IPropertyBagCompliant)control).SaveValue();
						}
						if (control.Controls.Count > 0)
						{
							FillBag(control.Controls, bag);
						}
					}
				}
			}
			catch (Exception err)
			{
				UIExceptionManager.PublishNow(this, err);
			}
		}

		public void ApplyChanges(ICollection collection, PropertyBag bag, ReporterConstants.OutputType type)
		{
			try
			{
				FillBag(collection, bag);
				// The enum's zero value selects the overload that sends the bag as a whole; any
				// other value sends it as that output type's sub-bag.
				if (type != default(ReporterConstants.OutputType))
				{
					this.SetReporterProperties(type, bag);
				}
				else
				{
					this.SetReporterProperties(bag);
				}
			}
			catch (Exception err)
			{
				UIExceptionManager.PublishNow(this, err);
			}
		}
	}
}
