/*
 * An editor page for the current site's general details: name, address fields, country, GPS
 * position, timezone and free-form info. UpdateData copies a BasicSiteEntity into the controls and
 * keeps a reference to that entity. ValidateData checks the controls, SaveData writes their values
 * back into that same object, and CancelData drops the reference. The entity therefore changes
 * only when SaveData runs. RegisterToChangedEvents wires every input control to Page_Changed, so
 * every edit on the page is reported.
 */
using System;
using System.ComponentModel;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Business.Services.Common;
using System.Windows.Forms;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class CurrentSiteGeneralPage: ControlCenterEditorPage
	{
		/// <summary>
		/// The entity being edited. It is null before UpdateData, after CancelData, or when
		/// UpdateData received something that is not a site, and the data methods then return at
		/// once.
		/// </summary>
		BasicSiteEntity m_siteEntity = null;
		/// <summary>
		/// Disposed together with the page when it is not null.
		/// </summary>
		System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only hides the red asterisks and the mandatory-fields note. The validation in
		/// ValidateData still runs.
		/// </summary>
		public void HideMandatoryFieldsLabels()
		{
			m_bottomAsterisk.Visible = false;
			m_siteNameAsterisk.Visible = false;
			m_mandatoryFieldsMessage.Visible = false;
			m_timeZoneAsterisk.Visible = false;
		}
		
		#region Constructor
		public CurrentSiteGeneralPage()
		{
			InitializeComponent();
			FinalizeInitialization(true);
		}
		#endregion Constructor

		#region Methods
        /// <summary>
        /// The timezone combo is wired here too, so changing only the timezone raises
        /// Page_Changed, and SaveData stores the chosen timezone.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // One delegate instance is shared by all the controls. The country combo reports
            // through TextChanged and the timezone combo through SelectedIndexChanged.
            EventHandler IControlCenter_Changed = new EventHandler(Page_Changed);
            m_siteNameTextBox.TextChanged += IControlCenter_Changed;
            m_siteAddressTextBox.TextChanged += IControlCenter_Changed;
            m_siteCityTextBox.TextChanged += IControlCenter_Changed;
            m_siteStateTextBox.TextChanged += IControlCenter_Changed;
            m_countryComboBox.TextChanged += IControlCenter_Changed;
            m_siteZipTextBox.TextChanged += IControlCenter_Changed;
            m_siteLatitudeTextBox.TextChanged += IControlCenter_Changed;
            m_siteLongitudeTextBox.TextChanged += IControlCenter_Changed;
            m_siteInfoTextBox.TextChanged += IControlCenter_Changed;
            m_timezoneComboBox.SelectedIndexChanged += IControlCenter_Changed;
            
        }

		public override void UpdateData(object data)
		{
			// Any argument that is not a BasicSiteEntity leaves the page empty. ValidateData and
			// SaveData then do nothing until valid data is supplied again.
			m_siteEntity = data as BasicSiteEntity;

			if (m_siteEntity != null)
			{
				m_siteNameTextBox.Text = m_siteEntity.Name;
				// Premises is used without a null check, so any site entity given here must carry
				// one.
				m_siteAddressTextBox.Text = m_siteEntity.Premises.Address;
				m_siteCityTextBox.Text = m_siteEntity.Premises.City;
				m_siteStateTextBox.Text = m_siteEntity.Premises.State;
				// The list is populated before the selection is made, so the stored country and
				// timezone can be matched against its entries.
				m_countryComboBox.Populate();
				m_countryComboBox.SetSelectedCountry(m_siteEntity.Premises.Country);
				m_siteZipTextBox.Text = m_siteEntity.Premises.ZipCode;
				// When the stored position is not valid GPS, both boxes are cleared instead of
				// showing raw numbers. The pair then validates as "no position" rather than being
				// half-filled.
				if (m_siteEntity.Premises.IsValidGps())
				{
					// ToString uses the current culture, so 45.5 is shown as 45,5 under a culture
					// that uses comma decimals.
					m_siteLatitudeTextBox.Text = m_siteEntity.Premises.Latitude.ToString();
					m_siteLongitudeTextBox.Text = m_siteEntity.Premises.Longitude.ToString();
				}
				else
				{
					m_siteLatitudeTextBox.Text = string.Empty;
					m_siteLongitudeTextBox.Text = string.Empty;
				}
				m_timezoneComboBox.Populate();
				m_timezoneComboBox.SetSelectedTimezone(m_siteEntity.Timezone);
				m_siteInfoTextBox.Text = m_siteEntity.CustomInfo;
			}
        }

        public override void ValidateData(object sender, CancelEventArgs e)
        {
			// With no entity loaded, nothing is checked and e is left untouched, so this page
			// never declares an error.
			if (m_siteEntity == null)
                return;

			// General page:  
			if (m_siteEntity != null)
			{
				// The site name is required, and a name made only of spaces counts as empty. The
				// checks run in order and stop at the first failure, so only one error is declared
				// per validation pass.
				if (m_siteNameTextBox.Text.Trim() == string.Empty)
				{
                    EditorHelper.DeclareError(this, m_siteNameTextBox, AssemblyStrings.UserInterface.SiteNameNotEmpty, e);
                    return;
				}

				// The timezone combo is a read-only drop-down list, so the only thing to check is
				// whether an item is selected. A null selection and a whitespace-only entry are
				// both treated as missing.
				if (m_timezoneComboBox.ListBox.SelectedItem == null || ((string)m_timezoneComboBox.ListBox.SelectedItem).Trim() == string.Empty)
				{
                    EditorHelper.DeclareError(this, m_timezoneComboBox, AssemblyStrings.UserInterface.TimezoneNotEmpty, e);
                    return;
				}

				// A blank coordinate passes this check; only typed text that the GPS box marks
				// invalid is rejected. Leaving both boxes blank is how a site is saved without a
				// position.
				if (m_siteLatitudeTextBox.Text.Trim() != string.Empty && m_siteLatitudeTextBox.Valid == false)
				{
                    EditorHelper.DeclareError(this, m_siteLatitudeTextBox, AssemblyStrings.UserInterface.InvalidLatitude, e);
                    return;
				}

				if (m_siteLongitudeTextBox.Text.Trim() != string.Empty && m_siteLongitudeTextBox.Valid == false)
				{
                    EditorHelper.DeclareError(this, m_siteLongitudeTextBox, AssemblyStrings.UserInterface.InvalidLongitude, e);
                    return;
				}

				// Latitude and longitude must be filled together or both left empty. Either one
				// alone is rejected, and the error is shown on the latitude box even when the
				// longitude is the one that was filled.
				if (m_siteLatitudeTextBox.Text.Trim() != string.Empty && m_siteLongitudeTextBox.Text.Trim() == string.Empty || m_siteLatitudeTextBox.Text.Trim() == string.Empty && m_siteLongitudeTextBox.Text.Trim() != string.Empty)
				{
                    EditorHelper.DeclareError(this, m_siteLatitudeTextBox, AssemblyStrings.UserInterface.CantHaveOnlyOneLogLat, e);
                    return;
				}
			}
        }

        public override void SaveData(object sender, CancelEventArgs e)
        {
			// Without an entity, the control values are not written anywhere.
			if (m_siteEntity == null)
                return;

			// Site general page
			if (m_siteEntity != null)
			{
				// Every text field is trimmed before it is stored, so leading and trailing spaces
				// are never saved.
				m_siteEntity.Name = m_siteNameTextBox.Text.Trim();
				m_siteEntity.Premises.Address = m_siteAddressTextBox.Text.Trim();
				m_siteEntity.Premises.City = m_siteCityTextBox.Text.Trim();
				m_siteEntity.Premises.State = m_siteStateTextBox.Text.Trim();
				// With no country selected, an empty string is stored instead of null.
				m_siteEntity.Premises.Country = m_countryComboBox.ListBox.SelectedItem != null ? ((string)m_countryComboBox.ListBox.SelectedItem).Trim() : String.Empty;
				m_siteEntity.Premises.ZipCode = m_siteZipTextBox.Text.Trim();
				// The parsed values are read from the GPS boxes rather than their Text. These are
				// the same values that Valid was checked against during validation.
				m_siteEntity.Premises.Latitude = m_siteLatitudeTextBox.Latitude;
				m_siteEntity.Premises.Longitude = m_siteLongitudeTextBox.Longitude;
				m_siteEntity.CustomInfo = m_siteInfoTextBox.Text.Trim();
				// Unlike the country, a missing timezone selection keeps the entity's previous
				// timezone instead of storing an empty string; ValidateData rejects that case
				// before saving.
				m_siteEntity.Timezone = m_timezoneComboBox.ListBox.SelectedItem != null ? (string)m_timezoneComboBox.ListBox.SelectedItem : m_siteEntity.Timezone;
			}
        }

        public override void CancelData(object sender, EventArgs e)
        {
			// Dropping the entity turns later validate and save calls into no-ops, so cancelled
			// edits are never written back.
			m_siteEntity = null;
		}

        /// <summary>
        /// Does nothing; the page's controls are filled only through UpdateData.
        /// </summary>
        public override void SyncData(object data)
        {
        }
		#endregion Methods

		#region Methods - Windows Form Designer generated code

        /// <summary>
        /// The components container is disposed only on explicit disposal. The base Dispose
        /// releases the child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and lays them out in a table. Labels sit in column 0, most inputs in
		/// column 1 spanning two columns, latitude and longitude in column 2 on rows 6 and 7, and
		/// the red asterisks in column 3. Text, sizes and positions come from the page's resources.
		/// Both combos are drop-down lists, so only list entries can be chosen. Both GPS boxes
		/// start with NaN for latitude and longitude.
		/// </summary>
		private void InitializeComponent()
		{System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentSiteGeneralPage));
