/*
 * Puts the WPF TimelineView inside a Windows Forms user control so it can be shown as a smart
 * part. The view sits in a KeyPreviewEnabledElementHost docked to fill the control. The injected
 * presenter gets a back-reference to this control and is told when the view is ready.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using forms = System.Windows.Forms;
using Syravex.Video.Modules.Timeline.Views;

namespace Syravex.Video.Modules.Timeline
{
    [SmartPart]
    public class TimelineViewHost : forms.UserControl
    {
        private TimelineViewHostPresenter _presenter;
        private KeyPreviewEnabledElementHost m_wpfHost;
        private TimelineView m_timeline;

        public TimelineView TimelineView { get { return m_timeline;} }
        public TimelineViewHost()
        {
            InitializeComponent();          
        }

        /// <summary>
        /// Presenter must already be set before the control loads, because it is used before the
        /// base OnLoad runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

      
        private void InitializeComponent()
        {
            this.m_wpfHost = new KeyPreviewEnabledElementHost();
            this.m_timeline = new TimelineView();
            this.SuspendLayout();
            // 
            // elementHost2
            // 
            this.m_wpfHost.Dock = forms.DockStyle.Fill;
            this.m_wpfHost.Location = new System.Drawing.Point(0, 0);
            this.m_wpfHost.Name = "elementHost2";
            this.m_wpfHost.Size = new System.Drawing.Size(715, 267);
            this.m_wpfHost.TabIndex = 1;
            this.m_wpfHost.Text = "elementHost2";
            this.m_wpfHost.Child = m_timeline;
            // 
            // TimelineView
            //
            this.Controls.Add(m_wpfHost);
            this.Name = "TimelineView";
            this.Size = new System.Drawing.Size(715, 267);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The container creates a new presenter for each host, and the setter wires the
        /// presenter's View back to this control.
        /// </summary>
        [CreateNew]
        public TimelineViewHostPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
