/*
 * Edits the SMTP mail server settings held by a NetworkingManager: server host name or IPv4
 * address, port, and sender address. Assigning NetworkManager subscribes Bind to the manager's
 * DataInitialized event, so the boxes are filled from GetSMTPSettings whenever the manager raises
 * it. The fetched object is kept in m_smtpSettings as the baseline for change detection. Save
 * compares the boxes against that baseline, copies changed values into both the baseline and a new
 * settings object, and passes the new object to SetSMTPSettings only if something differed.
 * RegisterToChangedEvents sends text edits in all three boxes to the shared Page_Changed handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class NetworkingMailServerPage : ControlCenterEditorPage, IEditorPage
    {
        #region Data Members and Constructors
        private NetworkingManager m_networkingManager;
        /// <summary>
        /// Last settings read by Bind, updated by Save as values change. Save reads it without a
        /// null check, so Bind must have run first.
        /// </summary>
        private SMTPSettingsBO m_smtpSettings;
        #endregion

        #region Constructors
        public NetworkingMailServerPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Set up controls with regular expressions.
            textBoxIPAddress.RegularExpression =
                "(^[a-zA-Z0-9]{1}[a-zA-Z0-9]+([\\.\\-]{0,1}[a-zA-Z0-9]+)*$)|(^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$)";

            // Digits only, of any length, and the empty string also matches. Range is not checked
            // here, so Save's Convert.ToInt32 decides what fits.
            textBoxIPPort.RegularExpression =
                "^[0-9]*$";

            FinalizeInitialization(true);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Properties
        public NetworkingManager NetworkManager
        {
            set
            {
                // Unhooks Bind from the previous manager first, so a replaced manager no longer
                // refills this page. Assigning null only detaches.
                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized -=new NetworkingManager.DataInitializedEventHandler(Bind);
                }
                m_networkingManager = value;
                if (m_networkingManager != null)
                {
                    m_networkingManager.DataInitialized += new NetworkingManager.DataInitializedEventHandler(Bind);
                }
            }
        }

       
        #endregion
        #region IEditorPage Members

        /// <summary>
        /// The page does not keep a property key or bag. Reads and writes go through the networking
        /// manager instead, and the setters discard their values.
        /// </summary>
        public string PropertyKey
        {
            get { return null; }
            set { return; }
        }

        public PropertyBag PropertyBag
        {
            get { return null; }
            set { return; }
        }
        public void Bind()
        {
            m_smtpSettings = m_networkingManager.GetSMTPSettings();
            // The text assignments below raise TextChanged, which RegisterToChangedEvents hooks to
            // Page_Changed. They are bracketed by EditorUpdating true and false.
            this.GetEditor().EditorUpdating = true;
            if (m_smtpSettings != null)
            {
                textBoxIPAddress.Text = m_smtpSettings.ServerName ?? String.Empty;
                // A port of 25 is shown as "25", and no stored port leaves the box empty.
                textBoxIPPort.Text = m_smtpSettings.ServerPort.HasValue ? m_smtpSettings.ServerPort.Value.ToString() : String.Empty;
                textBoxFrom.Text = m_smtpSettings.EmailAddressFrom ?? String.Empty;
            }
            else
            {
                // With no stored settings, an empty object becomes the baseline, so Save compares
                // against null fields.
                m_smtpSettings = new SMTPSettingsBO();
                textBoxIPAddress.Text = String.Empty;
                textBoxIPPort.Text = String.Empty;
                textBoxFrom.Text = String.Empty;
            }
            this.GetEditor().EditorUpdating = false;
          
        }

        public bool Save()
        {
            // if the data if valid proceed with the update
            if (textBoxIPAddress.IsValid)
            {
                // Save only in case there was a change. 
                bool hasChanges = false;
                // Receives only the fields found changed. Any field left untouched keeps whatever
                // a new SMTPSettingsBO holds.
                SMTPSettingsBO newSmtpSettings = new SMTPSettingsBO();
                // The second clause alone already covers a null name against non-empty text.
                // Stored "mail1" against the box text "mail1" gives no change.
                if (m_smtpSettings.ServerName == null && textBoxIPAddress.Text != String.Empty || m_smtpSettings.ServerName != textBoxIPAddress.Text)
                {
                    m_smtpSettings.ServerName = newSmtpSettings.ServerName = textBoxIPAddress.Text;
                    hasChanges = true;
                }
                // An emptied box leaves a stored port unchanged. Digits beyond the int range
                // throw an OverflowException.
                if (m_smtpSettings.ServerPort == null && textBoxIPPort.Text != String.Empty || (m_smtpSettings.ServerPort.HasValue && textBoxIPPort.Text != String.Empty && m_smtpSettings.ServerPort.Value != Convert.ToInt32(textBoxIPPort.Text)))
                {
                    // With a stored 25 and the box text "587", 587 differs from 25, so both
                    // objects get 587. A null stored port with "25" is caught by the first clause.
                    m_smtpSettings.ServerPort = newSmtpSettings.ServerPort = Convert.ToInt32(textBoxIPPort.Text);
                    hasChanges = true;
                }
                if (m_smtpSettings.EmailAddressFrom == null && textBoxFrom.Text != String.Empty || m_smtpSettings.EmailAddressFrom != textBoxFrom.Text)
                {
                    m_smtpSettings.EmailAddressFrom = newSmtpSettings.EmailAddressFrom = textBoxFrom.Text;
                    hasChanges = true;
                }
                // Returns true even when nothing differed, in which case the manager is not
                // called.
                if (hasChanges)
                {
                    m_networkingManager.SetSMTPSettings(newSmtpSettings);
                }
                return true;
            }
            else
            {
                // Reports the invalid server field and returns false. Nothing is written to either
                // settings object.
                UIExceptionManager.PublishNow(this, null,
                    Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.InvalidValueInField.Format(AssemblyStrings.UserInterface.MailServer + ": " + AssemblyStrings.UserInterface.MailServerIPAddress));
                return false;
            }
        }

        #endregion

        protected override void InitializeLabels()
        {
            // Nothing to do.
        }

		public override void RegisterToChangedEvents()
		{
			// One handler instance is shared by all three boxes.
			EventHandler handler = new EventHandler(this.Page_Changed);

			this.textBoxIPAddress.TextChanged += handler;
            this.textBoxIPPort.TextChanged += handler;
            this.textBoxFrom.TextChanged += handler;

        }
    }
   }
