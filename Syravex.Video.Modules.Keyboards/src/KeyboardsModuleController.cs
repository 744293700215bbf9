/*
 * Wires the keyboard module into the CAB shell. Run registers the two keyboard manager services on
 * the root work item, checks the prefix keys read from the app configuration and logs each bad
 * pair, builds a status-bar label and separator, and registers a "ShowKeyboardShortcuts"
 * preference. The label and separator are only created in Run; they are added to the "MainStatus"
 * site when the ApplicationStart event arrives, and UsbConnectionStatusChanged events then switch
 * the label's icon, tooltip and visibility. Two command handlers open modal add and configure
 * keyboard views that share one window setup.
 */
#region System using section

using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text.RegularExpressions;

#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Keyboards.Services;

#endregion

#region CAB using section

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

#endregion
/// <summary>
/// Keyboards Module Controller
/// </summary>
namespace Syravex.Video.Modules.Keyboards
{
    /// <summary>
    /// Main Class of Controller, holds infrastructure code for module logic. 
    /// </summary>
    public class KeyboardsModuleController : WorkItemController
    {
        /// <summary>
        /// Set in AddServices and read by AddPreferencesValues, so Run must call AddServices first
        /// or the preference call would use a null service.
        /// </summary>
        private IPropertyService m_PropertyService;
        /// <summary>
        /// Created in ExtendToolStrip only when the "MainStatus" site is found; otherwise this and
        /// m_Separator stay null when the event handlers below use them.
        /// </summary>
        private ToolStripLabel m_UsbConnectionToolStripLabel;
        private ToolStripSeparator m_Separator;
        /// <summary>
        /// Allowed prefix names, filled by FillConstPrefixName; it must be filled before
        /// FillPrefixes, because CheckValidityOfPrefixName reads it.
        /// </summary>
        private ArrayList m_ConstPrefixName;
        /// <summary>
        /// Flat list read from the configuration section and treated as pairs: an even index holds
        /// a prefix name and the next odd index holds its key.
        /// </summary>
        private ArrayList m_Prefixes; 
            
        /// <summary>
        /// Function that is called at module start while framework is ready - just for code that is 
        /// not intended to routed events.
        /// </summary>
        public override void Run()
        {
            // Validation only writes to the log; a bad configuration does not stop the remaining
            // Run steps.
            CheckForValidKeyboardKeys();

            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            AddPreferencesValues();
        } 


        /// <summary>
        /// Check for valid keyboard keys 
        /// </summary>
        private void CheckForValidKeyboardKeys()
        {
            // FillConstPrefixName has to run first so the name list exists when FillPrefixes
            // checks each pair.
            FillConstPrefixName();
            FillPrefixes();
        }

        /// <summary>
        /// Fill const prefix name
        /// </summary>
        private void FillConstPrefixName()
        {
            // ReceiverPrefix, which GeneralNames also defines, is not in this list, so a
            // configured ReceiverPrefix entry is logged as an error.
            m_ConstPrefixName = new ArrayList();
            m_ConstPrefixName.Add("CameraPrefix");
            m_ConstPrefixName.Add("MonitorPrefix");
            m_ConstPrefixName.Add("SitePrefix");
        }

        /// <summary>
        /// Registers an On/Off choice under "Display" with "Off" as the default; only the
        /// description text is localized, and the last argument is passed through as given.
        /// </summary>
        private void AddPreferencesValues()
        {
            List<String> KeyShortcuts = new List<string>();
            KeyShortcuts.Add("On");
            KeyShortcuts.Add("Off");
            m_PropertyService.AddItem("Display", "ShowKeyboardShortcuts", "Show keyboard shortcuts", KeyShortcuts, "Off", ReviewLocalizationManager.Instance.LocalizeString("Set to On to display the numbering of each item on tree"), "ShowKeyboardShortcutsChanged");
        }   

