/*
 * Edits the multicast settings (enabled flag, start address, start port) that a NetworkingManager
 * supplies and stores. Assigning NetworkManager subscribes Bind to its DataInitialized event, and
 * Bind copies the stored settings into a hidden check box, a hidden address text box and the port
 * box. The user edits through the radio buttons and the ipAddress control, whose handlers mirror
 * each change into the hidden controls under the m_internalChanges guard. ValidateData confirms an
 * on/off change and checks the address and port before Save sends the changed values back through
 * the manager.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;

#region AssemblyStrings
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using ResourceConnection = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;


#endregion AssemblyStrings

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	#region Class NetworkingMulticastPage
	public partial class NetworkingMulticastPage : ControlCenterEditorPage, IEditorPage
	{
        /// <summary>
        /// ValidateData warns when the first octet of the entered address differs from this value.
        /// </summary>
        private const short VALID_MULTICAST_FIRST_BYTE = 239; 
        private SystemAuditor m_auditor = SystemAuditor.GetInstance();     
		private NetworkingManager m_networkingManager = null;
		private MulticastSettingsBO m_multicastSettings = null;
		
        private const string c_EnableMulticast = "EnableMulticast";
        private const string c_MulticastStartAddress = "MulticastStartAddress";
        private const string c_MulticastStartPort = "MulticastStartPort";

        /// <summary>
        /// These two bounds drive the range check in ValidateData and are also inserted into its
        /// error message.
        /// </summary>
        private const string IPAddressMin = "224.0.1.0";
        private const string IPAddressMax = "239.255.255.255";
        private const int PortMin = 1024;
        /// <summary>
        /// Not const because Bind replaces it with the stored MaxStartPort, falling back to 65534
        /// when that is null.
        /// </summary>
        private int PortMax = 65534;
        private const short VALID_MULTICAST_SECOND_BYTE = 0;
        private const short VALID_MULTICAST_THIRD_BYTE = 0;
        private const short VALID_MULTICAST_FOURTH_BYTE = 2;
        /// <summary>
        /// Set while a handler changes a linked control, so the change event that control raises
        /// does not echo back into the control that started it.
        /// </summary>
        private bool m_internalChanges = false;
        /// <summary>
        /// Check state at the last Bind or Save; ValidateData asks for confirmation when the
        /// current state differs from it.
        /// </summary>
        private CheckState m_multicastCheckState = CheckState.Indeterminate;

        public NetworkingMulticastPage()
        {
            InitializeComponent();

            checkBoxMulticast.PropertyName = c_EnableMulticast;
            textbox_multicastAddress.PropertyName = c_MulticastStartAddress;
            textBoxMulticastPort.PropertyName = c_MulticastStartPort;

            // Accepts four dot-separated numbers, each 0 to 255; the port pattern below accepts
            // digits only, including empty text.
            textbox_multicastAddress.RegularExpression = "^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            textBoxMulticastPort.RegularExpression = "^[0-9]*$";
            
            // These stay hidden, but Save and ValidateData read them, so the event handlers must
            // keep them in step with the radio buttons and ipAddress.
            checkBoxMulticast.Visible = false;
            textbox_multicastAddress.Visible = false;

            // Bounds the first octet entry to 224 and 239, the first octets of IPAddressMin and
            // IPAddressMax.
            ipAddress.MinMaxValues[0].X = 224;
            ipAddress.MinMaxValues[0].Y = 239;
            // Overrides the designer's AllowEmpty of false.
            ipAddress.AllowEmpty = true;

            FinalizeInitialization(true);
        }
		
        public NetworkingManager NetworkManager
		{
            set 
			{
				// Detaching from the previous manager keeps Bind from running again when a
				// replaced manager raises DataInitialized.
				if (m_networkingManager != null)
				{
					m_networkingManager.DataInitialized -= Bind;
				}

                m_networkingManager = value;
				
				if (m_networkingManager != null)
				{
					m_networkingManager.DataInitialized += Bind;
				}
			}
		}

        // Implementation of IEditorPage
		public string PropertyKey
		{
			// Both IEditorPage properties return null and ignore assignments; the page reads its
			// data from the manager instead.
			get { return null; }
			set { }
		}

		public PropertyBag PropertyBag
		{
			get { return null; }
			set { }
		}

		public void Bind()
		{
            // Requires NetworkManager to have been assigned first, since m_networkingManager is
            // dereferenced without a check.
            m_multicastSettings = m_networkingManager.GetMulticastSettings();
			
			// Setting Checked raises checkBoxMulticast_CheckStateChanged, which enables the inputs
			// and moves the radio buttons, and setting the address text fills ipAddress through
			// textbox_multicastAddress_TextChanged.
			this.GetEditor().EditorUpdating = true;
            if (m_multicastSettings != null)
            {
                checkBoxMulticast.Checked = m_multicastSettings.Enabled ?? false;
                textbox_multicastAddress.Text = (m_multicastSettings.StartAddress ?? string.Empty);
                textBoxMulticastPort.Text = (m_multicastSettings.StartPort.HasValue ? m_multicastSettings.StartPort.Value.ToString() : string.Empty);
                PortMax = m_multicastSettings.MaxStartPort ?? 65534;
            }
            else
            {
                // An empty object lets Save compare against null fields without a null check on
                // m_multicastSettings.
                m_multicastSettings = new MulticastSettingsBO();
                checkBoxMulticast.Checked = false;
                textbox_multicastAddress.Text = string.Empty;
                textBoxMulticastPort.Text = string.Empty;
            }
            this.GetEditor().EditorUpdating = false;

            m_multicastCheckState = checkBoxMulticast.CheckState;
		}
		
        public bool Save()
		{
			bool dataWasChanged = false;
			
            // When multicast is unchecked, this object carries only the fields that changed and
            // leaves the rest unset.
            MulticastSettingsBO tempMulticastSettingsBO = new MulticastSettingsBO();

            // Example: stored Enabled null with the box unchecked is no change; stored null with
            // the box checked, or stored true with the box unchecked, is a change.
            if ((!m_multicastSettings.Enabled.HasValue && checkBoxMulticast.Checked) || 
				(m_multicastSettings.Enabled.HasValue && m_multicastSettings.Enabled.Value != checkBoxMulticast.Checked))
            {
				m_multicastSettings.Enabled = tempMulticastSettingsBO.Enabled = checkBoxMulticast.Checked;
                dataWasChanged = true;
            }

            // A null stored address with an empty text box also counts as changed, because null !=
            // "" is true, and an empty string is stored.
            if ((m_multicastSettings.StartAddress == null && textbox_multicastAddress.Text != string.Empty) ||
                (m_multicastSettings.StartAddress != textbox_multicastAddress.Text))
			{
				m_multicastSettings.StartAddress = tempMulticastSettingsBO.StartAddress = textbox_multicastAddress.Text;
                dataWasChanged = true;
			}

            // A port text that is not a number is not saved here. Validation has already checked
            // the port only when multicast is checked.
            int enteredPort;
            bool portIsNumber = Int32.TryParse(textBoxMulticastPort.Text, out enteredPort);
            // && binds tighter than ||. Example: stored 5000 and text "5002" updates to 5002; text
            // "abc" leaves the stored port as it is.
            if (!m_multicastSettings.StartPort.HasValue && portIsNumber ||
                (m_multicastSettings.StartPort.HasValue && portIsNumber && m_multicastSettings.StartPort.Value != enteredPort))
			{
				m_multicastSettings.StartPort = tempMulticastSettingsBO.StartPort = enteredPort;
                dataWasChanged = true;
			}

            if (dataWasChanged)
			{
                // When checked, all three values are sent; Convert.ToInt32 throws on non-numeric
                // text, so this depends on ValidateData having accepted the port.
                if (checkBoxMulticast.Checked)
                {
                    tempMulticastSettingsBO.Enabled = checkBoxMulticast.Checked;
                    tempMulticastSettingsBO.StartAddress = textbox_multicastAddress.Text;
                    tempMulticastSettingsBO.StartPort = Convert.ToInt32(textBoxMulticastPort.Text);
                }
                m_networkingManager.SetMulticastSettings(tempMulticastSettingsBO);
			}
            // The saved state becomes the new baseline for the confirmation in ValidateData.
            m_multicastCheckState = checkBoxMulticast.CheckState;
	
            return true;
		}

        private void NetworkingMulticastPage_Load(object sender, EventArgs e)
        {
            rbUnicast.Focus();
            // Applies the enable state and radio selection once at load, from whatever check state
            // the box has then.
            checkBoxMulticast_CheckStateChanged(this, new EventArgs());
        }
       
        private void checkBoxMulticast_CheckStateChanged(object sender, EventArgs e)
        {
            // Indeterminate counts as disabled, like Unchecked.
            bool bEnable = checkBoxMulticast.CheckState == CheckState.Checked;
            
            textBoxMulticastPort.DoSetEnable(bEnable);
            textbox_multicastAddress.DoSetEnable(bEnable);
            ipAddress.Enabled = bEnable;

            // Skipped when a radio handler caused this change, so the radios it just set are not
            // reassigned.
            if (!m_internalChanges)
            {
                m_internalChanges = true;
                rbUnicast.Checked = !bEnable;
                rbMulticast.Checked = bEnable;
                m_internalChanges = false;
            }
        }

        private void ipAddress_IpAddressChangedEvent(int textBoxId, int textBoxValue)
        {
            if (!m_internalChanges)
            {
                m_internalChanges = true;
                // The guard keeps the resulting TextChanged from refilling ipAddress with the text
                // it was just built from.
                textbox_multicastAddress.Text = ipAddress.ToString();
                SetPageDirty(true);
                m_internalChanges = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires whether the button gains or loses its check, so this sets the box
        /// to Unchecked in both cases.
        /// </summary>
        private void rbUnicast_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_internalChanges)
            {
                m_internalChanges = true;
                checkBoxMulticast.CheckState = CheckState.Unchecked;
                m_internalChanges = false;
            }
        }

        private void rbMulticast_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_internalChanges)
            {
                m_internalChanges = true;
                checkBoxMulticast.CheckState = CheckState.Checked;
                m_internalChanges = false;
            }
         }

      private void textbox_multicastAddress_TextChanged(object sender, EventArgs e)
      {
         if (!m_internalChanges)
         {
            m_internalChanges = true;
            // Pushes address text typed or bound into the hidden box out to the octet entries.
            ipAddress.FillIpAddressTextBoxes(textbox_multicastAddress.Text);
            m_internalChanges = false;
         }
      }
      public override void  ValidateData(object sender, CancelEventArgs e)
        {
            // On Cancel the editor's CancelData runs and the address and port checks are skipped.
            if (m_multicastCheckState != checkBoxMulticast.CheckState)
            {
                DialogResult dr = MessageBox.Show(ResourceConnection.UserInterface.MulticastStateChange63.InterpretEscCharacters(), Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                
                if (dr == DialogResult.Cancel)
                {
                    this.GetEditor().CancelData(sender, e);
                    return;
                }
            }

            // With multicast unchecked, the address and port are not checked at all.
            if (checkBoxMulticast.CheckState == CheckState.Checked)
            {                
                string enteredIPAddress = textbox_multicastAddress.Text;
                System.Net.IPAddress dummy;
                // A parse failure and an out-of-range address give the same range message.
                bool succeded = System.Net.IPAddress.TryParse(enteredIPAddress, out dummy);
                string errorMessage;
                
                if (!succeded)
                {
                    errorMessage = string.Format((string)ResourceConnection.UserInterface.MulticastValidIPAddressRange, IPAddressMin, IPAddressMax);
                    throw new SyravexException(errorMessage);
                }
            
                bool isGEIPMin = IPCompare.IsGreaterThanOrEqual(enteredIPAddress, IPAddressMin);
                bool isLEIPMax = IPCompare.IsLessThanOrEqual(enteredIPAddress, IPAddressMax);

                if (!isGEIPMin || !isLEIPMax)
                {
                    errorMessage = string.Format((string)ResourceConnection.UserInterface.MulticastValidIPAddressRange, IPAddressMin, IPAddressMax);                   
                    throw new SyravexException(errorMessage);
                }

                int entereredPort;
                bool isPortNumber = Int32.TryParse(textBoxMulticastPort.Text, out entereredPort);
                // True when the port is not a number or lies outside PortMin..PortMax, and that
                // case raises the range error.
                bool isOutOfRange = !isPortNumber || entereredPort < PortMin || entereredPort > PortMax;

                if (isOutOfRange)
                {
                    errorMessage = string.Format((string)ResourceConnection.UserInterface.RangeOfValidMulticastPort, PortMin, PortMax);                    
                    throw new SyravexException(errorMessage);
                }

                // Example: 5001 is rejected and 5002 passes; the message begins with the port
                // label's text.
                if (entereredPort % 2 != 0)
                {
                    throw new SyravexException(labelMulticastPort.Text + " " + (string)ResourceConnection.UserInterface.EvenValueExpected);
                }

                // GetTextBoxValue returns a nullable int, so an empty first octet compares unequal
                // to 239 and also triggers the warning. Yes accepts and returns before the 239.255
                // check; No cancels.
                if ((ipAddress.GetTextBoxValue(0) != VALID_MULTICAST_FIRST_BYTE) ||
                    (ipAddress.GetTextBoxValue(1) == VALID_MULTICAST_SECOND_BYTE &&
                    ipAddress.GetTextBoxValue(2) == VALID_MULTICAST_THIRD_BYTE &&
                    ipAddress.GetTextBoxValue(3) < VALID_MULTICAST_FOURTH_BYTE))
                {
                    string dialogMessage = string.Format(ResourceConnection.UserInterface.MulticastStartAddressWarningBelow.InterpretEscCharacters(), ipAddress.ToString());
                    DialogResult dr = MessageBox.Show(this, dialogMessage, ResourceConnection.UserInterface.MulticastStartAddressWarningDialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    
                    if (dr == DialogResult.Yes) return;
                    
                    e.Cancel = true;
                    return;
                }
                
                int? firstByte = ipAddress.GetTextBoxValue(0);
                int? secondByte = ipAddress.GetTextBoxValue(1);

                if (firstByte == VALID_MULTICAST_FIRST_BYTE &&
                    secondByte == 255)
                {
                    int? thirdByte = ipAddress.GetTextBoxValue(2);
                    int? fourthByte = ipAddress.GetTextBoxValue(3);
                    if (thirdByte.HasValue
                    && fourthByte.HasValue)
                    {
                        string fallsBelowMinAddressMessage = string.Format(ResourceConnection.UserInterface.MulticastStartAddressWarningNumberOfStreams.InterpretEscCharacters(), (256 - thirdByte - 1) * 256 + (256 - fourthByte));
                        DialogResult dr = MessageBox.Show(
                            this,
                            fallsBelowMinAddressMessage,
                            ResourceConnection.UserInterface.MulticastStartAddressWarningDialogTitle,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation);
                        if (dr == DialogResult.OK)
                            return;
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Radio and ipAddress edits reach these controls through the sync handlers, so they also
        /// raise Page_Changed.
        /// </summary>
        public override void  RegisterToChangedEvents()
        {
            checkBoxMulticast.CheckStateChanged += Page_Changed;
            textbox_multicastAddress.TextChanged += Page_Changed;
            textBoxMulticastPort.TextChanged += Page_Changed;
        }
	}
	#endregion Class NetworkingMulticastPage
}
