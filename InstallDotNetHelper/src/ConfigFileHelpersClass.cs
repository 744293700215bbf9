using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Configuration;

namespace InstallDotNetHelper
{
  public interface ConfigFileHelpers
  {
      bool GetConfigurationsAppSettings(string filename, string KeyToFind, ref string ReturnValue);
      bool UpdateConfigurationsAppSettings(string filename, string KeyToFind, string KeyValue);
      bool GetMSSAgentConfig(string filename, ref string MSSName, ref string SiteDNSIP, ref string SitePort);
      bool GetAgentConfig(string filename, ref string ClientPort, ref string WSPort, ref string WSHost);
      bool MergeProcessConfigFiles(string cleanConfigFilename, string upgradeConfigFilename);
      bool MergeAdbridgeFile(string cleanConfigFilename, string upgradeConfigFilename);
      bool MergeReviewPreferences(string cleanConfigFilename, string upgradeConfigFilename);
    bool RemoveMenuItem(string filename, string MenuItemName);
    bool UpdateMSSAgentConfig(string filename,string connectionString, string MSSName, string SiteDNSIP, string SitePort, string address);
    bool UpdateAgentConfig(string filename, string ClientPort, string WSPort, string WSHost);
    bool UpdateWebXml(string filename, string param_name,string param_value);
    bool ReadWebXml(string filename, string param_name,ref string param_value);
    bool UpdateXmlNodeValue(string filename, string xpath, string namespace_str, string namespace_id, string value);
    bool ReadNodeValue(string filename, string xpath, string namespace_str, string namespace_id, ref string value);
    bool MergeConfigFiles(string cleanConfigFilename, string upgradeConfigFilename);
  }

  [Guid("CF6C7BBB-F7B6-4349-85FA-5638CF334F98")]
  [ComVisible(true)]
  public class ConfigFileHelpersClass : ConfigFileHelpers
  {
        #region Constants
        private const string XPathAgent = "agent";
        private const string XPathAgentServices = "agent/services";

        private const string XPathAdaptors = "agent/services/adaptors";
        private const string XPathAdaptor = "agent/services/adaptors/adaptor";
        private const string XPathAdaptorFromName = "agent/services/adaptors/adaptor[@name='{0}']";
        private const string XPathWellKnownSSA = "agent/services/wellknown[@profileFilename='CompassSSA.xml']";
        private const string NameAttribute = "name";

        private const string XPathProcess = "processManagement/process";
        private const string launchOnStartupAttribute = "launchOnStartup";
        private const string monitorProcessAttribute = "monitorProcess";
        private const string XPathProcessFromName = "processManagement/process[@name='{0}']";

        private const string XPathDynamicMenus = "configuration/system.data/DynamicMenu";
        private const string XPathDynamicMenu = "configuration/system.data/DynamicMenu/menuItem";
        private const string XPathDynamicMenuFromText = "configuration/system.data/DynamicMenu/menuItem[@text='{0}']";
        private const string TextAttribute = "text";

        private const string XPathappSetting = "configuration/appSettings";
        private const string XPathappSettingadd = "configuration/appSettings/add";
        private const string XPathAppSettingFromKey = "configuration/appSettings/add[@key='{0}']";
        
        private const string XPathServices = "configuration/system.serviceModel/services";
        private const string keyAttribute = "key";
        private const string valueAttribute = "value";
        private const string addressAttribute = "address";

        private const string XPathClientSDKServices = "configuration/system.serviceModel/services";
        private const string baseAddressAttribute = "baseAddress";
        private const string xPathBaseAddresses = "host/baseAddresses/add";

		 private const string XPathWebApp = "web-app/context-param[1]";
        private const string ParamAttribute = "context-param";

        public static readonly string IdAttribute = "unique.id";
        #endregion

        #region Properties
        /// <summary>
        /// Loads an XML file and, because Load either succeeds or throws, never returns null; the
        /// null checks made by callers therefore never take their early return.
        /// </summary>
        private static XmlDocument CreateXmlDocument(string path)
        {
            XmlDocument document = new XmlDocument();

            // Up to eleven load attempts, each IOException followed by a 100 ms pause, so a file
            // briefly locked by another process can still be read; after the last failure the
            // IOException is rethrown. Parse errors are not retried and reach the caller
            // unchanged.
            int retries = 10;
            do
            {
                try
                {
                    document.Load(path);
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                    // The check runs after the sleep, so the final failure still waits 100 ms
                    // before it is rethrown.
                    if (retries == 0)
                        throw;
                    continue;
                }
                break;
            } while (retries-- > 0);

            return document;
        }
        #endregion

