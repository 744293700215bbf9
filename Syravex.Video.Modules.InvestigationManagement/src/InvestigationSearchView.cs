/*
 * Holds the investigation search form: a site tree drop-down, title and description text, a
 * created-by user, a date range and a roots-only flag, each in a collapsible box. The presenter is
 * injected through Presenter before the control loads. OnLoad then calls OnViewReady, and the
 * presenter pushes sites, users and the site time in through FillSitesTree, Users and SiteTime. It
 * reads the criteria back through the read-only properties when the Search button calls Search.
 * Methods the presenter may call from other threads re-post themselves to the UI thread with
 * BeginInvoke. The date and time pickers are kept consistent by four ValueChanged handlers that
 * write into each other.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Practices.ObjectBuilder;
    #endregion

    #region Namespace Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
    
    #endregion

    /// <summary>
    /// Implements IInvestigationSearchView for InvestigationSearchViewPresenter; the view holds no
    /// search logic and only forwards clicks and exposes the criteria.
    /// </summary>
    public class InvestigationSearchView : UserControl, IInvestigationSearchView
    {
        /// <summary>
        /// Reference time for the default date range; UpdateSiteTime copies it into all four
        /// pickers whenever SiteTime is set or Clear runs.
        /// </summary>
        DateTime m_SiteTime;
        /// <summary>
        /// Must be set before OnLoad, which calls OnViewReady on it without a null check; the view
        /// disposes it in Dispose.
        /// </summary>
        InvestigationSearchViewPresenter _presenter;
        /// <summary>
        /// Designer container; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Label m_FromLabel;
        private System.Windows.Forms.Label m_ToLabel;
        private System.Windows.Forms.DateTimePicker m_FromDatePicker;
        private System.Windows.Forms.DateTimePicker m_ToDatePicker;
        private System.Windows.Forms.Label m_HeaderLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox m_textboxTitle;
        private System.Windows.Forms.Button m_ClearButton;
        private System.Windows.Forms.Button m_SearchButton;
        /// <summary>
        /// Its Tree holds the site nodes; the number of checked child nodes decides whether Search
        /// is enabled.
        /// </summary>
        private Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree.NGDropDownTree m_SitesTreeDropDown;
        /// <summary>
        /// Holds the five fixed range items added in InitializeDateItems; only its SelectedIndex is
        /// read, never its text.
        /// </summary>
        private ComboBox m_DateComboBox;
        private ComboBox m_CreatedByComboBox;
        private global::Syncfusion.Windows.Forms.Tools.XPTaskBar xpTaskBar1;
        private Infrastructure.UI.Controls.NGXPTaskBarBox m_SitesExpander;
        private Infrastructure.UI.Controls.NGXPTaskBarBox m_DescriptionExpander;
        private Infrastructure.UI.Controls.NGXPTaskBarBox m_TitleExpander;
        private Panel panel7;
        private Panel panel6;
        private Panel panel5;
        private Panel panel4;
        private Panel panel3;
        private Infrastructure.UI.Controls.NGXPTaskBarBox m_CreatedByExpander;
        private Infrastructure.UI.Controls.NGXPTaskBarBox m_DateExpander;
        private Panel m_ContainerPanel;
        private Panel panel2;
        private Panel panel9;
        private TextBox m_DescriptionTextBox;
        /// <summary>
        /// Carries the To time of day; EndTime takes the date from m_ToDatePicker and the time from
        /// here.
        /// </summary>
        private Infrastructure.UI.Controls.CustomDateTimePicker m_ToTimePicker;
        /// <summary>
        /// Carries the From time of day; StartTime combines it with the date of m_FromDatePicker.
        /// </summary>
        private Infrastructure.UI.Controls.CustomDateTimePicker m_FromTimePicker;
        /// <summary>
        /// Read through RootsOnly and reset to unchecked by Clear.
        /// </summary>
        private CheckBox checkBoxRootsOnly;

        /// <summary>
        /// InitializeComponent must run first because every statement below uses a control it
        /// creates.
        /// </summary>
        public InvestigationSearchView()
        {
            InitializeComponent();

            // These accessible names are fixed strings, so they stay the same whatever the
            // localized captions become.
            AccessibleName = "InvestigationSearchView";
            m_DescriptionExpander.AccessibleName = "m_DescriptionExpander";
            m_textboxTitle.AccessibleName = "textboxTitle";
            m_SearchButton.AccessibleName = "m_SearchBtn";
            m_DateExpander.AccessibleName = "m_DateExpander";
            m_DateComboBox.AccessibleName = "m_DateComboBox";
            m_TitleExpander.AccessibleName = "m_TitleExpander";
            m_SitesExpander.AccessibleName = "m_SitesExpander";
            m_DescriptionTextBox.AccessibleName = "m_DescriptionTextBox";
            m_SitesTreeDropDown.AccessibleName = "m_SitesTreeDropDown";
            m_FromDatePicker.AccessibleName = "m_FromDatePicker";
            m_FromTimePicker.AccessibleName = "m_FromTimePicker";
            m_ToTimePicker.AccessibleName = "m_ToTimePicker";
            m_ToDatePicker.AccessibleName = "m_ToDatePicker";
            m_CreatedByExpander.AccessibleName = "m_CreatedByExpander";
            m_CreatedByComboBox.AccessibleName = "m_CreatedByComboBox";

            // Colors are applied once now; the SkinChanged subscription re-applies them later, and
            // Dispose removes that subscription.
            InitSkin();

            // Register to skin changes event handler
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

            // In design mode, localization and the date items are skipped.
            if (!DesignMode)
            {
                // Initialize Localization
                m_HeaderLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Search by any or all of the criteria below.");
                m_SitesExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Sites");
                m_DescriptionExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Title");
                m_TitleExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Description");
                m_CreatedByExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Created By");
                m_DateExpander.Text = ReviewLocalizationManager.Instance.LocalizeString("Date");
                m_ClearButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Clear");
                m_SearchButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Search");
                m_ToLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("To");
                m_FromLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("From");
                // The checkbox uses its own designer text as the localization key.
                checkBoxRootsOnly.Text = ReviewLocalizationManager.Instance.LocalizeString(checkBoxRootsOnly.Text);
                InitializeDateItems();
            }
        }

        /// <summary>
        /// Adds the five range choices in a fixed order; the index checks in
        /// m_DateComboBox_SelectedIndexChanged and the Selected properties depend on this order.
        /// </summary>
        private void InitializeDateItems()
        {
            m_DateComboBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Don't Remember"));
            m_DateComboBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Within the last day"));
            m_DateComboBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Within the last week"));
            m_DateComboBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Within the last month"));
            m_DateComboBox.Items.Add(ReviewLocalizationManager.Instance.LocalizeString("Specify date and time"));

            m_DateComboBox.SelectedIndex = 0;
            // The handler is attached after the default selection, so setting index 0 does not run
            // it.
            m_DateComboBox.SelectedIndexChanged += new EventHandler(m_DateComboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Runs on every SkinChanged from the SkinManager singleton while the view is alive.
        /// </summary>
        void Instance_SkinChanged(object sender, System.EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// All three colors come from the "SearchView" section of the current skin.
        /// </summary>
        private void InitSkin()
        {
            BackColor = SkinManager.Instance.GetColor("SearchView", "BackgroundColor");
            m_ClearButton.ForeColor = SkinManager.Instance.GetColor("SearchView", "BtnForeColor");
            m_SearchButton.ForeColor = SkinManager.Instance.GetColor("SearchView", "BtnForeColor");
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // A placeholder node is shown until the presenter fills the tree. Search stays
            // disabled until a site is checked.
            m_SitesTreeDropDown.Tree.Nodes.Add(new NGTreeNode("Loading", ReviewLocalizationManager.Instance.LocalizeString("Loading...")));
            m_SearchButton.Enabled = false;
            // Each expander's full height is stored in Tag before it is collapsed. The collapse
            // handler needs this value to work out how far the container panel must shrink.
            m_SitesExpander.Tag = m_SitesExpander.Height;
            m_DescriptionExpander.Tag = m_DescriptionExpander.Height;
            m_DateExpander.Tag = m_DateExpander.Height;
            m_TitleExpander.Tag = m_TitleExpander.Height;
            m_CreatedByExpander.Tag = m_CreatedByExpander.Height;

            // All boxes except Sites start collapsed. Each change fires CollapsedStateChanged,
            // which uses the Tag heights set just above.
            m_CreatedByExpander.Collapsed = true;
            m_DescriptionExpander.Collapsed = true;
            m_DateExpander.Collapsed = true;
            m_TitleExpander.Collapsed = true;
            m_CreatedByExpander.Collapsed = true;
            // The container height is then fixed at 300, whatever total the collapse offsets
            // produced.
            m_ContainerPanel.Size = new System.Drawing.Size(m_ContainerPanel.Width, 300);

            // The presenter is told the view is ready before the base load runs. The tree and help
            // handlers are attached only afterwards.
            _presenter.OnViewReady();
            base.OnLoad(e);

            m_SitesTreeDropDown.Tree.CheckedChanged += OnCheckedChanged;
            HelpRequested += InvestigationSearchView_HelpRequested;
        }

        /// <summary>
        /// Help requests are forwarded to the presenter; the view shows nothing itself.
        /// </summary>
        void InvestigationSearchView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// Checks CheckedChildrenNodes, not CheckedNodes, and treats a null collection the same as
        /// an empty one.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs<NGTreeNode> e)
        {
            // Search is enabled only while at least one child node is checked.
            if (m_SitesTreeDropDown.Tree.CheckedChildrenNodes != null &&
                m_SitesTreeDropDown.Tree.CheckedChildrenNodes.Count > 0)
            {
                m_SearchButton.Enabled = true;
            }
            else
            {
                m_SearchButton.Enabled = false;
            }
        }
        /// <summary>
        /// The presenter reads the criteria through this view's properties and GetCheckedSites.
        /// </summary>
        void searchButton_Click(object sender, System.EventArgs e)
        {
          
            _presenter.Search();
        }

        /// <summary>
        /// Called by the presenter when a search finishes.
        /// </summary>
        public void SearchCompleted()
        {
            // Calls from other threads are re-posted to the UI thread with BeginInvoke. The method
            // then returns before the work is done.
            if (InvokeRequired)
            {
                // The delegate calls this method again on the UI thread, where InvokeRequired is
                // false and the caption is set.
                MethodInvoker method = delegate
                {
                    this.SearchCompleted();
                };
                BeginInvoke(method);
                return;
            }
            
            // This restores the button caption to the localized "Search".
            m_SearchButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Search");
        }

        /// <summary>
        /// Returns a new list, so changes to the list do not touch the tree's collection; the node
        /// objects are the tree's own.
        /// </summary>
        public List<NGTreeNode> GetCheckedSites()
        {
            var result = new List<NGTreeNode>();
            foreach (NGTreeNode node in m_SitesTreeDropDown.Tree.CheckedNodes)
            {
                result.Add(node);
            }
            return result;
        }
        /// <summary>
        /// Runs when the Clear button is pressed.
        /// </summary>
        void clearButton_Click(object sender, System.EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Public, so the presenter can reset the criteria as well as the button.
        /// </summary>
        public void Clear()
        {
            // Clear resets every criterion: text boxes, user, the date range (back to "Don't
            // Remember"), the pickers (to the site time), the sites, and the roots-only flag.
            m_textboxTitle.Clear();
            m_DescriptionTextBox.Clear();
            m_CreatedByComboBox.SelectedIndex = -1;
            // If the index was not already 0, this raises SelectedIndexChanged, which disables the
            // custom date and time pickers.
            m_DateComboBox.SelectedIndex = 0;
            // This resets the custom pickers to the site day, from midnight to 23:59:59.
            UpdateSiteTime();
            // With a single node, which may be the "Loading..." placeholder, there is nothing to
            // uncheck.
            if (m_SitesTreeDropDown.Tree.Nodes.Count > 1)
            {
                UncheckAllNodes();
            }

            // Clear also unchecks the Roots Only checkbox
            checkBoxRootsOnly.Checked = false;
        }

        /// <summary>
        /// Called only from Clear.
        /// </summary>
        private void UncheckAllNodes()
        {
            // The drop-down text is cleared together with the checked nodes so the two do not
            // disagree. Search is disabled because no site remains checked.
            m_SitesTreeDropDown.ResetText();
            m_SitesTreeDropDown.Tree.ClearCheckedNodes();
            m_SearchButton.Enabled = false;
        }

        /// <summary>
        /// The date pickers are set first; each assignment raises their ValueChanged handlers,
        /// which rewrite the time pickers. The two explicit time assignments below then set the
        /// final times.
        /// </summary>
        void UpdateSiteTime()
        {
            m_FromDatePicker.Value = m_SiteTime;
            m_ToDatePicker.Value = m_SiteTime;

            // This strips the time of day, giving midnight of the site date. For example, a site
            // time of 14:30:15 gives From 00:00:00 and To 23:59:59 on that day.
            var date = m_SiteTime.Subtract(m_SiteTime.TimeOfDay);
            DateTime relativedate = date.Add(new TimeSpan(23, 59, 59));
            m_FromTimePicker.Value = date;
            m_ToTimePicker.Value = relativedate;
        }

        /// <summary>
        /// Runs only for user or code changes made after InitializeDateItems attached it.
        /// </summary>
        void m_DateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 4 is "Specify date and time". The meaning of each index depends on the order
            // of items added in InitializeDateItems.
            if (m_DateComboBox.SelectedIndex == 4)
                EnableCustomDateSelection(true);
            else
                EnableCustomDateSelection(false);
        }

        /// <summary>
        /// All four pickers are switched together, so no date or time picker is left editable on
        /// its own.
        /// </summary>
        private void EnableCustomDateSelection(bool enable)
        {
            m_FromDatePicker.Enabled = enable;
            m_ToDatePicker.Enabled = enable;


            m_FromTimePicker.Enabled = enable;
            m_ToTimePicker.Enabled = enable;
        }

        void dateFromTimePicker_ValueChange(object sender, System.EventArgs e)
        {
            // Keeps From no later than To. Setting Value raises the other picker's ValueChanged,
            // so these four handlers can trigger each other.
            if (m_FromDatePicker.Value > m_ToDatePicker.Value)
                m_ToDatePicker.Value = m_FromDatePicker.Value;

            // Only the time of day of the From time picker is kept from here on.
            var date = m_FromTimePicker.Value.TimeOfDay;

            // The time picker keeps its own time of day but takes the date portion of the date
            // picker.
            var relativedate = m_FromDatePicker.Value.Subtract(m_FromDatePicker.Value.TimeOfDay);


            // For example, with the date picker on day D at 10:00 and the time picker on day D-1
            // at 08:15, the time picker becomes day D at 08:15.
            m_FromTimePicker.Value = relativedate.Add(date);
        }

        /// <summary>
        /// Mirror of dateFromTimePicker_ValueChange: here From is pulled back when To moves
        /// earlier, then the To time picker moves to the To date.
        /// </summary>
        void dateToTimePicker_ValueChange(object sender, System.EventArgs e)
        {
            if (m_ToDatePicker.Value < m_FromDatePicker.Value)
                m_FromDatePicker.Value = m_ToDatePicker.Value;

            var date = m_ToTimePicker.Value.TimeOfDay;
            var relativedate = m_ToDatePicker.Value.Subtract(m_ToDatePicker.Value.TimeOfDay);

            // The To time picker keeps its time of day but now sits on the date of m_ToDatePicker.
            m_ToTimePicker.Value = relativedate.Add(date);
        }

        private void m_ToTimePicker_ValueChanged(object sender, System.EventArgs e)
        {
            // Keeps To no earlier than From on the time pickers. Setting the value here can
            // re-enter m_FromTimePicker_ValueChanged.
            if (m_ToTimePicker.Value < m_FromTimePicker.Value)
                m_FromTimePicker.Value = m_ToTimePicker.Value;

            DateTime relativedate;
            TimeSpan date = m_ToTimePicker.Value.TimeOfDay;
            // The date picker's value becomes its own date plus the time of day chosen in the time
            // picker.
            relativedate = m_ToDatePicker.Value.Subtract(m_ToDatePicker.Value.TimeOfDay);

            // Because the date picker is changed here, dateToTimePicker_ValueChange may run in
            // turn and write the time picker again.
            m_ToDatePicker.Value = relativedate.Add(date);
        }

        private void m_FromTimePicker_ValueChanged(object sender, System.EventArgs e)
        {
            // Mirror of m_ToTimePicker_ValueChanged for the From side.
            if (m_FromTimePicker.Value > m_ToTimePicker.Value)
                m_ToTimePicker.Value = m_FromTimePicker.Value;

            var date = m_FromTimePicker.Value.TimeOfDay;
            var relativedate = m_FromDatePicker.Value.Subtract(m_FromDatePicker.Value.TimeOfDay);

            // As on the To side, this assignment can re-enter dateFromTimePicker_ValueChange.
            m_FromDatePicker.Value = relativedate.Add(date);
        }

        /// <summary>
        /// Enables or disables the whole site drop-down; the checked state of the nodes is left as
        /// it is.
        /// </summary>
        public void AllowSiteSelection(bool allow)
        {
            if (InvokeRequired)
            {
                // Same UI-thread marshalling as SearchCompleted. The call runs asynchronously when
                // made off the UI thread.
                GenericEventHandler<bool> method = delegate
                {
                    this.AllowSiteSelection(allow);
                };
                BeginInvoke(method, allow);
                return;
            }
            m_SitesTreeDropDown.Enabled = allow;
        }

        /// <summary>
        /// Replaces every node in the tree with the given nodes and keeps any checked state they
        /// already carry.
        /// </summary>
        public void FillSitesTree(NGTreeNode[] value)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> method = delegate
                {
                    FillSitesTree(value);
                };
                BeginInvoke(method, value);
                return;
            }

            // ClearAll also removes the "Loading..." placeholder added in OnLoad.
            m_SitesTreeDropDown.Tree.ClearAll();

            foreach (NGTreeNode node in value)
            {
                m_SitesTreeDropDown.Tree.Nodes.Add(node);
                // Nodes that arrive already checked are registered in the checked list and enable
                // Search, because CheckedChanged is not relied on here.
                if (node.Checked)
                {
                    m_SitesTreeDropDown.Tree.UpdateCheckedList(node);
                    m_SearchButton.Enabled = true;
                    // Checked node texts are appended with no separator; for example, checked
                    // nodes "A" and "B" give the text "AB".
                    m_SitesTreeDropDown.Text += node.Text;
                }
            }
        }
        
        /// <summary>
        /// Exposes the site tree itself, so callers can work on its nodes directly.
        /// </summary>
        public Syravex.Video.Modules.Infrastructure.UI.Controls.NGTree Tree
        {
            get
            {
                return m_SitesTreeDropDown.Tree;
            }
        }
        
        /// <summary>
        /// Each set rewrites all four pickers through UpdateSiteTime, replacing any range the user
        /// typed in.
        /// </summary>
        public DateTime SiteTime
        {
            get
            {
                return m_SiteTime;
            }
            set
            {
                m_SiteTime = value;
                UpdateSiteTime();
            }
        }

        /// <summary>
        /// For example, a From date picker on day D and a From time picker at 08:15:30.500 give day
        /// D at 08:15:30.
        /// </summary>
        public DateTime StartTime
        {
            // The date comes from the date picker and the time from the time picker. Milliseconds
            // are always zero.
            get { return new DateTime(m_FromDatePicker.Value.Year, m_FromDatePicker.Value.Month, m_FromDatePicker.Value.Day,
                m_FromTimePicker.Value.Hour, m_FromTimePicker.Value.Minute, m_FromTimePicker.Value.Second ); }
        }

        /// <summary>
        /// After UpdateSiteTime this gives 23:59:59 on the site day, matching the To time picker
        /// value set there.
        /// </summary>
        public DateTime EndTime
        {
            get {return new DateTime(m_ToDatePicker.Value.Year, m_ToDatePicker.Value.Month, m_ToDatePicker.Value.Day,
                m_ToTimePicker.Value.Hour, m_ToTimePicker.Value.Minute, m_ToTimePicker.Value.Second);}
        }

        /// <summary>
        /// Reads the same text box as InvestigationKeyword.
        /// </summary>
        public string Description
        {
            get { return m_DescriptionTextBox.Text; }
        }

        /// <summary>
        /// Indexes 0 to 4 match the item order in InitializeDateItems. Reordering those items
        /// changes which range each property reports.
        /// </summary>
        public bool NoDateSelected
        {
            get { return m_DateComboBox.SelectedIndex == 0; }
        }

        public bool LastDaySelected
        {
            get { return m_DateComboBox.SelectedIndex == 1; }
        }

        public bool LastWeekSelected
        {
            get { return m_DateComboBox.SelectedIndex == 2; }
        }

        public bool LastMonthSelected
        {
            get { return m_DateComboBox.SelectedIndex == 3; }
        }

        public bool SpecifyDateSelected
        {
            get { return m_DateComboBox.SelectedIndex == 4; }
        }

        public bool RootsOnly
        {
            get { return checkBoxRootsOnly.Checked; }
        }

        /// <summary>
        /// Reads m_textboxTitle, the text box inside m_DescriptionExpander.
        /// </summary>
        public string InvestigationTitle
        {
            get { return m_textboxTitle.Text; }
        }

        /// <summary>
        /// Returns the same text as Description.
        /// </summary>
        public string InvestigationKeyword
        {
            get { return m_DescriptionTextBox.Text; }
        }

        /// <summary>
        /// ObjectBuilder injects a new presenter here through CreateNew. The setter gives the
        /// presenter its back-reference to this view.
        /// </summary>
        [CreateNew]
        public InvestigationSearchViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        
        /// <summary>
        /// A non-null list replaces the combo items through FillUsers, on the UI thread if needed.
        /// </summary>
        public List<IReviewUserData> Users
        {
            // A null list is ignored, leaving the current items unchanged.
            set{if(value!=null) FillUsers(value);}
        }

        public string SelectedUser
        {
            // This returns the combo box's text rather than a selected item. Because the style is
            // not DropDownList, the text may be typed in rather than chosen.
            get { return m_CreatedByComboBox.Text; }

        }

        /// <summary>
        /// Shared by all five boxes; sender identifies which one changed, and its Tag holds the
        /// full height stored in OnLoad.
        /// </summary>
        private void m_SitesExpander_CollapsedStateChanged(object sender, System.EventArgs e)
        {
            int offset = 0;
            var taskbox = sender as global::Syncfusion.Windows.Forms.Tools.XPTaskBarBox;
            // Tag is only set in OnLoad. If a collapse event arrives earlier, the box is kept
            // expanded and no resize is applied.
            if (taskbox.Tag == null)
            {
                taskbox.Collapsed = false;
                return;
            }

            bool collapsed = taskbox.Collapsed;

            // When collapsing, the container shrinks by the stored full height minus the current
            // height. For example, with a Tag of 68 and a collapsed height of 26, the offset is
            // -42.
            if (collapsed)
                offset = ((-((int)taskbox.Tag)) + taskbox.Height);
            else
                offset = (taskbox.Height - 26);

            m_ContainerPanel.Size = new System.Drawing.Size(m_ContainerPanel.Width, m_ContainerPanel.Height + offset);

        }

        /// <summary>
        /// Each user is wrapped in a UserDisplayItem, and that wrapper is what the combo box holds
        /// and shows.
        /// </summary>
        private void FillUsers(List<IReviewUserData> users)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<List<IReviewUserData>> method = delegate
                {
                    FillUsers(users);
                };
                BeginInvoke(method, users);
                return;
            }

            // The items are replaced on each call. No user is selected afterwards, so SelectedUser
            // returns an empty string until the user chooses one.
            m_CreatedByComboBox.Items.Clear();

            foreach (var user in users)
            {
                var item = new UserDisplayItem(user);
                m_CreatedByComboBox.Items.Add(item);
            }

            m_CreatedByComboBox.SelectedIndex = -1;

        }

        /// <summary>
        /// Removes the top-level site node whose Key equals siteId.
        /// </summary>
        public void RemoveSiteFromTree( string siteId)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<string> method = delegate
                {
                    RemoveSiteFromTree(siteId);
                };
                BeginInvoke(method, siteId);
                return;
            }

            NGTreeNode siteNode = null;

            // The loop scans top-level nodes only. If keys repeat, the last match wins.
            foreach (NGTreeNode node in m_SitesTreeDropDown.Tree.Nodes)
            {
                if (node.Key == siteId)
                    siteNode = node;
            }

            // When no node matches, nothing is removed, but the single-node check below still
            // runs.
            if (siteNode != null)
            {
                // The node is unchecked before removal so it leaves the checked list.
                siteNode.Checked = false;
                m_SitesTreeDropDown.Tree.RemoveFromTree(siteNode);
            }

            // When one site remains it is checked automatically, so the user does not have to pick
            // it.
            if (m_SitesTreeDropDown.Tree.Nodes.Count == 1)
                m_SitesTreeDropDown.Tree.Nodes[0].Checked = true;

        }

        /// <summary>
        /// Appends nodes after the existing ones; unlike FillSitesTree, it does not clear the tree
        /// first.
        /// </summary>
        public void AddSitesToTree(NGTreeNode[] value)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> method = delegate
                {
                    AddSitesToTree(value);
                };
                BeginInvoke(method, value);
                return;
            }

            // Nodes are appended without clearing and without updating the checked list or the
            // Search button.
            foreach (NGTreeNode node in value)
            {
                m_SitesTreeDropDown.Tree.Nodes.Add(node);
            }

          

        }


        #region Component Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Delegates compare equal by target and method, so the new EventHandler removes the
            // one added in the constructor. Without this, the SkinManager singleton would keep the
            // view alive and call InitSkin after disposal.
            if (disposing)
            {
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
                // The view owns its presenter and disposes it along with the designer components.
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            // The base class disposes the child controls after the presenter and components are
            // gone.
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_FromLabel = new System.Windows.Forms.Label();
            this.m_ToLabel = new System.Windows.Forms.Label();
            this.m_FromDatePicker = new System.Windows.Forms.DateTimePicker();
            this.m_ToDatePicker = new System.Windows.Forms.DateTimePicker();
            this.m_HeaderLabel = new System.Windows.Forms.Label();
            this.m_DateComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxRootsOnly = new System.Windows.Forms.CheckBox();
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_ClearButton = new System.Windows.Forms.Button();
            this.xpTaskBar1 = new global::Syncfusion.Windows.Forms.Tools.XPTaskBar();
            this.m_SitesExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_SitesTreeDropDown = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree.NGDropDownTree();
            this.m_DescriptionExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_textboxTitle = new System.Windows.Forms.TextBox();
            this.m_TitleExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.m_DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_CreatedByExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.m_CreatedByComboBox = new System.Windows.Forms.ComboBox();
            this.m_DateExpander = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGXPTaskBarBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.m_ToTimePicker = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            this.m_FromTimePicker = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            this.m_ContainerPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).BeginInit();
            this.xpTaskBar1.SuspendLayout();
            this.m_SitesExpander.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_SitesTreeDropDown)).BeginInit();
            this.m_DescriptionExpander.SuspendLayout();
            this.panel4.SuspendLayout();
            this.m_TitleExpander.SuspendLayout();
            this.panel5.SuspendLayout();
            this.m_CreatedByExpander.SuspendLayout();
            this.panel6.SuspendLayout();
            this.m_DateExpander.SuspendLayout();
            this.panel7.SuspendLayout();
            this.m_ContainerPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FromLabel
            // 
            this.m_FromLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_FromLabel.Location = new System.Drawing.Point(2, 35);
            this.m_FromLabel.Name = "m_FromLabel";
            this.m_FromLabel.Size = new System.Drawing.Size(32, 23);
            this.m_FromLabel.TabIndex = 6;
            this.m_FromLabel.Text = "From ";
            this.m_FromLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ToLabel
            // 
            this.m_ToLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_ToLabel.Location = new System.Drawing.Point(3, 60);
            this.m_ToLabel.Name = "m_ToLabel";
            this.m_ToLabel.Size = new System.Drawing.Size(32, 23);
            this.m_ToLabel.TabIndex = 9;
            this.m_ToLabel.Text = "To";
            this.m_ToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_FromDatePicker
            // 
            this.m_FromDatePicker.BackColor = System.Drawing.SystemColors.Window;
            this.m_FromDatePicker.Enabled = false;
            this.m_FromDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_FromDatePicker.Location = new System.Drawing.Point(36, 38);
            this.m_FromDatePicker.Name = "m_FromDatePicker";
            this.m_FromDatePicker.Size = new System.Drawing.Size(80, 20);
            this.m_FromDatePicker.TabIndex = 7;
            this.m_FromDatePicker.TabStop = false;
            this.m_FromDatePicker.Value = new System.DateTime(2008, 7, 27, 13, 36, 11, 57);
            this.m_FromDatePicker.ValueChanged += new System.EventHandler(this.dateFromTimePicker_ValueChange);
            // 
            // m_ToDatePicker
            // 
            this.m_ToDatePicker.BackColor = System.Drawing.SystemColors.Window;
            this.m_ToDatePicker.Enabled = false;
            this.m_ToDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_ToDatePicker.Location = new System.Drawing.Point(35, 63);
            this.m_ToDatePicker.Name = "m_ToDatePicker";
            this.m_ToDatePicker.Size = new System.Drawing.Size(80, 20);
            this.m_ToDatePicker.TabIndex = 10;
            this.m_ToDatePicker.Value = new System.DateTime(2008, 7, 27, 13, 36, 10, 963);
            this.m_ToDatePicker.ValueChanged += new System.EventHandler(this.dateToTimePicker_ValueChange);
            // 
            // m_HeaderLabel
            // 
            this.m_HeaderLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_HeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_HeaderLabel.Location = new System.Drawing.Point(0, 0);
            this.m_HeaderLabel.Name = "m_HeaderLabel";
            this.m_HeaderLabel.Size = new System.Drawing.Size(178, 28);
            this.m_HeaderLabel.TabIndex = 0;
            this.m_HeaderLabel.Text = "Search by any or all of the criteria below.";
            // 
            // m_DateComboBox
            // 
            this.m_DateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_DateComboBox.FormattingEnabled = true;
            this.m_DateComboBox.Location = new System.Drawing.Point(11, 12);
            this.m_DateComboBox.Name = "m_DateComboBox";
            this.m_DateComboBox.Size = new System.Drawing.Size(164, 21);
            this.m_DateComboBox.TabIndex = 12;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxRootsOnly);
            this.panel1.Controls.Add(this.m_SearchButton);
            this.panel1.Controls.Add(this.m_ClearButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 248);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 68);
            this.panel1.TabIndex = 18;
            // 
            // checkBoxRootsOnly
            // 
            this.checkBoxRootsOnly.AutoSize = true;
            this.checkBoxRootsOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxRootsOnly.Location = new System.Drawing.Point(8, 10);
            this.checkBoxRootsOnly.Name = "checkBoxRootsOnly";
            this.checkBoxRootsOnly.Size = new System.Drawing.Size(202, 17);
            this.checkBoxRootsOnly.TabIndex = 4;
            this.checkBoxRootsOnly.Text = "Display root investigations only";
            this.checkBoxRootsOnly.UseVisualStyleBackColor = true;
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SearchButton.Location = new System.Drawing.Point(33, 35);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(64, 23);
            this.m_SearchButton.TabIndex = 3;
            this.m_SearchButton.Text = "Search";
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // m_ClearButton
            // 
            this.m_ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ClearButton.Location = new System.Drawing.Point(106, 35);
            this.m_ClearButton.Name = "m_ClearButton";
            this.m_ClearButton.Size = new System.Drawing.Size(64, 23);
            this.m_ClearButton.TabIndex = 2;
            this.m_ClearButton.Text = "Clear";
            this.m_ClearButton.UseVisualStyleBackColor = true;
            this.m_ClearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // xpTaskBar1
            // 
            this.xpTaskBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xpTaskBar1.Controls.Add(this.m_SitesExpander);
            this.xpTaskBar1.Controls.Add(this.m_DescriptionExpander);
            this.xpTaskBar1.Controls.Add(this.m_TitleExpander);
            this.xpTaskBar1.Controls.Add(this.m_CreatedByExpander);
            this.xpTaskBar1.Controls.Add(this.m_DateExpander);
            this.xpTaskBar1.Location = new System.Drawing.Point(0, 28);
            this.xpTaskBar1.MinimumSize = new System.Drawing.Size(0, 0);
            this.xpTaskBar1.Name = "xpTaskBar1";
            this.xpTaskBar1.Size = new System.Drawing.Size(175, 403);
            this.xpTaskBar1.TabIndex = 13;
            // 
            // m_SitesExpander
            // 
            this.m_SitesExpander.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SitesExpander.AnimationDelay = 5;
            this.m_SitesExpander.BackColor = System.Drawing.Color.Transparent;
            this.m_SitesExpander.Controls.Add(this.panel3);
            this.m_SitesExpander.DrawFocusRect = false;
            this.m_SitesExpander.FocusOnClick = false;
            this.m_SitesExpander.HeaderBackColor = System.Drawing.Color.Transparent;
            this.m_SitesExpander.HeaderImageIndex = 1;
            this.m_SitesExpander.HitTaskBoxArea = true;
            this.m_SitesExpander.ItemBackColor = System.Drawing.Color.Transparent;
            this.m_SitesExpander.Location = new System.Drawing.Point(0, 0);
            this.m_SitesExpander.Name = "m_SitesExpander";
            this.m_SitesExpander.PreferredChildPanelHeight = 40;
            this.m_SitesExpander.ShowCollapseButton = false;
            this.m_SitesExpander.Size = new System.Drawing.Size(175, 68);
            this.m_SitesExpander.TabIndex = 0;
            this.m_SitesExpander.Text = "Sites";
            this.m_SitesExpander.CollapsedStateChanged += new System.EventHandler(this.m_SitesExpander_CollapsedStateChanged);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.m_SitesTreeDropDown);
            this.panel3.Location = new System.Drawing.Point(2, 26);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(171, 40);
            this.panel3.TabIndex = 1;
            // 
            // m_SitesTreeDropDown
            // 
            this.m_SitesTreeDropDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SitesTreeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SitesTreeDropDown.FlatStyle = global::Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Popup;
            this.m_SitesTreeDropDown.Location = new System.Drawing.Point(7, 9);
            this.m_SitesTreeDropDown.Name = "m_SitesTreeDropDown";
            this.m_SitesTreeDropDown.Size = new System.Drawing.Size(158, 21);
            this.m_SitesTreeDropDown.TabIndex = 0;
            // 
            // m_DescriptionExpander
            // 
            this.m_DescriptionExpander.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionExpander.AnimationDelay = 5;
            this.m_DescriptionExpander.BackColor = System.Drawing.Color.Transparent;
            this.m_DescriptionExpander.Controls.Add(this.panel4);
            this.m_DescriptionExpander.DrawFocusRect = false;
            this.m_DescriptionExpander.FocusOnClick = false;
            this.m_DescriptionExpander.HeaderBackColor = System.Drawing.Color.Transparent;
            this.m_DescriptionExpander.HeaderImageIndex = 1;
            this.m_DescriptionExpander.HitTaskBoxArea = true;
            this.m_DescriptionExpander.ItemBackColor = System.Drawing.Color.Transparent;
            this.m_DescriptionExpander.Location = new System.Drawing.Point(0, 68);
            this.m_DescriptionExpander.Name = "m_DescriptionExpander";
            this.m_DescriptionExpander.PreferredChildPanelHeight = 40;
            this.m_DescriptionExpander.ShowCollapseButton = false;
            this.m_DescriptionExpander.Size = new System.Drawing.Size(175, 68);
            this.m_DescriptionExpander.TabIndex = 1;
            this.m_DescriptionExpander.Text = "Title";
            this.m_DescriptionExpander.CollapsedStateChanged += new System.EventHandler(this.m_SitesExpander_CollapsedStateChanged);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.m_textboxTitle);
            this.panel4.Location = new System.Drawing.Point(2, 26);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(171, 40);
            this.panel4.TabIndex = 1;
            // 
            // m_textboxTitle
            // 
            this.m_textboxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textboxTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_textboxTitle.ForeColor = System.Drawing.Color.Black;
            this.m_textboxTitle.Location = new System.Drawing.Point(7, 12);
            this.m_textboxTitle.Name = "m_textboxTitle";
            this.m_textboxTitle.Size = new System.Drawing.Size(160, 20);
            this.m_textboxTitle.TabIndex = 14;
            this.m_textboxTitle.TabStop = false;
            // 
            // m_TitleExpander
            // 
            this.m_TitleExpander.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TitleExpander.AnimationDelay = 5;
            this.m_TitleExpander.BackColor = System.Drawing.Color.Transparent;
            this.m_TitleExpander.Controls.Add(this.panel5);
            this.m_TitleExpander.DrawFocusRect = false;
            this.m_TitleExpander.FocusOnClick = false;
            this.m_TitleExpander.HeaderBackColor = System.Drawing.Color.Transparent;
            this.m_TitleExpander.HeaderImageIndex = 1;
            this.m_TitleExpander.HitTaskBoxArea = true;
            this.m_TitleExpander.ItemBackColor = System.Drawing.Color.Transparent;
            this.m_TitleExpander.Location = new System.Drawing.Point(0, 136);
            this.m_TitleExpander.Name = "m_TitleExpander";
            this.m_TitleExpander.PreferredChildPanelHeight = 40;
            this.m_TitleExpander.ShowCollapseButton = false;
            this.m_TitleExpander.Size = new System.Drawing.Size(175, 68);
            this.m_TitleExpander.TabIndex = 2;
            this.m_TitleExpander.Text = "Description";
            this.m_TitleExpander.CollapsedStateChanged += new System.EventHandler(this.m_SitesExpander_CollapsedStateChanged);
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.Controls.Add(this.m_DescriptionTextBox);
            this.panel5.Location = new System.Drawing.Point(2, 26);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(171, 40);
            this.panel5.TabIndex = 9;
            // 
            // m_DescriptionTextBox
            // 
            this.m_DescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_DescriptionTextBox.Location = new System.Drawing.Point(10, 12);
            this.m_DescriptionTextBox.Name = "m_DescriptionTextBox";
            this.m_DescriptionTextBox.Size = new System.Drawing.Size(160, 20);
            this.m_DescriptionTextBox.TabIndex = 15;
            this.m_DescriptionTextBox.TabStop = false;
            // 
            // m_CreatedByExpander
            // 
            this.m_CreatedByExpander.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CreatedByExpander.AnimationDelay = 5;
            this.m_CreatedByExpander.BackColor = System.Drawing.Color.Transparent;
            this.m_CreatedByExpander.Controls.Add(this.panel6);
            this.m_CreatedByExpander.DrawFocusRect = false;
            this.m_CreatedByExpander.FocusOnClick = false;
            this.m_CreatedByExpander.HeaderBackColor = System.Drawing.Color.Transparent;
            this.m_CreatedByExpander.HeaderImageIndex = 1;
            this.m_CreatedByExpander.HitTaskBoxArea = true;
            this.m_CreatedByExpander.ItemBackColor = System.Drawing.Color.Transparent;
            this.m_CreatedByExpander.Location = new System.Drawing.Point(0, 204);
            this.m_CreatedByExpander.Name = "m_CreatedByExpander";
            this.m_CreatedByExpander.PreferredChildPanelHeight = 40;
            this.m_CreatedByExpander.ShowCollapseButton = false;
            this.m_CreatedByExpander.Size = new System.Drawing.Size(175, 68);
            this.m_CreatedByExpander.TabIndex = 3;
            this.m_CreatedByExpander.Text = "Created By";
            this.m_CreatedByExpander.CollapsedStateChanged += new System.EventHandler(this.m_SitesExpander_CollapsedStateChanged);
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.Controls.Add(this.m_CreatedByComboBox);
            this.panel6.Location = new System.Drawing.Point(2, 26);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(171, 40);
            this.panel6.TabIndex = 9;
            // 
            // m_CreatedByComboBox
            // 
            this.m_CreatedByComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CreatedByComboBox.FormattingEnabled = true;
            this.m_CreatedByComboBox.Location = new System.Drawing.Point(7, 8);
            this.m_CreatedByComboBox.Name = "m_CreatedByComboBox";
            this.m_CreatedByComboBox.Size = new System.Drawing.Size(160, 21);
            this.m_CreatedByComboBox.TabIndex = 8;
            // 
            // m_DateExpander
            // 
            this.m_DateExpander.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DateExpander.AnimationDelay = 5;
            this.m_DateExpander.BackColor = System.Drawing.Color.Transparent;
            this.m_DateExpander.Controls.Add(this.panel7);
            this.m_DateExpander.DrawFocusRect = false;
            this.m_DateExpander.FocusOnClick = false;
            this.m_DateExpander.HeaderBackColor = System.Drawing.Color.Transparent;
            this.m_DateExpander.HeaderImageIndex = 1;
            this.m_DateExpander.HitTaskBoxArea = true;
            this.m_DateExpander.ItemBackColor = System.Drawing.Color.Transparent;
            this.m_DateExpander.Location = new System.Drawing.Point(0, 272);
            this.m_DateExpander.Name = "m_DateExpander";
            this.m_DateExpander.PreferredChildPanelHeight = 100;
            this.m_DateExpander.ShowCollapseButton = false;
            this.m_DateExpander.Size = new System.Drawing.Size(175, 128);
            this.m_DateExpander.TabIndex = 4;
            this.m_DateExpander.Text = "Date";
            this.m_DateExpander.CollapsedStateChanged += new System.EventHandler(this.m_SitesExpander_CollapsedStateChanged);
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.Controls.Add(this.m_ToTimePicker);
            this.panel7.Controls.Add(this.m_FromTimePicker);
            this.panel7.Controls.Add(this.m_DateComboBox);
            this.panel7.Controls.Add(this.m_ToDatePicker);
            this.panel7.Controls.Add(this.m_FromDatePicker);
            this.panel7.Controls.Add(this.m_ToLabel);
            this.panel7.Controls.Add(this.m_FromLabel);
            this.panel7.Location = new System.Drawing.Point(2, 26);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(171, 100);
            this.panel7.TabIndex = 18;
            // 
            // m_ToTimePicker
            // 
            this.m_ToTimePicker.Enabled = false;
            this.m_ToTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_ToTimePicker.Location = new System.Drawing.Point(118, 64);
            this.m_ToTimePicker.Name = "m_ToTimePicker";
            this.m_ToTimePicker.ShowUpDown = true;
            this.m_ToTimePicker.Size = new System.Drawing.Size(80, 20);
            this.m_ToTimePicker.TabIndex = 105;
            this.m_ToTimePicker.ValueChanged += new System.EventHandler(this.m_ToTimePicker_ValueChanged);
            // 
            // m_FromTimePicker
            // 
            this.m_FromTimePicker.Enabled = false;
            this.m_FromTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_FromTimePicker.Location = new System.Drawing.Point(118, 38);
            this.m_FromTimePicker.Name = "m_FromTimePicker";
            this.m_FromTimePicker.ShowUpDown = true;
            this.m_FromTimePicker.Size = new System.Drawing.Size(82, 20);
            this.m_FromTimePicker.TabIndex = 104;
            this.m_FromTimePicker.ValueChanged += new System.EventHandler(this.m_FromTimePicker_ValueChanged);
            // 
            // m_ContainerPanel
            // 
            this.m_ContainerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ContainerPanel.AutoSize = true;
            this.m_ContainerPanel.Controls.Add(this.xpTaskBar1);
            this.m_ContainerPanel.Controls.Add(this.m_HeaderLabel);
            this.m_ContainerPanel.Location = new System.Drawing.Point(3, 3);
            this.m_ContainerPanel.Name = "m_ContainerPanel";
            this.m_ContainerPanel.Size = new System.Drawing.Size(178, 434);
            this.m_ContainerPanel.TabIndex = 20;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel9);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 316);
            this.panel2.TabIndex = 19;
            // 
            // panel9
            // 
            this.panel9.AutoScroll = true;
            this.panel9.Controls.Add(this.m_ContainerPanel);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(200, 248);
            this.panel9.TabIndex = 9;
            // 
            // InvestigationSearchView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panel2);
            this.Name = "InvestigationSearchView";
            this.Size = new System.Drawing.Size(200, 316);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).EndInit();
            this.xpTaskBar1.ResumeLayout(false);
            this.m_SitesExpander.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_SitesTreeDropDown)).EndInit();
            this.m_DescriptionExpander.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.m_TitleExpander.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.m_CreatedByExpander.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.m_DateExpander.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.m_ContainerPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

}
