/*
 * Lists the PTZ presets of one camera and forwards Add, Update and Remove to
 * EditPresetViewPresenter, which the object builder injects through the Presenter property. On
 * load the list shows a localized "Loading..." placeholder, and the presenter reads the presets on
 * a worker thread. The result arrives through the write-only Presets property, which moves the
 * work to the UI thread and refills the list. When a deletion is acknowledged the presenter
 * refills the list again, and two fields let the view select a neighbour of the removed item.
 * Update and Remove are enabled only while a real preset is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Ptz.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// User interface control used to populate the list of PTZ presets. 
    /// </summary>
    [SmartPart]
    public partial class EditPresetView : UserControl, IEditPresetView
    {
        /// <summary>
        /// Set by btnRemove_Click so that the next refill knows it follows a removal.
        /// HandleSelectedIndex clears it once it has restored a selection.
        /// </summary>
        private bool m_ItemDeleted;
        /// <summary>
        /// Position the removed item had before the refill. HandleSelectedIndex uses it to pick the
        /// item to select next.
        /// </summary>
        private int m_SelectedIndex;
        /// <summary>
        /// Assigned through the Presenter property. OnLoad and the help handler call it without a
        /// null check, so it must be injected before the control loads.
        /// </summary>
        private EditPresetViewPresenter _presenter;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditPresetView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it overwrites the designer's texts, locations
            // and sizes. The list is still empty at this point, so Remove and Update start
            // disabled.
            Initialize();
            HelpRequested += new HelpEventHandler(EditPresetView_HelpRequested);
        }

        void EditPresetView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// Initialize Localize and Dynamic layout.
        /// </summary>
        private void Initialize()
        {
            //Localize
            btnAdd.Text = ReviewLocalizationManager.Instance.LocalizeString("Add");
            btnClose.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            btnRemove.Text = ReviewLocalizationManager.Instance.LocalizeString("Remove");
            btnEdit.Text = ReviewLocalizationManager.Instance.LocalizeString("Edit");

            //Dynamic Loctaion
            btnAdd.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnAdd, "Syravex.Video.Modules.Ptz");
            btnClose.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnClose, "Syravex.Video.Modules.Ptz");
            btnRemove.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnRemove, "Syravex.Video.Modules.Ptz");
            btnEdit.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnEdit, "Syravex.Video.Modules.Ptz");

            //Dynamic Size
            m_PresetListBox.Size = ReviewLocalizationManager.Instance.GetDynamicSize(m_PresetListBox, "Syravex.Video.Modules.Ptz");
            btnAdd.Size = ReviewLocalizationManager.Instance.GetDynamicSize(btnAdd, "Syravex.Video.Modules.Ptz");
            btnClose.Size = ReviewLocalizationManager.Instance.GetDynamicSize(btnClose, "Syravex.Video.Modules.Ptz");
            btnRemove.Size = ReviewLocalizationManager.Instance.GetDynamicSize(btnRemove, "Syravex.Video.Modules.Ptz");
            btnEdit.Size = ReviewLocalizationManager.Instance.GetDynamicSize(btnEdit, "Syravex.Video.Modules.Ptz");
            btnRemove.Enabled = m_PresetListBox.Items.Count > 0;
            btnEdit.Enabled = m_PresetListBox.Items.Count > 0;
        }

        /// <summary>
        /// Handles the load event.
        /// </summary>
        /// <param name="e">
        /// Passed in <see cref="EventArgs"/> data..
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The placeholder is plain text, not a PresetListViewItem. FillListBox clears it when
            // the presets arrive, and the selection handler compares against the same localized
            // string so the placeholder never enables the buttons.
            m_PresetListBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));//Localize

            // Starts the asynchronous load. The presenter's worker thread later sets Presets.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Presenter.AddPreset();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            var item = m_PresetListBox.SelectedItem as PresetListViewItem;
            string presetName = item.Preset.Name;
            var presetNum = item.Preset.Number;
            Presenter.EditPresetDetails(presetName, presetNum);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            var item = m_PresetListBox.SelectedItem as PresetListViewItem;
            if (item != null)
            {
                Presenter.RemovePreset(item);
                m_ItemDeleted = true;
                // Read after RemovePreset while the removed item is still in the list, so this is
                // its old position.
                m_SelectedIndex = m_PresetListBox.SelectedIndex;
            }
        }

        /// <summary>
        /// List box selection to enable or disable Add and Edit button.
        /// </summary>
        private void listBoxPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both buttons need a selection, and that selection must not be the "Loading..."
            // placeholder, which is recognised by its localized text.
            btnRemove.Enabled = (m_PresetListBox.SelectedIndex != -1) && m_PresetListBox.SelectedItem.ToString() != ReviewLocalizationManager.Instance.LocalizeString("Loading...");
            btnEdit.Enabled = (m_PresetListBox.SelectedIndex != -1) && m_PresetListBox.SelectedItem.ToString() != ReviewLocalizationManager.Instance.LocalizeString("Loading...");
        }

        /// <summary>
        /// Set Presets list to presets input parameter.
        /// </summary>
        public IEnumerable<PresetListViewItem> Presets
        {
            set { FillListBox(value); }
        }

        /// <summary>
        /// Fills list box with presets present in input parameter. 
        /// </summary>
        /// <param name="presets"> Objects populating the list box. </param>
        private void FillListBox(IEnumerable<PresetListViewItem> presets)
        {
            // The presenter sets Presets from its worker thread, so the call is posted to the UI
            // thread with BeginInvoke and returns without waiting. The posted call then takes the
            // else branch.
            if (InvokeRequired)
            {
                GenericEventHandler<IEnumerable<PresetListViewItem>> eh = FillListBox;
                BeginInvoke(eh, new object[] { presets });
            }
            else
            {
                // Clearing first removes the placeholder and any earlier entries, so each call
                // shows exactly the given presets.
                m_PresetListBox.Items.Clear();

                foreach (var preset in presets)
                {
                    m_PresetListBox.Items.Add(preset);
                }
                HandleSelectedIndex();
            }
        }

        /// <summary>
        /// Set preset list box selected item index after item deletion.
        /// </summary>
        private void HandleSelectedIndex()
        {
            // Example: removing index 3 of five items refills four and selects index 2, while
            // removing index 0 selects index 0, which is the former second item. Setting
            // SelectedIndex raises SelectedIndexChanged, and that handler re-enables Remove and
            // Update.
            if (m_ItemDeleted && m_PresetListBox.Items.Count > 0)
            {
                if (m_SelectedIndex == 0)
                {
                    m_PresetListBox.SelectedIndex = 0;
                }
                else
                {
                    m_PresetListBox.SelectedIndex = (m_SelectedIndex - 1);
                }
                m_ItemDeleted = false;
            }
            else
            {
                // Any other refill, such as the first load or one that leaves the list empty, has
                // nothing selected, so both buttons are disabled.
                btnRemove.Enabled = false;
                btnEdit.Enabled = false;
            }
        }

        #region BASE_OVERRIDES

        /// <summary>
        /// Clean up all used resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> if managed resources
        /// should be disposed; otherwise, <see langword="false"/>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose the Presenter
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                // Dispose the control's components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// 
        /// <value>The presenter.</value>
        [CreateNew]
        public EditPresetViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                // Links the presenter back to this view so that it can push presets through
                // IEditPresetView.
                _presenter.View = this;
            }
        }
    }
}
