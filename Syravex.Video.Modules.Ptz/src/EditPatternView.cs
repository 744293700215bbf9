/*
 * WinForms view that lists a camera's PTZ patterns and lets the user delete the selected one after
 * confirming. OnLoad shows a "Loading..." placeholder and asks the presenter to start loading; the
 * presenter later sets Patterns, possibly from a worker thread, which refills the list on the UI
 * thread. A deletion goes through the presenter, and the view records the removed item's index so
 * that, when the refreshed list arrives, the item just above it is selected. The Remove button is
 * enabled only while a real pattern is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Ptz.BusinessEntities;

namespace Syravex.Video.Modules.Ptz
{
    [SmartPart]
    public class EditPatternView : UserControl, IEditPatternView
    {

        #region constructors

        public EditPatternView()
        {
            InitializeComponent();
            Initialize();

            // F1 help is forwarded to the presenter, which publishes the help topic for this
            // dialog.
            HelpRequested += new HelpEventHandler(this.EditPatternView_HelpRequested);
        }

        void EditPatternView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        #endregion

        #region private methods

        private void Initialize()
        {
            // Skipped at design time, when the localization singleton should not be touched.
            if (!DesignMode)
            {
                btnClose.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                btnRemove.Text = ReviewLocalizationManager.Instance.LocalizeString("Remove");

                btnRemove.Enabled = (m_PatternsListBox.SelectedIndex != -1);
            }
        }

        #endregion

        #region overrides

        protected override void OnLoad(EventArgs e)
        {
            // The placeholder stays until the presenter's first Patterns assignment clears the
            // list.
            m_PatternsListBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
            // The presenter must already be injected here, since OnViewReady starts the
            // asynchronous pattern load.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion

        #region control events

        private void btnRemove_Click(object sender, EventArgs e)
        {
            PatternListViewItem selectedItem = m_PatternsListBox.SelectedItem as PatternListViewItem;

            // Only a Yes answer deletes; No and Cancel, or a selected item that is not a
            // PatternListViewItem, such as the placeholder string, do nothing.
            if (selectedItem != null)
                if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Are you sure that you would like to delete:") + selectedItem.Pattern.Name + "?",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes) 
                {
                    Presenter.RemovePattern(selectedItem);

                    // The flag and index are read by HandleSelectedIndex on the next list refresh
                    // to choose which item to select.
                    m_ItemDeleted = true;
                    m_SelectedIndex = m_PatternsListBox.SelectedIndex;
                }
        }

        private void listBoxPatterns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares against the localized placeholder text so that selecting "Loading..." does
            // not enable Remove.
            btnRemove.Enabled = (m_PatternsListBox.SelectedIndex != -1) && (m_PatternsListBox.SelectedItem.ToString() != ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
        }

        #endregion

        #region public members

        public IEnumerable<PatternListViewItem> Patterns { set { FillListBox(value); } }

        #endregion

        #region members

        private void FillListBox(IEnumerable<PatternListViewItem> patterns)
        {
            // The presenter can set Patterns from a background thread; in that case the call is
            // re-posted to the UI thread with BeginInvoke and this call returns.
            if (InvokeRequired)
            {
                GenericEventHandler<IEnumerable<PatternListViewItem>> method = new GenericEventHandler<IEnumerable<PatternListViewItem>>(FillListBox);
                BeginInvoke(method, new object[] { patterns });
                return;
            }

            m_PatternsListBox.Items.Clear();

            foreach(PatternListViewItem item in patterns)
                m_PatternsListBox.Items.Add(item);

            HandleSelectedIndex();
        }

        private void HandleSelectedIndex()
        {
            // After a delete, the item above the removed one is selected; for example, deleting
            // index 3 selects 2, and deleting index 0 selects the new first item. With no pending
            // delete, or an empty list, nothing is selected and Remove is disabled.
            if ((m_ItemDeleted) && (m_PatternsListBox.Items.Count > 0))
            {
                if (m_SelectedIndex == 0)
                    m_PatternsListBox.SelectedIndex = 0;
                else
                    m_PatternsListBox.SelectedIndex = m_SelectedIndex - 1;

                m_ItemDeleted = false;
            }
            else
            {
                btnRemove.Enabled = false;
            }
        }

        #endregion

        #region private Members

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it along with the designer components.
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Designer generated code

        private void InitializeComponent()
        {
            this.btnClose = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.btnRemove = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.m_PatternsListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoFitText = false;
            this.btnClose.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnClose.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(156, 44);
            this.btnClose.Name = "btnClose";
            this.btnClose.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 53;
            this.btnClose.Text = "Close";
            this.btnClose.ToolTip = "";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.AutoFitText = false;
            this.btnRemove.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnRemove.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnRemove.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRemove.Location = new System.Drawing.Point(156, 15);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 52;
            this.btnRemove.Text = "Remove";
            this.btnRemove.ToolTip = "";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // m_PatternsListBox
            // 
            this.m_PatternsListBox.FormattingEnabled = true;
            this.m_PatternsListBox.Location = new System.Drawing.Point(13, 15);
            this.m_PatternsListBox.Name = "m_PatternsListBox";
            this.m_PatternsListBox.Size = new System.Drawing.Size(137, 212);
            this.m_PatternsListBox.TabIndex = 51;
            this.m_PatternsListBox.SelectedIndexChanged += new System.EventHandler(this.listBoxPatterns_SelectedIndexChanged);
            // 
            // EditPatternView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.m_PatternsListBox);
            this.Name = "EditPatternView";
            this.Size = new System.Drawing.Size(244, 248);
            this.ResumeLayout(false);

        }
        
        #endregion

        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnClose;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton btnRemove;
        private System.Windows.Forms.ListBox m_PatternsListBox;

        private bool m_ItemDeleted = false;
        private int m_SelectedIndex = 0;

        #endregion

        #region properties

        private EditPatternViewPresenter _presenter;
        /// <summary>
        /// CreateNew makes the dependency injector build a new presenter for this view; the setter
        /// links it back to the view through the presenter's View property.
        /// </summary>
        [CreateNew]
        public EditPatternViewPresenter Presenter
        {
            get { return this._presenter; }
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        #endregion
    }
}