        #region Methods 
        /// <summary>
        /// Writes the document back to the same path, replacing the file's contents.
        /// </summary>
        public void Save(XmlDocument configDocument, string path)
        {
            // Six save attempts with a 100 ms pause after each IOException; the last IOException
            // is rethrown to the caller.
            int retries = 5;
            do
            {
                try
                {
                    // The read-only attribute is cleared before every write so that an installed
                    // file marked read-only can be overwritten; if the file does not exist, this
                    // throws FileNotFoundException, an IOException, so the retry loop runs out and
                    // then rethrows it.
                    File.SetAttributes(path, FileAttributes.Normal);
                    configDocument.Save(path);
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                    if (retries == 0)
                        throw;
                    continue;
                }
                break;
            } while (retries-- > 0);
        }

        /// <summary>
        /// Public interface for merging two config files
        /// </summary>
        /// <param name="cleanConfigFilename"></param>
        /// <param name="upgradeConfigFilename"></param>
        /// <returns></returns>  
        public bool MergeConfigFiles(string cleanConfigFilename, string upgradeConfigFilename)
        {
            // The clean file is the one written back; the upgrade file is only read and is removed
            // after the merge.
            XmlDocument cleanConfigDoc = CreateXmlDocument(cleanConfigFilename);
            if (cleanConfigDoc == null)
                return false;
            bool modified = false;
            // Open the upgrade configuration file
            if (File.Exists(upgradeConfigFilename))
            {
                XmlDocument upgradeConfigDoc = CreateXmlDocument(upgradeConfigFilename);
                try
                {
                    // The old (upgrade) document is the source and the clean document is the
                    // destination, so only the clean file takes new content.
                    modified = MergeConfig(upgradeConfigDoc, cleanConfigDoc);
                    // Save the new config file:
                    if (modified)
                        Save(cleanConfigDoc, cleanConfigFilename);
                    // We've done the upgrade successfully rename file ( or remove the old upgrade)
                    File.Delete(upgradeConfigFilename);
                }
                catch (Exception)
                {
                    throw;
                }

                return modified;
            }
            else
                return false;
        }