this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
this.label10 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label5 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label6 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label7 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label8 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label9 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_bottomAsterisk = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_siteCityTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.m_siteStateTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.m_countryComboBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.CountryComboBox();
this.m_siteZipTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.label14 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.label15 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_mandatoryFieldsMessage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_timezoneComboBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.TimezoneComboBox();
this.m_siteInfoTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.m_siteLatitudeTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.GpsPositionTextBox();
this.m_siteLongitudeTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.GpsPositionTextBox();
this.m_siteNameAsterisk = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_timeZoneAsterisk = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
this.m_siteNameTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.m_siteAddressTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
this.tableLayoutPanel1.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.m_siteCityTextBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteStateTextBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_countryComboBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteZipTextBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_timezoneComboBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteInfoTextBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteNameTextBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteAddressTextBox)).BeginInit();
this.SuspendLayout();
// 
// tableLayoutPanel1
// 
resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
this.tableLayoutPanel1.Controls.Add(this.label10, 0, 0);
this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
this.tableLayoutPanel1.Controls.Add(this.label7, 0, 6);
this.tableLayoutPanel1.Controls.Add(this.label8, 0, 8);
this.tableLayoutPanel1.Controls.Add(this.label9, 0, 9);
this.tableLayoutPanel1.Controls.Add(this.m_bottomAsterisk, 0, 10);
this.tableLayoutPanel1.Controls.Add(this.m_siteCityTextBox, 1, 2);
this.tableLayoutPanel1.Controls.Add(this.m_siteStateTextBox, 1, 3);
this.tableLayoutPanel1.Controls.Add(this.m_countryComboBox, 1, 4);
this.tableLayoutPanel1.Controls.Add(this.m_siteZipTextBox, 1, 5);
this.tableLayoutPanel1.Controls.Add(this.label14, 1, 6);
this.tableLayoutPanel1.Controls.Add(this.label15, 1, 7);
this.tableLayoutPanel1.Controls.Add(this.m_mandatoryFieldsMessage, 1, 10);
this.tableLayoutPanel1.Controls.Add(this.m_timezoneComboBox, 1, 8);
this.tableLayoutPanel1.Controls.Add(this.m_siteInfoTextBox, 1, 9);
this.tableLayoutPanel1.Controls.Add(this.m_siteLatitudeTextBox, 2, 6);
this.tableLayoutPanel1.Controls.Add(this.m_siteLongitudeTextBox, 2, 7);
this.tableLayoutPanel1.Controls.Add(this.m_siteNameAsterisk, 3, 0);
this.tableLayoutPanel1.Controls.Add(this.m_timeZoneAsterisk, 3, 8);
this.tableLayoutPanel1.Controls.Add(this.m_siteNameTextBox, 1, 0);
this.tableLayoutPanel1.Controls.Add(this.m_siteAddressTextBox, 1, 1);
this.tableLayoutPanel1.Name = "tableLayoutPanel1";
// 
// label10
// 
resources.ApplyResources(this.label10, "label10");
this.label10.Name = "label10";
// 
// label1
// 
resources.ApplyResources(this.label1, "label1");
this.label1.Name = "label1";
// 
// label3
// 
resources.ApplyResources(this.label3, "label3");
this.label3.Name = "label3";
// 
// label4
// 
resources.ApplyResources(this.label4, "label4");
this.label4.Name = "label4";
// 
// label5
// 
resources.ApplyResources(this.label5, "label5");
this.label5.Name = "label5";
// 
// label6
// 
resources.ApplyResources(this.label6, "label6");
this.label6.Name = "label6";
// 
// label7
// 
resources.ApplyResources(this.label7, "label7");
this.label7.Name = "label7";
// 
// label8
// 
resources.ApplyResources(this.label8, "label8");
this.label8.Name = "label8";
// 
// label9
// 
resources.ApplyResources(this.label9, "label9");
this.label9.Name = "label9";
// 
// m_bottomAsterisk
// 
resources.ApplyResources(this.m_bottomAsterisk, "m_bottomAsterisk");
this.m_bottomAsterisk.ForeColor = System.Drawing.Color.Red;
this.m_bottomAsterisk.Name = "m_bottomAsterisk";
// 
// m_siteCityTextBox
// 
this.m_siteCityTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteCityTextBox, 2);
this.m_siteCityTextBox.Culture = null;
this.m_siteCityTextBox.DateOnly = false;
this.m_siteCityTextBox.DecimalOnly = false;
this.m_siteCityTextBox.DigitOnly = false;
resources.ApplyResources(this.m_siteCityTextBox, "m_siteCityTextBox");
this.m_siteCityTextBox.HelpID = null;
this.m_siteCityTextBox.IPAddrOnly = false;
this.m_siteCityTextBox.IpOrDns = false;
this.m_siteCityTextBox.Name = "m_siteCityTextBox";
this.m_siteCityTextBox.OverflowIndicatorToolTipText = null;
this.m_siteCityTextBox.PropertyBag = null;
this.m_siteCityTextBox.PropertyName = "";
this.m_siteCityTextBox.RegularExpression = "";
this.m_siteCityTextBox.ShowTipOnFailedValidation = true;
this.m_siteCityTextBox.UseLocaleDefault = false;
// 
// m_siteStateTextBox
// 
this.m_siteStateTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteStateTextBox, 2);
this.m_siteStateTextBox.Culture = null;
this.m_siteStateTextBox.DateOnly = false;
this.m_siteStateTextBox.DecimalOnly = false;
this.m_siteStateTextBox.DigitOnly = false;
resources.ApplyResources(this.m_siteStateTextBox, "m_siteStateTextBox");
this.m_siteStateTextBox.HelpID = null;
this.m_siteStateTextBox.IPAddrOnly = false;
this.m_siteStateTextBox.IpOrDns = false;
this.m_siteStateTextBox.Name = "m_siteStateTextBox";
this.m_siteStateTextBox.OverflowIndicatorToolTipText = null;
this.m_siteStateTextBox.PropertyBag = null;
this.m_siteStateTextBox.PropertyName = "";
this.m_siteStateTextBox.RegularExpression = "";
this.m_siteStateTextBox.ShowTipOnFailedValidation = true;
this.m_siteStateTextBox.UseLocaleDefault = false;
// 
// m_countryComboBox
// 
this.tableLayoutPanel1.SetColumnSpan(this.m_countryComboBox, 2);
resources.ApplyResources(this.m_countryComboBox, "m_countryComboBox");
this.m_countryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.m_countryComboBox.HelpID = null;
this.m_countryComboBox.IgnoreThemeBackground = true;
this.m_countryComboBox.MaxLength = 50;
this.m_countryComboBox.Name = "m_countryComboBox";
this.m_countryComboBox.PropertyBag = null;
this.m_countryComboBox.PropertyName = "";
this.m_countryComboBox.Sorted = true;
this.m_countryComboBox.SuppressDropDownEvent = false;
// 
// m_siteZipTextBox
// 
this.m_siteZipTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteZipTextBox, 2);
this.m_siteZipTextBox.Culture = null;
this.m_siteZipTextBox.DateOnly = false;
this.m_siteZipTextBox.DecimalOnly = false;
this.m_siteZipTextBox.DigitOnly = false;
this.m_siteZipTextBox.HelpID = null;
this.m_siteZipTextBox.IPAddrOnly = false;
this.m_siteZipTextBox.IpOrDns = false;
resources.ApplyResources(this.m_siteZipTextBox, "m_siteZipTextBox");
this.m_siteZipTextBox.MinimumSize = new System.Drawing.Size(142, 20);
this.m_siteZipTextBox.Name = "m_siteZipTextBox";
this.m_siteZipTextBox.OverflowIndicatorToolTipText = null;
this.m_siteZipTextBox.PropertyBag = null;
this.m_siteZipTextBox.PropertyName = "";
this.m_siteZipTextBox.RegularExpression = "";
this.m_siteZipTextBox.ShowTipOnFailedValidation = true;
this.m_siteZipTextBox.UseLocaleDefault = false;
// 
// label14
// 
resources.ApplyResources(this.label14, "label14");
this.label14.Name = "label14";
// 
// label15
// 
resources.ApplyResources(this.label15, "label15");
this.label15.Name = "label15";
// 
// m_mandatoryFieldsMessage
// 
this.tableLayoutPanel1.SetColumnSpan(this.m_mandatoryFieldsMessage, 2);
resources.ApplyResources(this.m_mandatoryFieldsMessage, "m_mandatoryFieldsMessage");
this.m_mandatoryFieldsMessage.Name = "m_mandatoryFieldsMessage";
// 
// m_timezoneComboBox
// 
this.tableLayoutPanel1.SetColumnSpan(this.m_timezoneComboBox, 2);
resources.ApplyResources(this.m_timezoneComboBox, "m_timezoneComboBox");
this.m_timezoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.m_timezoneComboBox.HelpID = null;
this.m_timezoneComboBox.IgnoreThemeBackground = true;
this.m_timezoneComboBox.MaxLength = 255;
this.m_timezoneComboBox.Name = "m_timezoneComboBox";
this.m_timezoneComboBox.PropertyBag = null;
this.m_timezoneComboBox.PropertyName = "";
this.m_timezoneComboBox.ReadOnly = true;
this.m_timezoneComboBox.SuppressDropDownEvent = false;
// 
// m_siteInfoTextBox
// 
this.m_siteInfoTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteInfoTextBox, 2);
this.m_siteInfoTextBox.Culture = null;
this.m_siteInfoTextBox.DateOnly = false;
this.m_siteInfoTextBox.DecimalOnly = false;
this.m_siteInfoTextBox.DigitOnly = false;
resources.ApplyResources(this.m_siteInfoTextBox, "m_siteInfoTextBox");
this.m_siteInfoTextBox.HelpID = null;
this.m_siteInfoTextBox.IPAddrOnly = false;
this.m_siteInfoTextBox.IpOrDns = false;
this.m_siteInfoTextBox.Name = "m_siteInfoTextBox";
this.m_siteInfoTextBox.OverflowIndicatorToolTipText = null;
this.m_siteInfoTextBox.PropertyBag = null;
this.m_siteInfoTextBox.PropertyName = "";
this.m_siteInfoTextBox.RegularExpression = "";
this.m_siteInfoTextBox.ShowTipOnFailedValidation = true;
this.m_siteInfoTextBox.UseLocaleDefault = false;
// 
// m_siteLatitudeTextBox
// 
this.m_siteLatitudeTextBox.Latitude = double.NaN;
resources.ApplyResources(this.m_siteLatitudeTextBox, "m_siteLatitudeTextBox");
this.m_siteLatitudeTextBox.Longitude = double.NaN;
this.m_siteLatitudeTextBox.MinimumSize = new System.Drawing.Size(142, 20);
this.m_siteLatitudeTextBox.Name = "m_siteLatitudeTextBox";
this.m_siteLatitudeTextBox.Type = Syravex.VideoSolutions.ControlCenter.UI.Controls.GpsPositionTextBox.PositionType.Latitude;
// 
// m_siteLongitudeTextBox
// 
this.m_siteLongitudeTextBox.Latitude = double.NaN;
resources.ApplyResources(this.m_siteLongitudeTextBox, "m_siteLongitudeTextBox");
this.m_siteLongitudeTextBox.Longitude = double.NaN;
this.m_siteLongitudeTextBox.MinimumSize = new System.Drawing.Size(142, 20);
this.m_siteLongitudeTextBox.Name = "m_siteLongitudeTextBox";
this.m_siteLongitudeTextBox.Type = Syravex.VideoSolutions.ControlCenter.UI.Controls.GpsPositionTextBox.PositionType.Longitude;
// 
// m_siteNameAsterisk
// 
resources.ApplyResources(this.m_siteNameAsterisk, "m_siteNameAsterisk");
this.m_siteNameAsterisk.ForeColor = System.Drawing.Color.Red;
this.m_siteNameAsterisk.Name = "m_siteNameAsterisk";
// 
// m_timeZoneAsterisk
// 
resources.ApplyResources(this.m_timeZoneAsterisk, "m_timeZoneAsterisk");
this.m_timeZoneAsterisk.ForeColor = System.Drawing.Color.Red;
this.m_timeZoneAsterisk.Name = "m_timeZoneAsterisk";
// 
// m_siteNameTextBox
// 
this.m_siteNameTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteNameTextBox, 2);
this.m_siteNameTextBox.Culture = null;
this.m_siteNameTextBox.DateOnly = false;
this.m_siteNameTextBox.DecimalOnly = false;
this.m_siteNameTextBox.DigitOnly = false;
resources.ApplyResources(this.m_siteNameTextBox, "m_siteNameTextBox");
this.m_siteNameTextBox.HelpID = null;
this.m_siteNameTextBox.IPAddrOnly = false;
this.m_siteNameTextBox.IpOrDns = false;
this.m_siteNameTextBox.Name = "m_siteNameTextBox";
this.m_siteNameTextBox.OverflowIndicatorToolTipText = null;
this.m_siteNameTextBox.PropertyBag = null;
this.m_siteNameTextBox.PropertyName = "";
this.m_siteNameTextBox.RegularExpression = "";
this.m_siteNameTextBox.ShowTipOnFailedValidation = true;
this.m_siteNameTextBox.UseLocaleDefault = false;
// 
// m_siteAddressTextBox
// 
this.m_siteAddressTextBox.AllowEmptyValue = false;
this.tableLayoutPanel1.SetColumnSpan(this.m_siteAddressTextBox, 2);
this.m_siteAddressTextBox.Culture = null;
this.m_siteAddressTextBox.DateOnly = false;
this.m_siteAddressTextBox.DecimalOnly = false;
this.m_siteAddressTextBox.DigitOnly = false;
resources.ApplyResources(this.m_siteAddressTextBox, "m_siteAddressTextBox");
this.m_siteAddressTextBox.HelpID = null;
this.m_siteAddressTextBox.IPAddrOnly = false;
this.m_siteAddressTextBox.IpOrDns = false;
this.m_siteAddressTextBox.Name = "m_siteAddressTextBox";
this.m_siteAddressTextBox.OverflowIndicatorToolTipText = null;
this.m_siteAddressTextBox.PropertyBag = null;
this.m_siteAddressTextBox.PropertyName = "";
this.m_siteAddressTextBox.RegularExpression = "";
this.m_siteAddressTextBox.ShowTipOnFailedValidation = true;
this.m_siteAddressTextBox.UseLocaleDefault = false;
// 
// CurrentSiteGeneralPage
// 
resources.ApplyResources(this, "$this");
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(this.tableLayoutPanel1);
this.Name = "CurrentSiteGeneralPage";
this.tableLayoutPanel1.ResumeLayout(false);
this.tableLayoutPanel1.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.m_siteCityTextBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteStateTextBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_countryComboBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteZipTextBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_timezoneComboBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteInfoTextBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteNameTextBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.m_siteAddressTextBox)).EndInit();
this.ResumeLayout(false);

		}
		#endregion Methods - Windows Form Designer generated code

		/// <summary>
		/// The m_ controls are the ones the data methods read and write. The numbered labels only
		/// show resource text.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		private ControlCenterLabel label1;
		private ControlCenterLabel m_bottomAsterisk;
		private ControlCenterTextBox m_siteCityTextBox;
		private ControlCenterLabel label3;
		private ControlCenterLabel label4;
		private ControlCenterLabel label5;
		private ControlCenterLabel label6;
		private ControlCenterLabel label7;
		private ControlCenterLabel label8;
		private ControlCenterLabel label9;
		private ControlCenterLabel label10;
		private ControlCenterLabel m_siteNameAsterisk;
		private ControlCenterLabel m_mandatoryFieldsMessage;
		private ControlCenterLabel m_timeZoneAsterisk;
		private ControlCenterLabel label14;
		private ControlCenterLabel label15;
		private ControlCenterTextBox m_siteNameTextBox;
		private ControlCenterTextBox m_siteStateTextBox;
		private ControlCenterTextBox m_siteZipTextBox;
		private TimezoneComboBox m_timezoneComboBox;
		private GpsPositionTextBox m_siteLatitudeTextBox;
		private GpsPositionTextBox m_siteLongitudeTextBox;
		private ControlCenterTextBox m_siteInfoTextBox;
		private CountryComboBox m_countryComboBox;
		private ControlCenterTextBox m_siteAddressTextBox;
	}
}
