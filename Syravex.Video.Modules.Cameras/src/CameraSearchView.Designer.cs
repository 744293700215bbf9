namespace Syravex.Video.Modules.Cameras
{
    using System.Drawing;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;

    public partial class CameraSearchView
    {
        private System.ComponentModel.IContainer components;
        private XPTaskBar xpTaskBar1;
        private Panel panel1;
        private TextBox m_CameraNameTextBox;
        private NGXPTaskBarBox m_CameraNameExpander;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xpTaskBar1 = new XPTaskBar();
            this.m_CameraNameExpander = new NGXPTaskBarBox();
            this.panel1 = new Panel();
            this.m_CameraNameTextBox = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).BeginInit();
            this.xpTaskBar1.SuspendLayout();
            this.m_CameraNameExpander.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xpTaskBar1
            // 
            this.xpTaskBar1.AutoScroll = true;
            this.xpTaskBar1.Controls.Add(this.m_CameraNameExpander);
            this.xpTaskBar1.Dock = DockStyle.Fill;
            this.xpTaskBar1.Location = new Point(0, 0);
            this.xpTaskBar1.MinimumSize = new Size(0, 0);
            this.xpTaskBar1.Name = "xpTaskBar1";
            this.xpTaskBar1.Size = new Size(234, 69);
            this.xpTaskBar1.TabIndex = 0;
            // 
            // m_CameraNameExpander
            // 
            this.m_CameraNameExpander.AnimationDelay = 5;
            this.m_CameraNameExpander.Controls.Add(this.panel1);
            this.m_CameraNameExpander.DrawFocusRect = false;
            this.m_CameraNameExpander.FocusOnClick = false;
            this.m_CameraNameExpander.HeaderBackColor = Color.Transparent;
            this.m_CameraNameExpander.HeaderImageIndex = 0;
            this.m_CameraNameExpander.HitTaskBoxArea = false;
            this.m_CameraNameExpander.ItemBackColor = Color.Transparent;
            this.m_CameraNameExpander.Location = new Point(0, 0);
            this.m_CameraNameExpander.Name = "m_CameraNameExpander";
            this.m_CameraNameExpander.ShowCollapseButton = false;
            this.m_CameraNameExpander.Size = new Size(234, 58);
            this.m_CameraNameExpander.TabIndex = 1;
            this.m_CameraNameExpander.Text = "Camera Name";
            this.m_CameraNameExpander.AccessibleName = "m_CameraNameExpander";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_CameraNameTextBox);
            this.panel1.Location = new Point(2, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(230, 30);
            this.panel1.TabIndex = 1;
            // 
            // m_CameraNameTextBox
            // 
            this.m_CameraNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_CameraNameTextBox.Location = new Point(10, 6);
            this.m_CameraNameTextBox.Name = "m_CameraNameTextBox";
            this.m_CameraNameTextBox.AccessibleName = "m_CameraNameTextBox";
            this.m_CameraNameTextBox.Size = new Size(165, 20);
            this.m_CameraNameTextBox.TabIndex = 2;
            // 
            // CameraSearchView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.xpTaskBar1);
            this.Name = "CameraSearchView";
            this.Size = new Size(234, 69);
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).EndInit();
            this.xpTaskBar1.ResumeLayout(false);
            this.m_CameraNameExpander.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
