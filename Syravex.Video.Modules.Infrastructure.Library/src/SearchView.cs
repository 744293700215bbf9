/*
 * A WinForms search form where the user picks a resource type, each with its own criteria control,
 * chooses sites from a drop-down tree, and starts, cancels or clears a search. Resource types
 * arrive through AddResource and are listed in a combo box; choosing one docks its criteria
 * control in a panel and makes it CurrentResource. SearchViewPresenter decides whether Search is
 * enabled from CurrentResource and the Searching flag, and the view checks again whenever the
 * criteria, the type or the search state changes. Pressing Search sets Searching and raises
 * SearchRequested, and the owner must call SearchCompleted to end that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree;

namespace Syravex.Video.Modules.Infrastructure.Library
{
    /// <summary>
    /// The search form of the live and recorded search panes: a choice of resource type (each
    /// type brings its own criteria view, registered by the module that searches it), the sites to
    /// search in, and Search, Cancel and Clear buttons. The view raises what the user asks for;
    /// its <see cref="Services.BaseSearchViewService"/> carries it out.
    /// </summary>
    public class SearchView : UserControl
    {
        #region Fields

        private IContainer components = null;
        private Label m_ResourceTypeLabel;
        private ComboBox m_ResourceTypeComboBox;
        private Panel m_ResourcePanel;
        private Label m_SitesLabel;
        protected NGDropDownTree SitesDropDown;
        protected Button m_SearchBtn;
        protected Button m_CancelBtn;
        protected Button m_ClearBtn;

        /// <summary>
        /// Maps each criteria view by its description, which is also the text shown in the combo
        /// box. There is one entry per description.
        /// </summary>
        private readonly Dictionary<string, IResourceSearchView> m_Resources = new Dictionary<string, IResourceSearchView>();
        private IResourceSearchView m_CurrentResource;
        private readonly SearchViewPresenter m_Presenter;
        /// <summary>
        /// Set by Search and cleared only by SearchCompleted. While it is true, Search stays
        /// disabled and the resource type cannot be changed.
        /// </summary>
        private bool m_Searching;

        #endregion

        #region Events

        /// <summary>Search was pressed.</summary>
        public event EventHandler SearchRequested;

        /// <summary>Cancel was pressed while a search runs.</summary>
        public event EventHandler CancelRequested;

        /// <summary>Clear was pressed.</summary>
        public event EventHandler ClearRequested;

        #endregion

        #region Constructor

        public SearchView()
        {
            // Built before the controls. The presenter only stores the view here and reads nothing
            // yet.
            m_Presenter = new SearchViewPresenter(this);
            InitializeComponent();

            // Localization and skinning are applied only at run time, not when the form is opened
            // in the designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_ResourceTypeLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Search for");
                m_SitesLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Sites");
                m_SearchBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Search");
                m_CancelBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                m_ClearBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Clear");
                InitSkin();
                // Dispose removes this subscription under the same run-time check.
                SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_ResourceTypeLabel = new Label();
            m_ResourceTypeComboBox = new ComboBox();
            m_ResourcePanel = new Panel();
            m_SitesLabel = new Label();
            SitesDropDown = new NGDropDownTree();
            m_SearchBtn = new Button();
            m_CancelBtn = new Button();
            m_ClearBtn = new Button();
            SuspendLayout();

            m_ResourceTypeLabel.AutoSize = true;
            m_ResourceTypeLabel.Location = new Point(6, 8);
            m_ResourceTypeLabel.Name = "m_ResourceTypeLabel";
            m_ResourceTypeLabel.Text = "Search for";

            m_ResourceTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ResourceTypeComboBox.Location = new Point(6, 26);
            m_ResourceTypeComboBox.Size = new Size(200, 21);
            m_ResourceTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ResourceTypeComboBox.Name = "m_ResourceTypeComboBox";
            m_ResourceTypeComboBox.AccessibleName = "m_ResourceTypeComboBox";
            m_ResourceTypeComboBox.SelectedIndexChanged += new EventHandler(m_ResourceTypeComboBox_SelectedIndexChanged);

            m_ResourcePanel.Location = new Point(6, 52);
            m_ResourcePanel.Size = new Size(200, 60);
            m_ResourcePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ResourcePanel.Name = "m_ResourcePanel";

            m_SitesLabel.AutoSize = true;
            m_SitesLabel.Location = new Point(6, 116);
            m_SitesLabel.Name = "m_SitesLabel";
            m_SitesLabel.Text = "Sites";

            SitesDropDown.Location = new Point(6, 134);
            SitesDropDown.Size = new Size(200, 21);
            SitesDropDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SitesDropDown.Name = "SitesDropDown";
            SitesDropDown.AccessibleName = "SitesDropDown";

            m_SearchBtn.Location = new Point(6, 162);
            m_SearchBtn.Size = new Size(64, 23);
            m_SearchBtn.Name = "m_SearchBtn";
            m_SearchBtn.Text = "Search";
            m_SearchBtn.Click += new EventHandler(m_SearchBtn_Click);

            m_CancelBtn.Location = new Point(74, 162);
            m_CancelBtn.Size = new Size(64, 23);
            m_CancelBtn.Name = "m_CancelBtn";
            m_CancelBtn.AccessibleName = "m_CancelBtn";
            m_CancelBtn.Text = "Cancel";
            m_CancelBtn.Enabled = false;
            m_CancelBtn.Click += new EventHandler(m_CancelBtn_Click);

            m_ClearBtn.Location = new Point(142, 162);
            m_ClearBtn.Size = new Size(64, 23);
            m_ClearBtn.Name = "m_ClearBtn";
            m_ClearBtn.AccessibleName = "m_ClearBtn";
            m_ClearBtn.Text = "Clear";
            m_ClearBtn.Click += new EventHandler(m_ClearBtn_Click);

            Controls.AddRange(new Control[] { m_ResourceTypeLabel, m_ResourceTypeComboBox, m_ResourcePanel, m_SitesLabel, SitesDropDown, m_SearchBtn, m_CancelBtn, m_ClearBtn });
            Name = "SearchView";
            Size = new Size(212, 192);
            // The search pane may be shorter than the form: the buttons are scrolled to.
            AutoScroll = true;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The presenter that checks the search criteria.
        /// </summary>
        public SearchViewPresenter Presenter
        {
            get { return m_Presenter; }
        }

        /// <summary>
        /// The criteria view of the chosen resource type; null until one is registered.
        /// </summary>
        public IResourceSearchView CurrentResource
        {
            get { return m_CurrentResource; }
        }

        /// <summary>
        /// The keys (site IDs) of the checked sites.
        /// </summary>
        public string[] SelectedSites
        {
            get
            {
                // Empty keys and repeated keys are dropped. Example: checked nodes with keys A, B,
                // A and an empty key give [A, B].
                List<string> sites = new List<string>();
                if (SitesDropDown.Tree.CheckedChildrenNodes != null)
                {
                    foreach (NGTreeNode node in SitesDropDown.Tree.CheckedChildrenNodes)
                    {
                        if (!string.IsNullOrEmpty(node.Key) && !sites.Contains(node.Key))
                            sites.Add(node.Key);
                    }
                }
                return sites.ToArray();
            }
        }

        /// <summary>
        /// True from Search until <see cref="SearchCompleted"/>.
        /// </summary>
        public bool Searching
        {
            get { return m_Searching; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Offers a resource type with its criteria view; the first one offered is chosen.
        /// </summary>
        public void AddResource(string description, IResourceSearchView resourceView)
        {
            // A call from another thread is queued to the UI thread and returns at once, so the
            // resource may not be listed yet when the call returns.
            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler<string, IResourceSearchView>(AddResource), new object[] { description, resourceView });
                return;
            }

            // A repeated description is ignored, so the first view given for it is kept and no
            // second handler is attached.
            if (m_Resources.ContainsKey(description))
                return;

            m_Resources.Add(description, resourceView);
            resourceView.ResourceValueChanged += new EventHandler(Resource_ResourceValueChanged);
            m_ResourceTypeComboBox.Items.Add(description);
            // Setting index 0 raises SelectedIndexChanged, which makes the first resource current.
            // Later resources only join the list.
            if (m_ResourceTypeComboBox.SelectedIndex < 0)
                m_ResourceTypeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Chooses the resource type by its description; an unknown one is ignored.
        /// </summary>
        public void SetResourceType(string description)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler<string>(SetResourceType), new object[] { description });
                return;
            }

            // Items are the description strings that AddResource added, so IndexOf finds them by
            // string equality.
            int index = m_ResourceTypeComboBox.Items.IndexOf(description);
            if (index >= 0)
                m_ResourceTypeComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// The running search ended: Search is offered again and Cancel is not.
        /// </summary>
        public void SearchCompleted()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler(SearchCompleted));
                return;
            }

            // m_Searching must be cleared before EnableSearch runs, because the presenter rejects
            // the criteria while a search runs.
            m_Searching = false;
            m_CancelBtn.Enabled = false;
            m_ResourceTypeComboBox.Enabled = true;
            EnableSearch();
        }

        /// <summary>
        /// Search is offered when the criteria are valid and no search runs.
        /// </summary>
        public virtual void EnableSearch()
        {
            // Also runs after a type change, a criteria change and Clear, so the button always
            // reflects the current state.
            m_SearchBtn.Enabled = m_Presenter.ValidateParameters();
        }

        #endregion

        #region Event handlers

        private void m_ResourceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string description = m_ResourceTypeComboBox.SelectedItem as string;
            IResourceSearchView resourceView;
            // A null item, or a description with no view, leaves the current resource as it was.
            if (description == null || !m_Resources.TryGetValue(description, out resourceView))
                return;

            m_CurrentResource = resourceView;
            // Only one criteria control is shown at a time. Clearing removes the previous control
            // without disposing it, so it can be shown again when its type is chosen.
            m_ResourcePanel.Controls.Clear();
            // A criteria view that is not a Control still becomes current but shows nothing in the
            // panel.
            Control control = resourceView as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                m_ResourcePanel.Controls.Add(control);
            }
            EnableSearch();
        }

        private void Resource_ResourceValueChanged(object sender, EventArgs e)
        {
            // The change event is always handled on the UI thread; calls from other threads are
            // sent again through BeginInvoke.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Resource_ResourceValueChanged), new object[] { sender, e });
                return;
            }
            EnableSearch();
        }

        private void m_SearchBtn_Click(object sender, EventArgs e)
        {
            // Guards against a second press or invalid criteria even if the button's state lags
            // behind.
            if (m_Searching || !m_Presenter.ValidateParameters())
                return;

            // The flag and buttons change before SearchRequested is raised, so a handler sees
            // Searching as true and may call SearchCompleted itself.
            m_Searching = true;
            m_SearchBtn.Enabled = false;
            m_CancelBtn.Enabled = true;
            m_ResourceTypeComboBox.Enabled = false;
            if (SearchRequested != null)
                SearchRequested(this, EventArgs.Empty);
        }

        private void m_CancelBtn_Click(object sender, EventArgs e)
        {
            // Cancel only raises its event. Searching stays true until the owner calls
            // SearchCompleted.
            if (!m_Searching)
                return;
            if (CancelRequested != null)
                CancelRequested(this, EventArgs.Empty);
        }

        private void m_ClearBtn_Click(object sender, EventArgs e)
        {
            // Subscribers clear their criteria first, and Search is then re-checked against the
            // cleared values.
            if (ClearRequested != null)
                ClearRequested(this, EventArgs.Empty);
            EnableSearch();
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void InitSkin()
        {
            // The colors are read from the SearchView skin section again on every skin change.
            BackColor = SkinManager.Instance.GetColor("SearchView", "BackgroundColor");
            m_SearchBtn.ForeColor = SkinManager.Instance.GetColor("SearchView", "BtnForeColor");
            m_CancelBtn.ForeColor = SkinManager.Instance.GetColor("SearchView", "BtnForeColor");
            m_ClearBtn.ForeColor = SkinManager.Instance.GetColor("SearchView", "BtnForeColor");
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and instance matches the one added in the
                // constructor, so this removes it.
                if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
                    SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Checks the criteria of a <see cref="SearchView"/>.
    /// </summary>
    public class SearchViewPresenter
    {
        private readonly SearchView m_View;

        public SearchViewPresenter(SearchView view)
        {
            m_View = view;
        }

        /// <summary>
        /// True when a resource type is chosen, its criteria are valid and no search runs.
        /// </summary>
        public bool ValidateParameters()
        {
            IResourceSearchView resource = m_View.CurrentResource;
            // Example: with a chosen type whose IsValidData returns true, the result is true only
            // while no search runs. With no type registered, CurrentResource is null and the
            // result is false.
            return !m_View.Searching && resource != null && resource.IsValidData();
        }
    }
}
