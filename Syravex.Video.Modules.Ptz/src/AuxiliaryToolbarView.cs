/*
 * A WinForms control that lists auxiliary numbers and lets the user set or clear the selected one
 * through its presenter. The list shows a localized Loading... placeholder until the
 * MaxAuxiliaries setter fills it with 0 through the given maximum, possibly from another thread.
 * Set and Clear parse the selected item as an integer, pass it to the presenter and remember its
 * index, which picks the selection the next time the list is filled. Close only publishes a global
 * event.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// AuxiliaryToolbarView
    /// </summary>
    [SmartPart]
    public partial class AuxiliaryToolbarView : UserControl, IAuxiliaryToolbarView
    {
        /// <summary>
        /// Index of the item last set or cleared; it starts at 0 and is read by HandleSelectedIndex
        /// after a refill.
        /// </summary>
        int m_SelectedIndex;
        private AuxiliaryToolbarViewPresenter _presenter;

        /// <summary>
        /// AuxiliaryToolbarView
        /// </summary>
        public AuxiliaryToolbarView()
        {
            InitializeComponent();
            Initialize();
            this.HelpRequested += new HelpEventHandler(this.AuxiliaryToolbarView_HelpRequested);
        }

        void AuxiliaryToolbarView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The placeholder is added with nothing selected, so the buttons disabled by
            // Initialize stay disabled until FillListBox runs.
            m_AuxiliaryNumsListBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// btnSetAuxiliary_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetAuxiliary_Click(object sender, EventArgs e)
        {
            if (m_AuxiliaryNumsListBox.SelectedItem != null)
            {
                // Items are the integers added by FillListBox, so their text converts back; for
                // example, the item 3 gives auxNum 3.
                int auxNum = System.Convert.ToInt32(this.m_AuxiliaryNumsListBox.SelectedItem.ToString());  
                Presenter.SetAuxiliaryNum(auxNum);
                m_SelectedIndex = m_AuxiliaryNumsListBox.SelectedIndex;
            }
        }

        /// <summary>
        /// btnClearAuxiliary_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearAuxiliary_Click(object sender, EventArgs e)
        {
            if (m_AuxiliaryNumsListBox.SelectedItem != null)
            {
                int auxNum = System.Convert.ToInt32(this.m_AuxiliaryNumsListBox.SelectedItem.ToString());
                Presenter.ClearAuxiliaryNum(auxNum);
                m_SelectedIndex = m_AuxiliaryNumsListBox.SelectedIndex;
            }
        }

        /// <summary>
        /// btnClose_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close only publishes this global topic; the view does not remove itself here.
            _presenter.WorkItem.EventTopics["AuxiliryViewClosed"].Fire(this, EventArgs.Empty, _presenter.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// m_AuxiliaryNumsListBox_SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_AuxiliaryNumsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both buttons are enabled only for a real selection, so the Loading... placeholder is
            // never handed to Convert.ToInt32.
            btnClearAuxiliary.Enabled = btnSetAuxiliary.Enabled = m_AuxiliaryNumsListBox.SelectedIndex != -1 && m_AuxiliaryNumsListBox.SelectedItem.ToString() != ReviewLocalizationManager.Instance.LocalizeString("Loading...");
        }
        /// <summary>
        /// Maximum number of auxiliaries
        /// </summary>
        public int MaxAuxiliaries
        {
            set
            {
                // Passing -1 clears the list and disables the buttons instead of filling it.
                FillListBox(value);
            }
        }

        private void Initialize()
        {
            btnSetAuxiliary.Text = ReviewLocalizationManager.Instance.LocalizeString("Set");
            btnClearAuxiliary.Text = ReviewLocalizationManager.Instance.LocalizeString("Clear");
            btnClose.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            EnableDisableButtons();
        }

        private void FillListBox(int maxAuxiliaries)
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler<int> del = new GenericEventHandler<int>(FillListBox);
                // BeginInvoke queues the same call on the UI thread and returns at once, so the
                // setter can be used from a worker thread without waiting for the list.
                this.BeginInvoke(del, new object[] { maxAuxiliaries });
            }
            else
            {
                m_AuxiliaryNumsListBox.Items.Clear();
                if (maxAuxiliaries != -1)
                {
                    // The range is inclusive: maxAuxiliaries 3 gives four items, 0, 1, 2 and 3. A
                    // value below -1 adds nothing, and HandleSelectedIndex then disables the
                    // buttons.
                    for (int i = 0; i <= maxAuxiliaries; i++)
                    {
                        m_AuxiliaryNumsListBox.Items.Add(i);
                    }
                    HandleSelectedIndex();
                }
                else
                {
                    EnableDisableButtons();
                }
            }
        }

        private void HandleSelectedIndex()
        {
            if (m_AuxiliaryNumsListBox.Items.Count > 0)
            {
                // A stored index of 0 selects the first item, and any other stored index n selects
                // n - 1; for example, 3 selects the item at index 2. Setting SelectedIndex after
                // the Clear raises SelectedIndexChanged, which re-enables the buttons.
                if (m_SelectedIndex == 0)
                    m_AuxiliaryNumsListBox.SelectedIndex = 0;
                else
                    m_AuxiliaryNumsListBox.SelectedIndex = m_SelectedIndex - 1;
            }
            else
            {
                EnableDisableButtons();
            }
        }

        private void EnableDisableButtons()
        {
            this.btnSetAuxiliary.Enabled =
                this.btnClearAuxiliary.Enabled =
                this.m_AuxiliaryNumsListBox.Items.Count > 0;
        }

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">Disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the control that received it through the
                // Presenter setter.
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Presenter
        /// </summary>
        [CreateNew]
        public AuxiliaryToolbarViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
            get
            {
                return this._presenter;
            }
        }

    }
}
