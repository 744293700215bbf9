/*
 * A tree, registered as a smart part, that adds a localized Delete item to its context menu
 * whenever the PendingQueueContextMenuOpening topic is published. The item is named for the
 * DeletePendingTask topic, which PendingExportsWrapperView subscribes to so it can ask its
 * presenter to remove the node. The tree's own presenter is injected through the Presenter setter
 * and disposed with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common;


namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public class PendingExportsTreeView : ExtendedNGTree, IPendingExportsTreeView
    {
        private PendingTreeViewPresenter _presenter;
        private IContainer components;

        public PendingExportsTreeView()
        {
            InitializeComponent();
        }

        #region IPendingExportsTreeView Members

        /// <summary>
        /// UserInterface threading runs this handler on the UI thread, which is required before
        /// touching ContextMenuStrip.
        /// </summary>
        [EventSubscription("PendingQueueContextMenuOpening", ThreadOption.UserInterface)]
        public void OnPendingQueueContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            // No Delete item is offered while a node is being edited or when nothing is selected.
            if (IsEditing || SelectedNode == null)
                return;

            //Create checkbox item
            var contextMenu = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Delete"))
            {
                CheckOnClick = true,
                EventName = "DeletePendingTask"
            };
         
            // The new item is appended to the existing menu items. This handler does not remove
            // any earlier ones.
            ContextMenuStrip.Items.Add(contextMenu);
            // Keeps the accessible name fixed whatever language the visible text is shown in.
            contextMenu.AccessibleName = "DeleteItem";
        }
        
        #endregion

        #region Override Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Presenter Property

        /// <summary>
        /// Write-only injection point; it links the presenter back to this tree.
        /// </summary>
        [CreateNew]
        public PendingTreeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

    }
}
