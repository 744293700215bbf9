/*
 * A Windows Forms navigation bar view. Once its presenter is injected and the control loads, it
 * notifies the presenter and then docks the investigation work item's attachment toolbar strip
 * into its extra panel. Clicks on the root header are republished as a global collapse/expand
 * event topic. The presenter must be set before the control loads, because OnLoad, the toolbar
 * setup and the click handler all go through it.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.VideoSolutions.Business.Common;
using System.Drawing;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public class InvestigationNavigationBarView : NGTreeNavigationView, IInvestigationNavigationBarView
    {
        InvestigationNavigationBarViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        public InvestigationNavigationBarView()
        {
            InitializeComponent();
            // Subscribing after InitializeComponent routes every click on the inherited root
            // header to the event-topic publisher below.
            m_RootHeader.Click += new EventHandler(m_RootHeader_Click);
        }

        public void InitUiExtensions()
        {
            // Looks up the child work item under this fixed key and takes the attachment toolbar
            // from its controller.
            ControlledWorkItem<InvestigationModuleController> investigationWorkItem = _presenter.WorkItem.WorkItems["InvestigationWorkItem"] as ControlledWorkItem<InvestigationModuleController>;
            ExtendedToolBarStrip attachmentStrip = investigationWorkItem.Controller.GetUIExtentionViewAttachmentStripBar();
            attachmentStrip.Size = new Size(236, 33);
            attachmentStrip.Enabled = true;
            // Keeps the strip from being added twice if this method runs again, while size,
            // enabled state and docking are reapplied each time.
            if (!extraPanel.Controls.Contains(attachmentStrip))
            {
                extraPanel.Controls.Add(attachmentStrip);
            }
            attachmentStrip.Dock = DockStyle.Left;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter hears of readiness before the strip is set up and before the base
            // OnLoad raises the Load event.
            _presenter.OnViewReady();
            InitUiExtensions();
            base.OnLoad(e);
        }
        

        void m_RootHeader_Click(object sender, EventArgs e)
        {
            // Global scope lets subscribers to this topic outside the presenter's work item
            // receive it too.
            _presenter.WorkItem.EventTopics["CollapseExpandInvestigationViewPaneView"].Fire(this, e, _presenter.WorkItem, PublicationScope.Global);  
        }

        protected override void Dispose(bool disposing)
        {
            // Presenter and designer components are released only on explicit disposal, not on the
            // finalizer path.
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InvestigationNavigationBarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "InvestigationNavigationBarView";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// CreateNew has ObjectBuilder build a fresh presenter for this view, and the setter links
        /// that presenter back to the view.
        /// </summary>
        [CreateNew]
        public InvestigationNavigationBarViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
            get{ return _presenter; }
        }
    }
}
