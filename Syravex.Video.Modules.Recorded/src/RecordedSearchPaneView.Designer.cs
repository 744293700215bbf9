namespace Syravex.Video.Modules.Recorded
{
    partial class RecordedSearchPaneView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_CenterWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_TopWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.m_ExtenderButton = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGHotLabel();
            this.m_BottomWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.ngTriangleShape1 = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape();
            this.ngTriangleControlContainer1 = new Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            this.ngTriangleShape1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CenterWorkspace
            // 
            this.m_CenterWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.m_CenterWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CenterWorkspace.Location = new System.Drawing.Point(0, 25);
            this.m_CenterWorkspace.Name = "m_CenterWorkspace";
            this.m_CenterWorkspace.Padding = new System.Windows.Forms.Padding(7, 0, 7, 7);
            this.m_CenterWorkspace.Size = new System.Drawing.Size(235, 298);
            this.m_CenterWorkspace.TabIndex = 7;
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.BackColor = System.Drawing.Color.Transparent;
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_TopWorkspace);
            this.m_SplitContainer.Panel1MinSize = 150;
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.m_CenterWorkspace);
            this.m_SplitContainer.Panel2.Controls.Add(this.panel1);
            this.m_SplitContainer.Panel2MinSize = 150;
            this.m_SplitContainer.Size = new System.Drawing.Size(235, 517);
            this.m_SplitContainer.SplitterDistance = 190;
            this.m_SplitContainer.TabIndex = 1;
            // 
            // m_TopWorkspace
            // 
            this.m_TopWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.m_TopWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TopWorkspace.Location = new System.Drawing.Point(0, 0);
            this.m_TopWorkspace.Name = "m_TopWorkspace";
            this.m_TopWorkspace.Padding = new System.Windows.Forms.Padding(7, 7, 7, 0);
            this.m_TopWorkspace.Size = new System.Drawing.Size(235, 190);
            this.m_TopWorkspace.TabIndex = 8;
            // 
            // m_ExtenderButton
            // 
            this.m_ExtenderButton.BackColor = System.Drawing.Color.Transparent;
            this.m_ExtenderButton.Collapsed = false;
            this.m_ExtenderButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ExtenderButton.Location = new System.Drawing.Point(0, 0);
            this.m_ExtenderButton.Name = "m_ExtenderButton";
            this.m_ExtenderButton.Size = new System.Drawing.Size(235, 25);
            this.m_ExtenderButton.TabIndex = 10;
            this.m_ExtenderButton.Click += new System.EventHandler(this.m_ExtenderButton_Click);
            // 
            // m_BottomWorkspace
            // 
            this.m_BottomWorkspace.BackColor = System.Drawing.Color.White;
            this.m_BottomWorkspace.Location = new System.Drawing.Point(18, 14);
            this.m_BottomWorkspace.Name = "m_BottomWorkspace";
            this.m_BottomWorkspace.Size = new System.Drawing.Size(108, 14);
            this.m_BottomWorkspace.TabIndex = 8;
            // 
            // ngTriangleShape1
            // 
            this.ngTriangleShape1.Controls.Add(this.m_BottomWorkspace);
            this.ngTriangleShape1.Controls.Add(this.ngTriangleControlContainer1);
            this.ngTriangleShape1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ngTriangleShape1.DrawSeparator = true;
            this.ngTriangleShape1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
            this.ngTriangleShape1.ImageLocation = new System.Drawing.Point(170, 2);
            this.ngTriangleShape1.ImageName = null;
            this.ngTriangleShape1.Location = new System.Drawing.Point(0, 517);
            this.ngTriangleShape1.Name = "ngTriangleShape1";
            this.ngTriangleShape1.RightHeight = 38;
            this.ngTriangleShape1.SeparatorX = -1;
            this.ngTriangleShape1.Size = new System.Drawing.Size(235, 38);
            this.ngTriangleShape1.TabIndex = 14;
            this.ngTriangleShape1.TriangleWidth = 235;
            // 
            // ngTriangleControlContainer1
            // 
            this.ngTriangleControlContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ngTriangleControlContainer1.BackColor = System.Drawing.Color.Transparent;
            this.ngTriangleControlContainer1.Location = new System.Drawing.Point(10, 7);
            this.ngTriangleControlContainer1.Name = "ngTriangleControlContainer1";
            this.ngTriangleControlContainer1.RightHeight = 25;
            this.ngTriangleControlContainer1.Size = new System.Drawing.Size(218, 25);
            this.ngTriangleControlContainer1.TabIndex = 12;
            this.ngTriangleControlContainer1.Text = "ngTriangleControlContainer1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ExtenderButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(235, 25);
            this.panel1.TabIndex = 11;
            // 
            // RecordedSearchPaneView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_SplitContainer);
            this.Controls.Add(this.ngTriangleShape1);
            this.Name = "RecordedSearchPaneView";
            this.Size = new System.Drawing.Size(235, 555);
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            this.m_SplitContainer.ResumeLayout(false);
            this.ngTriangleShape1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_CenterWorkspace;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_TopWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace m_BottomWorkspace;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGHotLabel m_ExtenderButton;
        private Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls.NGTriangleShape ngTriangleShape1;
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGTriangleControlContainer ngTriangleControlContainer1;
        private System.Windows.Forms.Panel panel1;
    }
}