        /// <summary>
        ///   Merge upgraded adaptors with new config
        /// </summary>
        /// <param name = "sourceDoc">Xml document of old configuration to upgrade </param>
        /// <param name = "destinationDoc">   Xml document of clean configuration </param>
        /// <returns></returns>
        private bool MergeConfig(XmlDocument sourceDoc, XmlDocument destinationDoc)
        {
            bool changed = false;
            // First, we update the adaptors

            // we don't have the name of the X request, will upgrade the whole adaptor section.
            XmlNodeList sourceAdaptors = sourceDoc.SelectNodes(XPathAdaptor);
            // SelectNodes returns an empty list rather than null when nothing matches, so a file
            // without adaptors simply skips the loop.
            if (sourceAdaptors == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing adaptor section in vvs.config");
            
            XmlNode destinationAdaptors = destinationDoc.SelectSingleNode(XPathAdaptors);
            // this xmlnode contains the list of adaptors
            // for each adaptor in the source file
            foreach (XmlNode sourceAdaptor in sourceAdaptors)
            {
                // Every source adaptor must carry a name attribute, or this throws. The name is
                // placed inside single quotes in the XPath, so a name that contains a quote makes
                // the expression invalid.
                XmlNode destinationAdaptor = destinationDoc.SelectSingleNode(string.Format(XPathAdaptorFromName, sourceAdaptor.Attributes[NameAttribute].Value));
                if (destinationAdaptor == null)
                {
                    // We have a new X protocol we should add to our list
                    XmlNode temp = destinationDoc.ImportNode(sourceAdaptor, true);
                    // We don't see to have the X adaptor, need to add the whole Xml node
                    destinationAdaptors.AppendChild(temp);
                    changed = true;
                }
            }

            // Then we update the agent element id
            XmlNode destinationAgent = destinationDoc.SelectSingleNode(XPathAgent);
            if (destinationAgent == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing Agent section in vvs.config");
                
            // An id that is present but empty counts as missing; an id that is already non-empty
            // is never overwritten.
            if (destinationAgent.Attributes[IdAttribute] == null || destinationAgent.Attributes[IdAttribute].Value.Length == 0)
            {
                // the clean file has no unique id yet: take the one of the old file
                if (destinationAgent.Attributes[IdAttribute] == null)
                {
                    XmlAttribute idAtt = destinationDoc.CreateAttribute(IdAttribute);
                    destinationAgent.Attributes.Append(idAtt);
                }
                // This assumes the old file has an agent element with the id attribute; otherwise
                // it throws a NullReferenceException.
                XmlNode sourceAgent = sourceDoc.SelectSingleNode(XPathAgent);
                string idValue = sourceAgent.Attributes[IdAttribute].Value;
                destinationAgent.Attributes[IdAttribute].Value = idValue;
                changed = true;
            }

            // next, we update the SSA profile.
            XmlNode sourceWellKnownSSA = sourceDoc.SelectSingleNode(XPathWellKnownSSA);
            if (sourceWellKnownSSA != null)
            {
                XmlNode destinationWellKnownSSA = destinationDoc.SelectSingleNode(XPathWellKnownSSA);
                if (destinationWellKnownSSA == null)
                {
                    // the clean file doesn't have a service profile: let's add one 
                    XmlNode services = destinationDoc.SelectSingleNode(XPathAgentServices);
                    // With no services element in the clean file, the profile is quietly skipped
                    // instead of raising an error.
                    if (services != null)
                    {
                        XmlNode temp = destinationDoc.ImportNode(sourceWellKnownSSA, true);
                        services.AppendChild(temp);
                        changed = true;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Public interface for merging two ProcessManager.config files
        /// </summary>
        /// <param name="cleanConfigFilename"></param>
        /// <param name="upgradeConfigFilename"></param>
        /// <returns></returns>  
        public bool MergeProcessConfigFiles(string cleanConfigFilename, string upgradeConfigFilename)
        {
            var cleanConfigDoc = CreateXmlDocument(cleanConfigFilename);
            if (cleanConfigDoc == null)
                return false;

            bool modified = false;
            // Open the upgrade configuration file
            if (File.Exists(upgradeConfigFilename))
            {
                XmlDocument upgradeConfigDoc = CreateXmlDocument(upgradeConfigFilename);
                try
                {
                    modified = MergeProcessConfig(upgradeConfigDoc, cleanConfigDoc);
                    // Save the new config file:
                    if (modified)
                        Save(cleanConfigDoc, cleanConfigFilename);
                    // We've done the upgrade successfully rename file ( or remove the old upgrade)
                    File.Delete(upgradeConfigFilename);
                }
                catch (Exception)
                {
                    throw;
                }

                return modified;
            }
            else
                return false;
        }

        /// <summary>
        ///   Merge upgraded  process with new config
        /// </summary>
        /// <param name = "sourceDoc">Xml document of old configuration to upgrade </param>
        /// <param name = "destinationDoc">   Xml document of clean configuration </param>
        /// <returns></returns>
        private bool MergeProcessConfig(XmlDocument sourceDoc, XmlDocument destinationDoc)
        {
            bool changed = false;

            var sourceProcessNodes = sourceDoc.SelectNodes(XPathProcess);
            if (sourceProcessNodes == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing Process in ProcessManagement section in ProcessManager.config");

            foreach (XmlNode sourceProcessNode in sourceProcessNodes)
            {
                // Every source process must have a name attribute, or this throws.
                XmlNode destinationProcessNode = destinationDoc.SelectSingleNode(string.Format(XPathProcessFromName, sourceProcessNode.Attributes[NameAttribute].Value));
                //  store the update value for launchOnStartup and monitorProcessProcess
                if (destinationProcessNode != null && destinationProcessNode.Attributes[NameAttribute] != null && destinationProcessNode.Attributes[NameAttribute].Value == "ADBridgeService")
                {
                    if (destinationProcessNode.Attributes[launchOnStartupAttribute] != null && sourceProcessNode.Attributes[launchOnStartupAttribute] != null)
                    {
                        string value = sourceProcessNode.Attributes[launchOnStartupAttribute].Value;
                        destinationProcessNode.Attributes[launchOnStartupAttribute].Value = value;
                        // changed is set even when the copied value matches the current one, so
                        // the file is saved anyway.
                        changed = true;
                    }

                    if (destinationProcessNode.Attributes[monitorProcessAttribute] != null && sourceProcessNode.Attributes[monitorProcessAttribute] != null)
                    {
                        string value = sourceProcessNode.Attributes[monitorProcessAttribute].Value;
                        destinationProcessNode.Attributes[monitorProcessAttribute].Value = value;
                        changed = true;
                    }
                    // The loop stops at the first source process that matches ADBridgeService; any
                    // later processes are not examined.
                    break;
                }
            }
            return changed;
        }




        /// <summary>
        /// Public interface for merging two DataMng-nextiva_vms.config
        /// </summary>
        /// <param name="cleanConfigFilename"></param>
        /// <param name="upgradeConfigFilename"></param>
        /// <returns></returns>  
        public bool MergeAdbridgeFile(string cleanConfigFilename, string upgradeConfigFilename)
        {
            var cleanConfigDoc = CreateXmlDocument(cleanConfigFilename);
            if (cleanConfigDoc == null)
                return false;

            bool modified = false;
            // Open the upgrade configuration file
            if (File.Exists(upgradeConfigFilename))
            {
                XmlDocument upgradeConfigDoc = CreateXmlDocument(upgradeConfigFilename);
                try
                {
                    modified = MergeADBridgeConfig(upgradeConfigDoc, cleanConfigDoc);
                    // Save the new config file:
                    if (modified)
                        Save(cleanConfigDoc, cleanConfigFilename);
                    // We've done the upgrade successfully rename file ( or remove the old upgrade)
                    File.Delete(upgradeConfigFilename);
                }
                catch (Exception)
                {
                    throw;
                }

                return modified;
            }
            else
                return false;
        }
        /// <summary>
        ///   Merge upgraded  ADBrige file with new config
        /// </summary>
        /// <param name = "sourceDoc">Xml document of old configuration to upgrade </param>
        /// <param name = "destinationDoc">   Xml document of clean configuration </param>
        /// <returns></returns>
        private bool MergeADBridgeConfig(XmlDocument sourceDoc, XmlDocument destinationDoc)
        {
            bool changed = false;
            // First, we update the appSettings keys
            XmlNodeList sourceadd = sourceDoc.SelectNodes(XPathappSettingadd);
            if (sourceadd == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing Appsettings section in file.config.upgrade");
            XmlNode destinationadd = destinationDoc.SelectSingleNode(XPathappSetting);
            // this xmlnode contains the list of settings
            // for each setting in the source file
            foreach (XmlNode sourceNode in sourceadd)
            {
                // Comment and text nodes are never returned by this XPath, since it selects only
                // add elements, so Attributes is not null here.
                if (sourceNode.Attributes != null)
                {
                    string keyid = string.Format(XPathAppSettingFromKey,sourceNode.Attributes[keyAttribute].Value);
                    // The key attribute is read here before the null checks below, so an add
                    // element without a key throws at this point rather than being skipped.
                    XmlNode destinationNode = destinationDoc.SelectSingleNode(string.Format(XPathAppSettingFromKey, sourceNode.Attributes[keyAttribute].Value));
                    if (destinationNode == null)
                    {
                        if (sourceNode.Attributes[keyAttribute] != null)
                        {
                            // We have a new X key we should add to our list
                            XmlNode temp = destinationDoc.ImportNode(sourceNode, true);
                            // We don't see to have the X setting, need to add the whole Xml node
                            destinationadd.AppendChild(temp);
                            changed = true;
                        }
                    }
                    else
                    {
                        //update the value
                        if (sourceNode.Attributes[keyAttribute] != null)
                        {
                            // This assumes both entries carry a value attribute. The value is
                            // copied even when it is the same, and changed is still set.
                            string value = sourceNode.Attributes[valueAttribute].Value;
                            destinationNode.Attributes[valueAttribute].Value = value;
                            changed = true;
                        }
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// Public interface for merging two PreferenceFile.xml
        /// </summary>
        /// <param name="cleanConfigFilename"></param>
        /// <param name="upgradeConfigFilename"></param>
        /// <returns></returns>  
        public bool MergeReviewPreferences(string cleanConfigFilename, string upgradeConfigFilename)
        {
            var cleanConfigDoc = CreateXmlDocument(cleanConfigFilename);
            if (cleanConfigDoc == null)
                return false;

            bool modified = false;
            // Open the upgrade configuration file
            if (File.Exists(upgradeConfigFilename))
            {
                XmlDocument upgradeConfigDoc = CreateXmlDocument(upgradeConfigFilename);
                try
                {
                    modified = MergePreferences(upgradeConfigDoc, cleanConfigDoc);
                    // Save the new config file:
                    if (modified)
                        Save(cleanConfigDoc, cleanConfigFilename);
                    // We've done the upgrade successfully rename file ( or remove the old upgrade)
                    File.Delete(upgradeConfigFilename);
                }
                catch (Exception)
                {
                    throw;
                }

                return modified;
            }
            else
                return false;
        }

        /// <summary>
        ///   Merge upgraded Preferences file with new config
        /// </summary>
        /// <param name = "sourceDoc">Xml document of old configuration to upgrade </param>
        /// <param name = "destinationDoc">   Xml document of clean configuration </param>
        /// <returns></returns>
        private bool MergePreferences(XmlDocument sourceDoc, XmlDocument destinationDoc)
        {
            bool changed = false;
            // First, we update the menu

            XmlNodeList sourceMenu = sourceDoc.SelectNodes(XPathDynamicMenu);
            if (sourceMenu == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing DynamicMenu section in AdditionalPreferences.xml");
            
            XmlNode destinationMenus = destinationDoc.SelectSingleNode(XPathDynamicMenus);
            // this xmlnode contains the list of menu items
            // for each menu item in the source file
            foreach (XmlNode sourceNode in sourceMenu)
            {
                // Items without a text attribute are skipped because they cannot be matched.
                if (sourceNode.Attributes[TextAttribute] != null)
                {
                    // The text goes into single quotes in the XPath, so text that contains an
                    // apostrophe makes this throw.
                    XmlNode destinationNode = destinationDoc.SelectSingleNode(string.Format(XPathDynamicMenuFromText, sourceNode.Attributes[TextAttribute].Value));
                    if (destinationNode == null)
                    {
                        // We have a new X menu item we should add to our list
                        XmlNode temp = destinationDoc.ImportNode(sourceNode, true);
                        // need to add the whole Xml node
                        destinationMenus.AppendChild(temp);
                        changed = true;
                    }
                }
            }
            return changed;
        }
        
        /// <summary>
        /// Public interface for removing a Menu Item from a PreferenceFile.xml 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="MenuItemName"></param>
        /// <returns></returns>  
        public bool RemoveMenuItem(string filename,string MenuItemName)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (RemoveMenuItemNode(doc,MenuItemName))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }

        private bool RemoveMenuItemNode(XmlDocument sourceDoc, string MenuItemName)
        {
            bool changed = false;
            //First, we update the menu
            XmlNode DynamicMenusNode = sourceDoc.SelectSingleNode(XPathDynamicMenus);
            // Only the first item whose text matches is removed; any duplicates stay.
            XmlNode MenuItemNode = sourceDoc.SelectSingleNode(string.Format(XPathDynamicMenuFromText, MenuItemName));
            if (MenuItemNode != null)
            {
                // This assumes the item is a direct child of the DynamicMenu found above. With
                // several DynamicMenu elements, the match could sit under another one and
                // RemoveChild would throw.
                DynamicMenusNode.RemoveChild(MenuItemNode);
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Public interface for removing an Adaptor 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="adaptorName"></param>
        /// <returns></returns>  
        public bool RemoveAdaptor(string filename, string adaptorName)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (RemoveNode(doc,adaptorName))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }


        private bool RemoveNode(XmlDocument sourceDoc, string adaptorName)
        {
            bool changed = false;
            //First, we update the adaptors
            XmlNode AdaptorsNode = sourceDoc.SelectSingleNode(XPathAdaptors);
            XmlNode AdaptorNode = sourceDoc.SelectSingleNode(string.Format(XPathAdaptorFromName, adaptorName));
            if (AdaptorNode != null)
            {
                // The same assumption applies: the matched adaptor must be a direct child of the
                // first adaptors element.
                AdaptorsNode.RemoveChild(AdaptorNode);
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Public interface for adding an Adaptor 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="adaptorName"></param>
        /// <returns></returns>  
        public bool AddAdaptor(string filename, string adaptorName, string GeneratorName)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (AddNode(doc,adaptorName,GeneratorName))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }

        private bool AddNode(XmlDocument sourceDoc, string adaptorName, string generatorName)
        {
            bool changed = false;
            //First, we update the adaptors
            XmlNode AdaptorsNode = sourceDoc.SelectSingleNode(XPathAdaptors);
            XmlNode AdaptorNode = sourceDoc.SelectSingleNode(string.Format(XPathAdaptorFromName, adaptorName));
            if (AdaptorNode == null)
            {
                // The new element is built in no namespace, as <adaptor name="..."><generator
                // name="..."/></adaptor>.
                XmlElement adaptor = sourceDoc.CreateElement("adaptor");
                XmlAttribute att = sourceDoc.CreateAttribute("name");
                att.Value = adaptorName;
                adaptor.Attributes.Append(att);
                XmlElement generator = sourceDoc.CreateElement("generator");
                att = sourceDoc.CreateAttribute("name");
                att.Value = generatorName;
                generator.Attributes.Append(att);
                adaptor.AppendChild(generator);
                // If the file has no adaptors element, this throws.
                AdaptorsNode.AppendChild(adaptor);
                changed = true;
            }
            return changed;
        }


        /// <summary>
        /// Public interface to update MSS Agent Config settings
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="connectionString"></param>
        /// <param name="MSSName"></param>
        /// <param name="SiteDNSIP"></param>
        /// <param name="SitePort"></param>
        /// <param name="address"></param>
        /// <returns></returns>  
        public bool UpdateMSSAgentConfig(string filename, string connectionString, string MSSName, string SiteDNSIP, string SitePort, string address)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (UpdateMSSAgent(doc,connectionString, MSSName, SiteDNSIP, SitePort, address))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }


        /// <summary>
        /// Sets four known appSettings keys and every address attribute under the named service.
        /// Keys that are absent are not added.
        /// </summary>
        private bool UpdateMSSAgent(XmlDocument sourceDoc, string connectionString, string MSSName, string SiteDNSIP, string SitePort, string address)
        {
            bool changed = false;

            // Get Updated Appsettings Values
            XmlNode destinationAppsettings = sourceDoc.SelectSingleNode(XPathappSetting);
            if (destinationAppsettings == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing AppSettings section in MSS.Agent.config");
            
            foreach(XmlNode childNode in destinationAppsettings)
            {
                if (childNode.Attributes != null)
                {
                    // Every element under appSettings must have a key attribute, or this throws;
                    // the null check that follows never fails because Value has already been read.
                    string attributeValue = childNode.Attributes[keyAttribute].Value.ToString();
                    if ( attributeValue != null && attributeValue == "connectionString_ADO")
                    {
                        childNode.Attributes[valueAttribute].Value = connectionString;
                        changed = true;
                    }
                    if ( attributeValue != null && attributeValue == "MSSName")
                    {
                        childNode.Attributes[valueAttribute].Value = MSSName;
                        changed = true;
                    }
                    if ( attributeValue != null && attributeValue == "SiteDNSIP")
                    {
                        childNode.Attributes[valueAttribute].Value = SiteDNSIP;
                        changed = true;
                    }
                    if ( attributeValue != null && attributeValue == "SitePort")
                    {
                        childNode.Attributes[valueAttribute].Value = SitePort;
                        changed = true;
                    }
                }
            }
            // Get updated MSSAgent Address
            XmlNode servicesNode = sourceDoc.SelectSingleNode(XPathServices);
            if (servicesNode == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing services section in MSS.Agent.config");
            
             foreach(XmlNode child in servicesNode)
            {
                // Every element under services must have a name attribute. Only direct children of
                // the matching service are checked for an address, such as its endpoint elements.
                if ( child.Attributes != null && child.Attributes[NameAttribute].Value == "Syravex.VideoSolutions.MSS.Services.MultiSiteAdministrationService" )
                {
                    XmlNodeList nodes = child.ChildNodes;
                    foreach(XmlNode n1 in nodes)
                    {
                        if ( n1.Attributes != null && n1.Attributes[addressAttribute] != null )
                        {
                            n1.Attributes[addressAttribute].Value = address;
                            changed = true;
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Public interface to get MSS settings from config file (MSS.Agent.config)
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="MSSName"></param>
        /// <param name="SiteDNSIP"></param>
        /// <param name="SitePort"></param>
        /// <returns></returns>   
        public bool GetMSSAgentConfig(string filename, ref string MSSName, ref string SiteDNSIP, ref string SitePort)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);

            // Get Updated Appsettings Values
            XmlNode Appsettings = doc.SelectSingleNode(XPathappSetting);
            if (Appsettings == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing AppSettings section in MSS.Agent.config");
            
            foreach(XmlNode childNode in Appsettings)
            {
                if (childNode.Attributes != null)
                {
                    string attributeValue = childNode.Attributes[keyAttribute].Value.ToString();
                    if ( attributeValue != null && attributeValue == "MSSName")
                    {
                        MSSName = childNode.Attributes[valueAttribute].Value;
                        changed = true;
                    }
                    if ( attributeValue != null && attributeValue == "SiteDNSIP")
                    {
                        SiteDNSIP = childNode.Attributes[valueAttribute].Value;
                        changed = true;
                    }
                    if ( attributeValue != null && attributeValue == "SitePort")
                    {
                        SitePort = childNode.Attributes[valueAttribute].Value;
                        changed = true;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Public interface to Update appSettings section within any config file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="KeyToFind"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns> 
        public bool UpdateConfigurationsAppSettings(string filename, string KeyToFind, string KeyValue)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (UpdateAppSettings(doc,KeyToFind, KeyValue))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Takes a source Xml node file and determines if needs to update destination file
        /// </summary>
        /// <param name="sourceDoc"></param>
        /// <param name="KeyToFind"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        private bool UpdateAppSettings(XmlDocument sourceDoc, string KeyToFind, string KeyValue)
        {
            bool changed = false;

            // Get Updated Appsettings Values
            XmlNode destinationAppsettings = sourceDoc.SelectSingleNode(XPathappSetting);
            if (destinationAppsettings == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing AppSettings section in MSS.Agent.config");
            
            // Iterating the appSettings children also reaches clear or remove elements; one
            // without a key attribute throws.
            foreach(XmlNode childNode in destinationAppsettings)
            {
                if (childNode.Attributes != null)
                {
                    string attributeValue = childNode.Attributes[keyAttribute].Value.ToString();
                    if (attributeValue != null && attributeValue == KeyToFind)
                    {
                        childNode.Attributes[valueAttribute].Value = KeyValue;
                        changed = true;
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// Public interface to read a value from the appSettings section of a config file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="KeyToFind"></param>
        /// <param name="ReturnValue"></param>
        /// <returns></returns>
        public bool GetConfigurationsAppSettings(string filename, string KeyToFind, ref string ReturnValue)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            
            // Get Updated Appsettings Values
            XmlNode destinationAppsettings = doc.SelectSingleNode(XPathappSetting);
            if (destinationAppsettings == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing AppSettings section in file");
            
            foreach(XmlNode childNode in destinationAppsettings)
            {
                if (childNode.Attributes != null)
                {
                    string attributeValue = childNode.Attributes[keyAttribute].Value.ToString();
                    if (attributeValue != null && attributeValue == KeyToFind)
                    {
                        ReturnValue = childNode.Attributes[valueAttribute].Value;
                        changed = true;
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// Public interface to Update VVS Agent Config settings
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="ClientPort"></param>
        /// <param name="WSPort"></param>
        /// <param name="WSHost"></param>
        /// <returns></returns>
        public bool UpdateAgentConfig(string filename, string ClientPort, string WSPort, string WSHost)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (UpdateAgent(doc, ClientPort, WSPort, WSHost))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Takes a source Xml node file and determines if needs to update destination file
        /// </summary>
        /// <param name="sourceDoc"></param>
        /// <param name="ClientPort"></param>
        /// <param name="WSPort"></param>
        /// <param name="WSHost"></param>
        /// <returns></returns>
        private bool UpdateAgent(XmlDocument sourceDoc, string ClientPort, string WSPort, string WSHost)
        {
            bool changed = false;
            XmlNode destinationAppsettings = sourceDoc.SelectSingleNode(XPathClientSDKServices);
            if (destinationAppsettings == null)
                return changed;
            
            foreach (XmlNode childNode in destinationAppsettings)
            {
                if (childNode.Attributes != null)
                {
                    string attributeValue = childNode.Attributes[NameAttribute].Value.ToString();
                    if (attributeValue != null &&
                        (attributeValue == "ClientSDKServices" ||
                        attributeValue == "ServerInformationService" ||
                        attributeValue == "NextivaWS.Service"))
                    {
                        XmlNodeList baseAddresses = childNode.SelectNodes(xPathBaseAddresses);
                        if (baseAddresses == null)
                            throw new System.Configuration.ConfigurationErrorsException("Missing baseAddresses section in VVS.Agent.exe.config");
                        
                        foreach (XmlNode baseAddr in baseAddresses)
                        {
                            if (baseAddr != null)
                            {
                                // Every add element under baseAddresses must carry a baseAddress
                                // attribute, and that value must be an absolute URI, or this
                                // throws.
                                string url = baseAddr.Attributes[baseAddressAttribute].Value.ToString();
                                // need to break it down as an url
                                Uri readUrl = new Uri(url);

                                if (attributeValue == "NextivaWS.Service")
                                {
                                    // replace the port
                                    baseAddr.Attributes[baseAddressAttribute].Value = url.Replace(readUrl.Port.ToString(), WSPort);
                                    // replace the initial host
                                    url = baseAddr.Attributes[baseAddressAttribute].Value.ToString();
                                    // The host is replaced the same way, as text, on the string
                                    // that already has the new port; readUrl still holds the
                                    // original host.
                                    baseAddr.Attributes[baseAddressAttribute].Value = url.Replace(readUrl.Host.ToString(), WSHost);
                                }
                                else
                                {
                                    baseAddr.Attributes[baseAddressAttribute].Value = url.Replace(readUrl.Port.ToString(), ClientPort);         
                                }
                                changed = true;
                                // Only the first base address of each service is changed.
                                break;
                            }
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Public interface to read VVS Agent Config settings
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="ClientPort"></param>
        /// <param name="WSPort"></param>
        /// <param name="WSHost"></param>

        public bool GetAgentConfig(string filename, ref string ClientPort, ref string WSPort, ref string WSHost)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);

            XmlNode destinationAppsettings = doc.SelectSingleNode(XPathClientSDKServices);
            if (destinationAppsettings == null)
                throw new System.Configuration.ConfigurationErrorsException("Missing Services section in VVS.Agent.exe.config");
            
            foreach (XmlNode childNode in destinationAppsettings)
            {
                if (childNode.Attributes != null)
                {
                    string attributeValue = childNode.Attributes[NameAttribute].Value.ToString();
                    if (attributeValue != null &&
                        (attributeValue == "ClientSDKServices" ||
                        attributeValue == "NextivaWS.Service"))
                    {
                        XmlNodeList baseAddresses = childNode.SelectNodes(xPathBaseAddresses);
                        if (baseAddresses == null)
                            throw new System.Configuration.ConfigurationErrorsException("Missing baseAddresses section in VVS.Agent.exe.config");
                        
                        foreach (XmlNode baseAddr in baseAddresses)
                        {
                            if (baseAddr != null)
                            {
                                // The same rule applies here: the attribute must exist and hold an
                                // absolute URI, or this throws.
                                string url = baseAddr.Attributes[baseAddressAttribute].Value.ToString();
                                // need to break it down as an url
                                Uri readUrl = new Uri(url);

                                if (attributeValue == "ClientSDKServices")
                                {
                                    ClientPort = readUrl.Port.ToString();
                                }
                                else
                                {
                                    WSPort = readUrl.Port.ToString();
                                    WSHost = readUrl.Host.ToString();
                                }
                                changed = true;
                                break;
                            }
                        }
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// Public interface to update Web.xml Param values
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="param_name"></param>
        /// <param name="param_value"></param>
        /// <returns></returns> 
        public bool UpdateWebXml(string filename, string param_name, string param_value)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (UpdateWeb(doc, param_name, param_value))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
        }
 
        /// <summary>
        /// Takes a source Xml node file and determines if needs to update destination file
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="param_name"></param>
        /// <param name="param_value"></param>
        /// <returns></returns>

        private bool UpdateWeb(XmlDocument xmlDoc, string param_name, string param_value)
        {
            bool changed = false;

            // default namespace
            const String xmlns = "http://java.sun.com/xml/ns/javaee";

            // compose XPath that finds the "param-value" element having a sibling "param-name" element whose value is param_name
            string expressionWhole = "je:web-app/je:context-param[je:param-name=\"" + param_name + "\"]/je:param-value";

            // The prefix is needed because XPath 1.0 cannot match elements in a default namespace
            // without one; an unprefixed name would match nothing.
            XmlNamespaceManager namespaces = new XmlNamespaceManager(xmlDoc.NameTable);
            //the XPath expression starts from the document element having namespace name, which doesn't have a prefix
            //so, we have to invent a new namespace prefix (say, "je")
            namespaces.AddNamespace("je", xmlns);
            //find the "param-value" element
            XmlNode node = xmlDoc.SelectSingleNode(expressionWhole, namespaces);
            //update if present
            if (null != node)
            {
                // Setting InnerText replaces all child content of param-value with one text node.
                node.InnerText = param_value;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Public interface to read values from Web.xml file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="param_name"></param>
        /// <param name="param_value"></param>
        /// <returns></returns>
        public bool ReadWebXml(string filename, string param_name, ref string param_value)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);

            // default namespace
            const String xmlns = "http://java.sun.com/xml/ns/javaee";

            // compose XPath that finds the "param-value" element having a sibling "param-name" element whose value is param_name
            string expressionWhole = "je:web-app/je:context-param[je:param-name=\"" + param_name + "\"]/je:param-value";

            XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
            //the XPath expression starts from the document element having namespace name, which doesn't have a prefix
            //so, we have to invent a new namespace prefix (say, "je")
            namespaces.AddNamespace("je", xmlns);
            //find the "param-value" element
            XmlNode node = doc.SelectSingleNode(expressionWhole, namespaces);
            //get value if present
            if (node != null)
            {
                param_value = node.InnerText;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Public interface to update XML node value given an XPath expression
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="xpath"></param>
        /// <param name="namespace_str"></param>
        /// <param name="namespace_id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateXmlNodeValue(string filename, string xpath, string namespace_str, string namespace_id, string value)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            if (UpdateNodeValue(doc, xpath, namespace_str, namespace_id, value))
            {
                Save(doc, filename);
                changed = true;
            }
            return changed;
 
        }
 
        /// <summary>
        /// Takes a source Xml node file and determines if needs to update destination file
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="xpath"></param>
        /// <param name="namespace_str"></param>
        /// <param name="namespace_id"></param>
        /// <param name="value"></param>
        /// <returns></returns>

        private bool UpdateNodeValue(XmlDocument xmlDoc, string xpath, string namespace_str, string namespace_id, string value)
        {
            bool changed = false;
            XmlNamespaceManager namespaces = new XmlNamespaceManager(xmlDoc.NameTable);
            
            //register the prefix used by the XPath expression
            namespaces.AddNamespace(namespace_id, namespace_str);
            //find the node
            XmlNode node = xmlDoc.SelectSingleNode(xpath, namespaces);
            //update if present
            if (null != node)
            {
                // The match must be an element with a value attribute; otherwise this throws. Only
                // that attribute is written, not the text of the element.
                node.Attributes[valueAttribute].Value = value;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Public interface to read values from an XML file given XPath expression
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="xpath"></param>
        /// <param name="namespace_str"></param>
        /// <param name="namespace_id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ReadNodeValue(string filename, string xpath, string namespace_str, string namespace_id, ref string value)
        {
            bool changed = false;
            XmlDocument doc = CreateXmlDocument(filename);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
            
            namespaces.AddNamespace(namespace_id, namespace_str);
            //find the node
            XmlNode node = doc.SelectSingleNode(xpath, namespaces);
            //get value if present
            if (node != null)
            {
                // The same requirement applies: the matched node must have a value attribute.
                value = node.Attributes[valueAttribute].Value;
                changed = true;
            }
            return changed;
        }
    #endregion
  }
}
