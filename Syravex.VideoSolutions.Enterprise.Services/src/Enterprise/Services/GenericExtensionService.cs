/*
 * Loads every plug-in registered under the "GenericExtensionPlugin" type when the service
 * initializes, then lists their IDs as categories in the service profile before registering it.
 * The plug-ins are kept in a dictionary keyed by upper-cased plug-in ID, so ProcessCommand and
 * GetPluginInfo match IDs without regard to case. Events a plug-in raises are forwarded through a
 * static publisher, which Initialize creates before any plug-in loads. Every read or write of the
 * dictionary takes m_lockExtensions, but ProcessCommand calls the plug-in itself after releasing
 * the lock.
 */
namespace Syravex.VideoSolutions.Enterprise.Services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ServiceProcess;
    using System.Management;
    using Microsoft.Win32;
    using Syravex.VideoSolutions;
    using Syravex.VideoSolutions.Enterprise.Services.Common;
    using Syravex.VideoSolutions.Services.Common;
    using Syravex.VideoSolutions.ServiceSDK.ExtensionPlugins.Common;
    using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
    using Syravex.VideoSolutions.Diagnostics;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    /// <summary>
    /// Implementation of GenericExtensionServiceProcess
    /// </summary>
    internal class GenericExtensionService : Syravex.VideoSolutions.Service, IGenericExtensionService
    {
        #region Member variables

        /// <summary>
        /// Static, so it is shared by all instances of the service; it stays null until Initialize
        /// runs, and OnPlugInEvent depends on it.
        /// </summary>
        private static IGenericExtensionServiceEvents s_eventPublisher = null;
        private static IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private object m_lockExtensions = new object();
        /// <summary>
        /// Keys are upper-cased plug-in IDs. A second plug-in with the same ID makes Add throw, so
        /// that instance is never stored or initialized.
        /// </summary>
        private Dictionary<string, GenericExtensionPlugin> m_extensions = new Dictionary<string, GenericExtensionPlugin>();

        #endregion

        #region Service overrides

        /// <summary>
        /// Override Initialize event method
        /// </summary>
        /// <param name="parameters"></param>
        public override void Initialize(Hashtable parameters)
        {
            ConfigurationSettings cs = ConfigurationSettings.GetConfigurationSettings();
            Profile profile = this.Profile;

            // Appends the agent ID to the profile ID; for example, ID "X" with agent ID 5 becomes
            // "X_5".
            profile.UniqueId = profile.UniqueId + "_" + cs.AgentId;

            //Set the event publisher to set plugin broadcasted event; before the plugins load, as
            //a plugin may raise an event from its own Initialize.
            s_eventPublisher = EventInterfaceHelper.ImplementEventInterface<IGenericExtensionServiceEvents>(Syravex.Video.Data.SiteHelper.CreateMasterSite(), "GenericExtensionService");

            LoadPlugins();
            lock(m_lockExtensions)
            {
                // A plug-in whose creation or Add failed gets no category. One whose own
                // Initialize threw was already added before that call, so it still gets one.
                profile.Categories.Category = new Category[m_extensions.Count];
                int i = 0;
                foreach (string strName in m_extensions.Keys)
                {
                    profile.Categories.Category[i] = new Category();
                    profile.Categories.Category[i].name = strName.ToUpper();
                    i++;
                }
            }

            // The profile is registered only after every category has been filled in.
            Syravex.VideoSolutions.Services.ProfileManager.GetInstance().SetProfile(profile);
        }

        /// <summary>
        /// Load all plugins and run the initialize routine
        /// </summary>
        private void LoadPlugins()
        {
            s_logger.SystemLogger.Debug("Entering LoadPlugins");

            IDictionary plugins = Syravex.VideoSolutions.Services.PlugIns.PlugInFactory.GetPlugInFactory().GetPlugIns("GenericExtensionPlugin");
            
            lock(m_lockExtensions)
            {
                foreach (Syravex.VideoSolutions.Services.PlugIns.PlugInInfo pluginInfo in plugins.Values)
                {
                    try
                    {
                        // With an `as` cast, an instance of another type yields null. The next
                        // line then throws, and the catch below publishes that error.
                        GenericExtensionPlugin loader = Syravex.VideoSolutions.Services.PlugIns.PlugInFactory.GetPlugInFactory().CreateInstance("GenericExtensionPlugin", pluginInfo.PlugInAtt.Id) as GenericExtensionPlugin;
                        // The handler is attached before Initialize so that events raised during
                        // plug-in initialization are still forwarded.
                        loader.PluginEvent += new GenericExtentionEventHandler(OnPlugInEvent);
                        m_extensions.Add(pluginInfo.PlugInAtt.Id.ToUpper(), loader);
                        // This runs while the lock is held. An event raised here reaches
                        // OnPlugInEvent, which does not take the lock.
                        loader.Initialize();
                    }
                    catch (System.Exception ex)
                    {
                        ExceptionManager.PublishNow(ex, string.Format("There were problems loading the plugin {0}.", pluginInfo.PlugInAtt.Name));
                    }
                }
            }
        }

        #endregion

        #region Service private events

        /// <summary>
        /// Publish plugin event event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="_args"></param>
        private void OnPlugInEvent(object sender, GenericExtensionEventArgs _args)
        {
            GenericExtensionPlugin plugin = sender as GenericExtensionPlugin;

            if (plugin != null)
            {
                // Forwards the plug-in's ID as declared, not upper-cased, together with the event
                // message.
                s_eventPublisher.OnGenericExtensionPluginEvent(((Syravex.Vms.ServiceSDK.Common.IPlugIn)plugin).PlugInAtt.Id, _args.Message);
            }
        }

        #endregion

        #region IGenericExtensionService members

        /// <summary>
        /// Call Process Command on the plugin with the given plugin ID
        /// </summary>
        /// <param name="pluginID"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public string ProcessCommand(string pluginID, string message)
        {
            string strReturn = null;
            GenericExtensionPlugin plugIn = null;
            // Upper-casing matches the dictionary keys; for example, "abc" finds a plug-in
            // registered as "Abc". A null ID throws here.
            string id = pluginID.ToUpper();

            lock(m_lockExtensions)
            {
                if (m_extensions.ContainsKey(id))
                {
                    plugIn = m_extensions[id];
                }
                else
                {
                    s_logger.SystemLogger.Warn(string.Format("No Plugin found ({0})", pluginID));
                }
            }

            // The plug-in is called outside the lock, so a slow command does not block other
            // lookups.
            if (plugIn != null)
            {
                try
                {
                    strReturn = plugIn.ProcessCommand(message);
                }
                catch (Exception ex)
                {
                    ExceptionManager.PublishNow(ex, "GenericExtensionPlugIn.ProcessCommand(string message) failed.");
                }
            }

            // Null when no plug-in matches, when the plug-in throws, or when it returns null
            // itself.
            return strReturn;
        }

        /// <summary>
        /// Returns a list of all loaded plugins
        /// </summary>
        /// <returns></returns>
        public List<GenericExtensionPluginInfo> GetAllPluginsInfo()
        {
            List<GenericExtensionPluginInfo> infoList = new List<GenericExtensionPluginInfo>();

            lock(m_lockExtensions)
            {
                foreach (Syravex.Vms.ServiceSDK.Common.IPlugIn plugin in m_extensions.Values)
                {
                    infoList.Add(new GenericExtensionPluginInfo(plugin.PlugInAtt.Id,
                        plugin.PlugInAtt.Name,
                        plugin.PlugInAtt.Description));
                }
            }
            // The list is a new copy built under the lock, so the caller can change it without
            // touching the dictionary.
            return infoList;
        }

        /// <summary>
        /// Return plugin info based on pluginID (could be null if plugin could not be found)
        /// </summary>
        /// <param name="pluginID"></param>
        /// <returns></returns>
        public GenericExtensionPluginInfo GetPluginInfo(string pluginID)
        {
            GenericExtensionPluginInfo info = null;
            string id = pluginID.ToUpper();

            lock(m_lockExtensions)
            {
                if (m_extensions.ContainsKey(id))
                {
                    Syravex.Vms.ServiceSDK.Common.IPlugIn plugin = (Syravex.Vms.ServiceSDK.Common.IPlugIn)m_extensions[id];

                    info = new GenericExtensionPluginInfo(plugin.PlugInAtt.Id,
                        plugin.PlugInAtt.Name,
                        plugin.PlugInAtt.Description);
                }
            }

            // Null when no loaded plug-in has this ID in any casing.
            return info;
        }
        #endregion
    }

}
