/*
 * Shows output relays in a list, with buttons that open or close the selected relay. The object
 * builder injects the presenter through the Presenter setter, which also sets the presenter's View
 * to this control. OnLoad shows a placeholder row, then asks the presenter for the list, which
 * arrives through the OutputRelays setter and rebuilds the rows. Each row keeps its relay object
 * in Tag, so selection, button enabling and toggling all read or change that same object. The
 * button states are worked out again after every fill, selection change and toggle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Interfaces;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Syravex.Video.Modules.OutputRelays
{
    [SmartPart]
    public partial class ToggleOutputRelaysToolbarView : UserControl, IToggleOutputRelaysToolbarView
    {
        #region Properties

        /// <summary>
        /// The presenter needs View set here before OnViewReady, because UpdateView pushes the
        /// relay list through View.
        /// </summary>
        [CreateNew]
        public ToggleOutputRelaysToolbarViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion
        private int m_SelectedIndex;
        private ToggleOutputRelaysToolbarViewPresenter _presenter;

        #region Public Methods
        public ToggleOutputRelaysToolbarView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the designer texts;
            // with no row selected yet, both toggle buttons start disabled.
            Initialize();

            // Help requests such as F1 are passed on to the presenter.
            this.HelpRequested += new HelpEventHandler(AuxiliaryToolbarView_HelpRequested);
        }

        private void AuxiliaryToolbarView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        protected override void OnLoad(EventArgs e)
        {
            // This placeholder row has no Tag, and FillListBox clears it when the relay list is
            // assigned.
            m_outputRelayListView.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
            // The presenter answers by assigning its relay list to OutputRelays, which replaces
            // every row.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void btnOpenOutputRelay_Click(object sender, EventArgs e)
        {
            SetOutputRelay(true);
        }

        private void btnCloseOutputRelay_Click(object sender, EventArgs e)
        {
            SetOutputRelay(false);
        }

        /// <summary>
        /// The relay object in the row's Tag gets the new state before the service call and gets
        /// its previous state back if the call returns false, so the buttons and the State column
        /// keep showing the state the relay still has.
        /// </summary>
        private void SetOutputRelay(Boolean state)
        {
            // With no selected row nothing happens, and both toggle buttons are disabled in that
            // case anyway.
            if (m_outputRelayListView.SelectedItems.Count > 0)
            {
                IReviewOutputRelay outputRelay = (IReviewOutputRelay)m_outputRelayListView.SelectedItems[0].Tag;
                Boolean previousState = outputRelay.State;
                outputRelay.State = state;
                // Example: opening a closed relay sets State to true first; if the service returns
                // false, State goes back to false, so Open stays enabled and the State column
                // keeps saying closed.
                if (_presenter.SetOutputRelay(outputRelay))
                {
                    if (state)
                    {
                        // SubItems[1] is the State column text that FillListBox added after the
                        // name.
                        m_outputRelayListView.SelectedItems[0].SubItems[1].Text = 
                            ReviewLocalizationManager.Instance.LocalizeString("output relay opened");
                    }
                    else
                    {
                        m_outputRelayListView.SelectedItems[0].SubItems[1].Text = 
                            ReviewLocalizationManager.Instance.LocalizeString("output relay closed");
                    }                    
                }
                else
                {
                    outputRelay.State = previousState;
                }
                // Runs after both success and failure, so the only enabled button is the one that
                // flips the relay's current State.
                EnableDisableButtons();
            }
        }

        #endregion
        #region Public Methods

        #endregion

        #region IToggleOutputRelaysToolbarView Interface
        public List<IReviewOutputRelay> OutputRelays
        {
            // Each assignment replaces every row, and a null list just leaves the view empty.
            set { FillListBox(value); }
        }
        #endregion
        #region Private Methods

        private void Initialize()
        {
            m_btnOpenOutputRelay.Text = ReviewLocalizationManager.Instance.LocalizeString("open relay");
            m_btnCloseOutputRelay.Text = ReviewLocalizationManager.Instance.LocalizeString("close relay");
            btnClose.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            EnableDisableButtons();
        }

        private void FillListBox(List<IReviewOutputRelay> outputRelays)
        {
            // A list handed over from a non-UI thread is posted back with BeginInvoke, so the rows
            // are filled later on the UI thread and this call returns at once.
            if (this.InvokeRequired)
            {
                GenericEventHandler<List<IReviewOutputRelay>> d = new GenericEventHandler<List<IReviewOutputRelay>>(FillListBox);
                BeginInvoke(d, new object[] { outputRelays });
                return;
            }
            m_outputRelayListView.Items.Clear();
            if (outputRelays != null)
            {
                foreach (IReviewOutputRelay x in outputRelays)
                {
                    ListViewItem item = new ListViewItem(x.Name); 
                    // The Tag holds the relay object itself, which SetOutputRelay and
                    // EnableDisableButtons later read and change.
                    item.Tag = x;
                    // The State column reads opened when the relay's State is true and closed when
                    // it is false.
                    string state = ReviewLocalizationManager.Instance.LocalizeString("output relay opened");
                    if (!x.State)
                    {
                        state = ReviewLocalizationManager.Instance.LocalizeString("output relay closed");
                    }
                    item.SubItems.Add(state);
                    m_outputRelayListView.Items.Add(item);
                }
            }
            // Clearing the items drops any selection, so this call disables both toggle buttons.
            EnableDisableButtons();
        }

        /// <summary>
        /// At most one toggle button is enabled: Close when the selected relay's State is true,
        /// Open when it is false, and neither when no row is selected.
        /// </summary>
        private void EnableDisableButtons()
        {
            if (m_outputRelayListView.SelectedItems.Count == 0)
            {
                m_btnOpenOutputRelay.Enabled = false;
                m_btnCloseOutputRelay.Enabled = false;
                return;
            }
            IReviewOutputRelay outputRelay = (IReviewOutputRelay)m_outputRelayListView.SelectedItems[0].Tag;
            if (outputRelay.State)
            {
                m_btnOpenOutputRelay.Enabled = false;
                m_btnCloseOutputRelay.Enabled = true;
            }
            else
            {                
                m_btnOpenOutputRelay.Enabled = true;
                m_btnCloseOutputRelay.Enabled = false;
            }
        }




        #endregion
        private void m_outputRelayListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDisableButtons();
        }
    
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The view owns its presenter and disposes it along with the designer components.
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


    }
}
