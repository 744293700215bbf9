/*
 * Message-only pages for the site editor: MessagePagesEditorPanel is a SitePagesEditor that holds
 * one MessagePage, MessagePage shows whatever string it is given, and MessagePanel is an
 * ISiteEditor that only displays text. Each class takes its layout and texts from its own
 * resources.
 */
#pragma warning disable 1591

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class MessagePagesEditorPanel : SitePagesEditor
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The single page this panel hosts; it is moved to the front of the child order after the
        /// base title panel is added.
        /// </summary>
        private MessagePage messagePage1;

        public MessagePagesEditorPanel()
        {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MessagePagesEditorPanel ) );
            this.messagePage1 = new MessagePage();
            this.SuspendLayout();
            // 
            // messagePage1
            // 
            resources.ApplyResources( this.messagePage1, "messagePage1" );
            this.messagePage1.HelpID = null;
            this.messagePage1.Name = "messagePage1";
            // 
            // MessagePagesEditorPanel
            // 
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.messagePage1 );
            this.Name = "MessagePagesEditorPanel";
            this.Controls.SetChildIndex( this.messagePage1, 0 );
            this.ResumeLayout( false );
        }
    }

    public class MessagePage : ControlCenterEditorPage
    {
        private System.ComponentModel.IContainer components = null;
        private ControlCenterLabel m_messageLabel;

        public MessagePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any non-string data, null included, clears the label, so an earlier message never stays
        /// on screen.
        /// </summary>
        public override void UpdateData( object data )
        {
            string message = data as string;
            if (message != null)
            {
                m_messageLabel.Text = message;
            }
            else
            {
                m_messageLabel.Text = string.Empty;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MessagePage ) );
            this.m_messageLabel = new ControlCenterLabel();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            resources.ApplyResources( this.m_messageLabel, "m_messageLabel" );
            this.m_messageLabel.Name = "m_messageLabel";
            // 
            // MessagePage
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_messageLabel );
            this.Name = "MessagePage";
            this.ResumeLayout( false );
        }
    }

    /// <summary>
    /// An ISiteEditor that has no data of its own: initialization, activation, editing, reloading
    /// and cancelling do nothing. Initialized, validation and saving always report success, so
    /// callers that check these results always see success.
    /// </summary>
    public class MessagePanel : UserControl, ISiteEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_label;

        public MessagePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text reads and writes the inner label, not the control's own caption.
        /// </summary>
        [Browsable( true )]
        public string Text
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        #region ISiteEditor Members

        public Control Panel
        {
            get { return this;}
        }

        public void Initialize( Syravex.VideoSolutions.ControlCenter.Core.MultiSitesManager manager )
        {
        }

        public bool Initialized
        {
            get { return true; }
        }

        public void Activate()
        {
        }

        public void EditData( object entity )
        {
        }

        public void ReloadData()
        {
        }

        public bool ValidateAndPreserveData()
        {
            return true;
        }

        public bool SaveData()
        {
            return true;
        }

        public void CancelData()
        {
        }

        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MessagePanel ) );
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label
            // 
            resources.ApplyResources( this.m_label, "m_label" );
            this.m_label.Name = "m_label";
            // 
            // MessagePanel
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_label );
            this.Name = "MessagePanel";
            this.ResumeLayout( false );
        }
    }
}
#pragma warning restore 1591
