/*
 * Search view for recorded video, built on SearchView, with a sites drop-down tree that its
 * presenter fills, extends and prunes. The search button is enabled only while the parameters
 * validate and at least one site is checked. Each tree-changing method may be called from any
 * thread. Off the UI thread it reposts itself with BeginInvoke and returns at once, so the change
 * happens later on the UI thread. OnLoad shows a loading item and disables search before handing
 * control to the presenter, whose site loading fills the tree.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Recorded
{
    [SmartPart]
    public partial class RecordedSearchView : SearchView, IRecordedSearchView
    {
        private RecordedSearchViewPresenter _presenter;
        
        #region Ctor
        public RecordedSearchView()
        {
            InitializeComponent();
            this.HelpRequested += new HelpEventHandler(RecordedSearchView_HelpRequested);
        }

        private void RecordedSearchView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 help goes to the presenter, which publishes the help topic.
            _presenter.HelpRequested();
        }
        #endregion //Ctor

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            SitesDropDown.Tree.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
            m_SearchBtn.Enabled = false;
            // Subscribing before OnViewReady means that checks made while the presenter loads
            // sites already re-evaluate the search button.
            SitesDropDown.Tree.CheckedChanged += new EventHandler<EventArgs<NGTreeNode>>(OnCheckedChanged);
            _presenter.OnViewReady();           
            base.OnLoad(e);
        }

        #endregion //Overrides

        #region Private Methods

        public override void EnableSearch()
        {
            // base.Presenter is the SearchView presenter, not the _presenter field. A null
            // checked-node list counts as empty, so with no site checked the button stays disabled
            // even when the parameters validate.
            m_SearchBtn.Enabled = base.Presenter.ValidateParameters() && (SitesDropDown.Tree.CheckedChildrenNodes != null && SitesDropDown.Tree.CheckedChildrenNodes.Count > 0);
        }

        private void OnCheckedChanged(object sender, EventArgs<NGTreeNode> e)
        {
            EnableSearch();
        }
       
        #endregion //Private Methods

        #region IRecordedSearchView Members



        public void AllowSiteSelection(bool allow)
        {
            if(InvokeRequired)
            {
                // BeginInvoke posts the call and returns at once, so the caller goes on before the
                // drop-down changes.
                GenericEventHandler<bool> handler = new GenericEventHandler<bool> (AllowSiteSelection);
                BeginInvoke(handler, new object[] { allow});
                return;
            }
            this.SitesDropDown.Enabled = allow;
        }

        public void FillSitesTree(NGTreeNode[] value)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> handler = new GenericEventHandler<NGTreeNode[]>(FillSitesTree);
                BeginInvoke(handler, new object[] { value });
                return;
            }
            // ClearAll replaces the whole tree. Each checked node is added to the checked list and
            // enables the search button directly, without the parameter check in EnableSearch. Its
            // text is appended to whatever the drop-down already shows.
            this.SitesDropDown.Tree.ClearAll();

            foreach (NGTreeNode node in value)
            {
                this.SitesDropDown.Tree.Nodes.Add(node);
                if (node.Checked == true)
                {
                    this.SitesDropDown.Tree.UpdateCheckedList(node);
                    this.m_SearchBtn.Enabled = true;
                    SitesDropDown.Text = SitesDropDown.Text + node.Text;
                }
            }
        }

        public void RemoveSiteFromTree(string siteId)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<string> handler = new GenericEventHandler<string>(RemoveSiteFromTree);
                BeginInvoke(handler, new object[] { siteId });
                return;
            }
            NGTreeNode nodeToRemove = null;
            // Only top-level nodes are searched, and when several keys match, the last match is
            // removed.
            foreach (NGTreeNode node in this.SitesDropDown.Tree.Nodes)
            {
                if (node.Key == siteId)
                    nodeToRemove = node;
            }
            if (nodeToRemove != null)
            {
                nodeToRemove.Checked = false;
                this.SitesDropDown.Tree.RemoveFromTree(nodeToRemove);
            }
            // When one site remains, it is checked automatically; removing one of two sites leaves
            // the other checked.
            if (this.SitesDropDown.Tree.Nodes.Count == 1)
                this.SitesDropDown.Tree.Nodes[0].Checked = true;
        }

        public void AddSitesToTree(NGTreeNode[] value)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<NGTreeNode[]> handler = new GenericEventHandler<NGTreeNode[]>(AddSitesToTree);
                BeginInvoke(handler, new object[] { value });
                return;
            }            

            foreach (NGTreeNode node in value)
            {
                // Unlike FillSitesTree, existing nodes stay, and the new nodes' check state is not
                // applied to the checked list or the button.
                SitesDropDown.Tree.Nodes.Add(node);
            }
        }
        #endregion

        #region Properties

        public Infrastructure.UI.Controls.NGTree Tree
        {
            // Exposes the drop-down's tree so the presenter can register node images on it.
            get { return SitesDropDown.Tree; }
        }

        #endregion //Properties

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion //Dispose

        #region Public Properties
        [CreateNew]
        public RecordedSearchViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // This property has only a setter. OnLoad and the help handler use _presenter, so
                // it must be injected before either runs.
                _presenter.View = this;
            }
        }
        #endregion  //Public Properties 
    }
}
