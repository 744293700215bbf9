/*
 * A WinForms control for naming a PTZ preset and picking its number, in either add or update mode.
 * Its presenter is injected and linked back through the Presenter setter. That must happen before
 * the control loads, because OnLoad, help and the click handlers all call into it. The presenter
 * switches the mode through IsUpdateChanged. Add or Update copies the name and number into the
 * presenter, and the position check box writes IsSetPosition, so the outcome is read from the
 * presenter afterwards.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Ptz
{
   
    /// <summary>
    /// AddPresetView
    /// </summary>
    [SmartPart]
    public partial class AddPresetView : UserControl, IAddPresetView
    {
        private AddPresetViewPresenter _presenter;

        /// <summary>
        /// AddPresetView
        /// </summary>
        public AddPresetView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the designer texts
            // rather than being overwritten by them.
            LocalizeView();
            this.HelpRequested += new HelpEventHandler(this.AddPresetView_HelpRequested);
        }

        void AddPresetView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			_presenter.HelpRequested();
		}

        private void LocalizeView()
        {
            checkBoxUpdatePosition.Text = ReviewLocalizationManager.Instance.LocalizeString("Update Position:");
            labelNewPresetName.Text = ReviewLocalizationManager.Instance.LocalizeString("new preset name:");
            labelNextPresetNum.Text = ReviewLocalizationManager.Instance.LocalizeString("Preset Number:");
            btnAdd.Text = ReviewLocalizationManager.Instance.LocalizeString("Add");
            btnUpdate.Text = ReviewLocalizationManager.Instance.LocalizeString("Update");
            btnCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");

            // The label's size and the number box's location are recomputed by the localization
            // manager from each control and this assembly's name, after the label text has been
            // localized.
            labelNextPresetNum.Size = ReviewLocalizationManager.Instance.GetDynamicSize(labelNextPresetNum, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            m_PresetNumber.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_PresetNumber, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// PresetName
        /// </summary>
        public string PresetName
        {
            get
            {
                return m_PresetName.Text;
            }
            set
            {
                m_PresetName.Text = value;
            }
        }

        /// <summary>
        /// PresetNumber
        /// </summary>
        public int PresetNumber
        {
            get
            {
                return (int)m_PresetNumber.Value;
            }
            set
            {
                // The designer limits the box to 0..99, so assigning a value outside that range
                // makes NumericUpDown throw ArgumentOutOfRangeException.
                m_PresetNumber.Value = value;
            }

        }

        /// <summary>
        /// IsUpdateChanged
        /// </summary>
        /// <param name="isUpdate"></param>
        public void IsUpdateChanged(bool isUpdate)
        {
            // Add and Update sit at the same designer position, so toggling visibility swaps one
            // for the other. In update mode the number is locked and the position check box
            // appears. The label text changes only when isUpdate is true and is not restored on
            // false.
            this.btnUpdate.Visible = isUpdate;
            this.btnAdd.Visible = !isUpdate;
            this.m_PresetNumber.Enabled = !isUpdate;
            this.labelNextPresetNum.Enabled = !isUpdate;
            this.checkBoxUpdatePosition.Visible = isUpdate;

            if (isUpdate)
                this.labelNewPresetName.Text = ReviewLocalizationManager.Instance.LocalizeString("preset name:");
        }

        /// <summary>
        /// public AddPresetViewPresenter Presenter
        /// </summary>
        [CreateNew]
        public AddPresetViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                // Linking the view here sets the presenter's View as soon as ObjectBuilder injects
                // the new instance.
                this._presenter.View = this;
            }
            get
            {
                return this._presenter;
            }
        }

        /// <summary>
        /// m_PresetName_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_PresetName_TextChanged(object sender, EventArgs e)
        {
            // Only Add is gated on the name; clearing the text box to an empty string disables
            // Add, while Update keeps its state.
            this.btnAdd.Enabled = m_PresetName.Text.Length > 0;
        }

        /// <summary>
        /// btnUpdate_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The designer gives both Add and Update DialogResult.OK; these handlers only copy the
            // entered name and number to the presenter.
            _presenter.PresetName = PresetName;
            _presenter.PresetNumber = PresetNumber;
        }

        /// <summary>
        /// btn_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Click(object sender, EventArgs e)
        {
            // Runs on each click of the check box, after Checked has toggled. If it is never
            // clicked, the presenter keeps its default true, which matches the check box's
            // designer default.
            if (this.checkBoxUpdatePosition.Checked)
                _presenter.IsSetPosition = true;
            else
                _presenter.IsSetPosition = false;
        }

        /// <summary>
        /// btnAdd_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Same copy as for Update; Add is reachable only once the name is non-empty.
            _presenter.PresetName = PresetName;
            _presenter.PresetNumber = PresetNumber;
        }

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">Disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the control, since the view received it through
                // Presenter.
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }  

    }
}
