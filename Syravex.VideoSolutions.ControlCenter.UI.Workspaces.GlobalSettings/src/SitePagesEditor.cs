/*
 * Base panel for site editor pages. It shows a title built from a format string and the edited
 * entity's name, and loads the entity's data into the enclosing ControlCenterEditor. Edit
 * refreshes the title, then calls the editor's InitializeData inside an UpdateToken that marks the
 * load as an update and restores the earlier dirty flag afterwards. SetSubject gives one subject
 * to every observer control in the tree.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class SitePagesEditor : ControlCenterPanel
    {
        string m_titleFormat = string.Empty;
        ControlCenterEditor m_editor;
        private System.ComponentModel.IContainer components = null;
        private ControlCenterGradientTitlePanel m_titlePanel;

        public SitePagesEditor()
        {
            InitializeComponent();

            // The title left by the designer becomes the format string, so a title containing {0}
            // later receives the entity name.
            m_titleFormat = m_titlePanel.PanelTitle;
        }

        [Localizable( true )]
        [Browsable( true )]
        public string Title
        {
            get { return m_titleFormat; }
            // Setting Title shows the raw format string until RefreshTitle or Edit formats it.
            set { m_titleFormat = m_titlePanel.PanelTitle = value; }
        }

        public void RefreshTitle( IMultiSiteEntity entity )
        {
            // For example, the format "Settings of {0}" with the name "North" gives "Settings of
            // North"; a format with no {0} is shown unchanged.
            m_titlePanel.PanelTitle = string.Format( m_titleFormat, entity.Name );
        }

        /// <summary>
        /// A null entity leaves the title as it is and passes null data to the editor.
        /// </summary>
        public void Edit( IMultiSiteEntity entity )
        {
            if (entity != null)
            {
                RefreshTitle( entity );
            }

            UpdateToken token = new UpdateToken( Editor );

            // The dirty flag is saved before loading and written back afterwards, so Edit leaves
            // the flag as it found it.
            bool dirty = token.EditorDirty;

            token.IsUpdating( true );

            Editor.InitializeData( this,  (entity != null) ? entity.Entity : null );

            token.IsUpdating( false );

            token.EditorDirty = dirty;
        }

        public void SetSubject( Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.ISubject subject )
        {
            SetSubject( this, subject );
        }

        /// <summary>
        /// Depth-first walk that starts at this panel; every IObserver at any depth, this panel
        /// included, receives the same subject.
        /// </summary>
        private void SetSubject( Control control, Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.ISubject subject )
        {
            if (control != null)
            {
                if (control is Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.IObserver)
                {
                    (control as Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.IObserver).Subject = subject;
                }

                foreach (Control child in control.Controls)
                {
                    SetSubject( child, subject );
                }
            }
        }

        /// <summary>
        /// Found through ControlCenterEditorPage.GetEditor(this) and cached; if the lookup returns
        /// null, it is tried again on the next access.
        /// </summary>
        private ControlCenterEditor Editor
        {
            get
            {
                if (m_editor == null)
                {
                    m_editor = ControlCenterEditorPage.GetEditor( this );
                }

                return m_editor;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SitePagesEditor ) );
            this.m_titlePanel = new ControlCenterGradientTitlePanel();
            this.SuspendLayout();
            // 
            // m_titlePanel
            // 
            resources.ApplyResources( this.m_titlePanel, "m_titlePanel" );
            this.m_titlePanel.Name = "m_titlePanel";
            this.m_titlePanel.OnlyTitle = true;
            this.m_titlePanel.PanelIcon = null;
            this.m_titlePanel.PanelSubTitle = "";
            this.m_titlePanel.PanelTitle = "";
            // 
            // SitePagesEditor
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_titlePanel );
            this.Name = "SitePagesEditor";
            this.ResumeLayout( false );
        }
    }
}
#pragma warning restore 1591