        /// <summary>
        /// FillPrefixes
        /// </summary>
        private void FillPrefixes()
        {
            m_Prefixes = new ArrayList();
            try
            { 
                // The new ArrayList created just above is replaced by this result; a null result
                // leaves the method with nothing checked or logged.
                m_Prefixes = ReviewHelper.Instance.Settings.GetSyravexAppConfigSection("configuration/system.data/keyboard");
                if (m_Prefixes == null)
                    return;
                
            // Walks the pairs by their key index. For ["CameraPrefix","C","SitePrefix","S"], i = 1
            // checks (CameraPrefix, C) and i = 3 checks (SitePrefix, S); with an odd count such as
            // 5, the last name at index 4 has no key and is never checked.
            for (int i = 1; i < m_Prefixes.Count; i += 2)
            {
                // A pair is reported if either the key or the name fails; the loop goes on, and
                // nothing is removed from m_Prefixes.
                if (!CheckValidityOfPrefix(m_Prefixes[i].ToString()) || !CheckValidityOfPrefixName(m_Prefixes[i - 1].ToString()))
                {
                    string strMsg = string.Format("Error in configuration file , keyboardkey : {0} <=> {1}", m_Prefixes[i - 1], m_Prefixes[i]);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, strMsg);
                }
            }
            }
            catch (Exception ex)
            {
                // Any exception, for example from ToString on a null entry, ends the loop, so the
                // pairs after it are not checked.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error in configuration of hotkey file " + ex.Message);
            }
        }

        /// <summary>
        /// Check validity of hotkey
        /// </summary>
        /// <param name="hotkey">hotkey</param>
        /// <returns>true if valid</returns>
        private bool CheckValidityOfPrefix(string hotkey)
        {
            
            //checking the validity of hotkey
            Regex regex = new Regex(@"([a-zA-Z0-9!@#$%^&*()-_+={}\|<>/?;:'""]){0,1}");
            // The length test requires exactly one character: "C" passes, while "CA" or "" fails.
            if (!regex.IsMatch(hotkey) || hotkey.Length !=1)
            {
                return false;   
            }
            return true;
        }

        /// <summary>
        /// Check validity of prefix name
        /// </summary>
        /// <param name="prefix">prefix</param>
        /// <returns>true if valid</returns>
        private bool CheckValidityOfPrefixName(string prefix)
        {
            // ArrayList.Contains compares with string equality, so the match is exact and
            // case-sensitive: "cameraprefix" is rejected.
            if (!m_ConstPrefixName.Contains(prefix))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Add Services
        /// </summary>
        private void AddServices()
        {
            // AddNew both creates each service and registers it under its interface on the root
            // work item, where work items other than this module's can look it up.
            WorkItem.RootWorkItem.Services.AddNew<KeyboardManagerService, IKeyboardManagerService>();
            WorkItem.RootWorkItem.Services.AddNew<UsbKeyboardManagerService, IUsbKeyboardManagerService>();
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();
        }

        private void ExtendMenu()
        {

        }

        private void ExtendToolStrip()
        {
            try
            {
                // If the lookup throws, the catch below logs the message and the label and
                // separator stay null.
                UIExtensionSite _site = WorkItem.RootWorkItem.UIExtensionSites["MainStatus"];
                if (_site != null)
                {
                    m_UsbConnectionToolStripLabel = new ToolStripLabel();
                    // RightToLeft and the small margins are set on both items so they sit together
                    // in the status strip with the icon scaled to fit.
                    m_UsbConnectionToolStripLabel.RightToLeft = RightToLeft.Yes;
                    m_UsbConnectionToolStripLabel.AutoToolTip = true;
                    m_UsbConnectionToolStripLabel.Margin = new Padding(5, 1, 5, 0);
                    m_UsbConnectionToolStripLabel.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    
                    m_Separator = new ToolStripSeparator();
                    m_Separator.RightToLeft = RightToLeft.Yes;

                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
            }
        }

        private void AddViews()
        {

        }

        #region CAB Event Subscriptions

        /// <summary>
        /// Raise when MainApplication is started
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Empty events argument</param>
        [EventSubscription("ApplicationStart", ThreadOption.UserInterface)]
        public void OnApplicationStart(object sender, EventArgs e)
        { 
            // Depends on ExtendToolStrip having created both items during Run; the separator is
            // added before the label.
            WorkItem.RootWorkItem.UIExtensionSites["MainStatus"].Add<ToolStripItem>(m_Separator);
            WorkItem.RootWorkItem.UIExtensionSites["MainStatus"].Add<ToolStripItem>(m_UsbConnectionToolStripLabel);
        }

        [EventSubscription(Constants.EventTopicNames.UsbConnectionStatusChanged, ThreadOption.UserInterface)]
        public void OnUsbConnectionChanged(object sender, EventArgs<ReviewUsbDeviceConnectionModes> e)
        {
            try
            { 
                // None hides the label; the three connected states show it with their own image
                // and a localized tooltip. Any other value leaves the label as it was.
                switch (e.Data)
            	{
                    case ReviewUsbDeviceConnectionModes.None:
                        m_UsbConnectionToolStripLabel.Visible = false;
                        break;
                    case ReviewUsbDeviceConnectionModes.Connected:
                        m_UsbConnectionToolStripLabel.Visible = true;
                        m_UsbConnectionToolStripLabel.Image = SkinManager.Instance.GetImage("JoystickConnected.png");
                        m_UsbConnectionToolStripLabel.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("Connected");
                        break;
                    case ReviewUsbDeviceConnectionModes.ConnectedToAnotherConsumer:
                        m_UsbConnectionToolStripLabel.Visible = true;
                        m_UsbConnectionToolStripLabel.Image = SkinManager.Instance.GetImage("JoystickOtherConsumer.png");
                        m_UsbConnectionToolStripLabel.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("Connected To Another Consumer");
                        break;
                    case ReviewUsbDeviceConnectionModes.NotConnected:
                        m_UsbConnectionToolStripLabel.Visible = true;
                        m_UsbConnectionToolStripLabel.Image = SkinManager.Instance.GetImage("JoystickDisconnected.png");
                        m_UsbConnectionToolStripLabel.ToolTipText = ReviewLocalizationManager.Instance.LocalizeString("Disconnected");
                        break;
                 
            	}

                // Checked after every case, including None: if the first event received is None,
                // no image was ever set, so this message is logged although the label is hidden.
                if (m_UsbConnectionToolStripLabel.Image == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Image not found for usb connection icon");
                }
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
            }
        }

        #endregion CAB Subscriptions

        #region CAB Commands

        /// <summary>
        /// Builds a modal window title from the localized command text, applies the shared window
        /// settings, then shows the view.
        /// </summary>
        [CommandHandler("Add new keyboard")]
        public void OnAddNewKeyboardCommand(object sender, EventArgs e)
        {
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Add new keyboard");
            
            info.Modal = true;
            // CreateExtendedWindowSmartPartInfo changes and returns the same instance, so this
            // assignment keeps the same object.
            info = CreateExtendedWindowSmartPartInfo(info);
            
            DisplayAddNewKeyboardView(info);

        }

        private ExtendedWindowSmartPartInfo CreateExtendedWindowSmartPartInfo(ExtendedWindowSmartPartInfo sm)
        {

            sm.MaximizeBox = false;
            sm.MinimizeBox = true;
            // A fixed 530 by 315 window with a single fixed border and no maximize box; every
            // keyboard dialog in this controller uses these values.
            sm.Height = 315;
            sm.Width = 530;
            sm.TopMost = true;
            sm.Icon = ReviewHelper.Instance.GetIcon(@"Syravex.Icon.ico");
            sm.FormStartPosition = FormStartPosition.CenterParent;
            sm.DockStyle = DockStyle.Fill;
            sm.FormBorderStyle = FormBorderStyle.FixedSingle;
            
            return sm;
  
        }

        private void DisplayAddNewKeyboardView(ExtendedWindowSmartPartInfo sm)
        {
            // Creating the view through the work item's SmartParts gives it the work item's
            // dependency injection; the workspace then shows it with the modal settings in sm.
            AddNewKeyboardView view = this.WorkItem.SmartParts.AddNew<AddNewKeyboardView>("AddNewKeyboardView");
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, sm);
        }

        [CommandHandler("Configure keyboard")]
        public void OnConfigureKeyboardCommand(object sender, EventArgs e)
        {
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Title = ReviewLocalizationManager.Instance.LocalizeString("Configure keyboard");

            info.Modal = true;
            info = CreateExtendedWindowSmartPartInfo(info);

            DisplayConfigureKeyboardView(info);

        }

        private void DisplayConfigureKeyboardView(ExtendedWindowSmartPartInfo sm)
        {

            // Same pattern as DisplayAddNewKeyboardView, with the configure view and its own smart
            // part ID.
            ConfigureKeyboardView view = this.WorkItem.SmartParts.AddNew<ConfigureKeyboardView>("ConfigureKeyboardView");
            WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(view, sm);
        }

        #endregion CAB Commands 

        #region Services Properties

        /// <summary>
        /// Each access asks the work item's services again; nothing is cached, so the result is
        /// whatever is registered at the time of the call.
        /// </summary>
        private IRecordedTreeViewService RecordedTreeService
        {
            get
            {
                return this.WorkItem.Services.Get<IRecordedTreeViewService>();
            }
        }

        private ILiveTreeViewService LiveTreeService
        {
            get
            {
                return this.WorkItem.Services.Get<ILiveTreeViewService>();
            }
        }

        public ISitesManagerService SitesService
        {
            get
            {
                return this.WorkItem.Services.Get<ISitesManagerService>();
            }
        }

        #endregion Services Properties        
    }

}
