namespace Syravex.Video.Modules.Recorded
{
    partial class RecordedRecentPlaybackWrapperView 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordedRecentPlaybackWrapperView));
            Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdvStyleInfo();
            Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdvSubItemStyleInfo treeNodeAdvSubItemStyleInfo1 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdvSubItemStyleInfo();
            Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdvStyleInfo treeColumnAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdvStyleInfo();
            this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_btnClearAll = new System.Windows.Forms.ToolStripButton();
            this.m_RecordedRecentPlaybackView = new Syravex.Video.Modules.Recorded.RecordedRecentPlaybackView();
            this.m_ToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_RecordedRecentPlaybackView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ToolStrip
            // 
            this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnClearAll});
            this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStrip.Name = "m_ToolStrip";
            this.m_ToolStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_ToolStrip.Size = new System.Drawing.Size(714, 25);
            this.m_ToolStrip.TabIndex = 0;
            this.m_ToolStrip.Text = "toolStrip1";
            // 
            // m_btnClearAll
            // 
            this.m_btnClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_btnClearAll.Image = ((System.Drawing.Image)(resources.GetObject("m_btnClearAll.Image")));
            this.m_btnClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnClearAll.Name = "m_btnClearAll";
            this.m_btnClearAll.Size = new System.Drawing.Size(55, 22);
            this.m_btnClearAll.Text = "Clear All";
            this.m_btnClearAll.Click += new System.EventHandler(this.m_btnClearAll_Click);
            // 
            // m_RecordedRecentPlaybackView
            // 
            this.m_RecordedRecentPlaybackView.AccessibleName = "RecordedRecentPlaybackView";
            this.m_RecordedRecentPlaybackView.AllowSelectAllKeyboard = false;
            this.m_RecordedRecentPlaybackView.AutoAdjustMultiLineHeight = true;
            this.m_RecordedRecentPlaybackView.AutoSortFirstTimeColumn = null;
            this.m_RecordedRecentPlaybackView.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.StyleNamePair("Standard", treeNodeAdvStyleInfo1),
            new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.StyleNamePair("Standard - SubItem", treeNodeAdvSubItemStyleInfo1),
            new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.StyleNamePair("Standard - Column", treeColumnAdvStyleInfo1)});
            this.m_RecordedRecentPlaybackView.ColumnsHeaderBackground = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            this.m_RecordedRecentPlaybackView.DefaultCollapseImageIndex = 0;
            this.m_RecordedRecentPlaybackView.DefaultExpandImageIndex = 2;
            this.m_RecordedRecentPlaybackView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RecordedRecentPlaybackView.FitToWidth = false;
            this.m_RecordedRecentPlaybackView.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.m_RecordedRecentPlaybackView.FullRowSelect = true;
            this.m_RecordedRecentPlaybackView.HeaderHeight = 25;
            this.m_RecordedRecentPlaybackView.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_RecordedRecentPlaybackView.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.m_RecordedRecentPlaybackView.HelpTextControl.Name = "m_helpText";
            this.m_RecordedRecentPlaybackView.HelpTextControl.Size = new System.Drawing.Size(49, 15);
            this.m_RecordedRecentPlaybackView.HelpTextControl.TabIndex = 0;
            this.m_RecordedRecentPlaybackView.HelpTextControl.Text = "help text";
            this.m_RecordedRecentPlaybackView.HideSelection = false;
            this.m_RecordedRecentPlaybackView.ItemHeight = 0;
            this.m_RecordedRecentPlaybackView.Location = new System.Drawing.Point(0, 25);
            this.m_RecordedRecentPlaybackView.MaintainSortOrder = false;
            this.m_RecordedRecentPlaybackView.MinimumColumnWidth = 40;
            this.m_RecordedRecentPlaybackView.Name = "m_RecordedRecentPlaybackView";
            this.m_RecordedRecentPlaybackView.NodeMargin = 0;
            this.m_RecordedRecentPlaybackView.OwnerDrawNodes = true;
            this.m_RecordedRecentPlaybackView.OwnerDrawNodesBackground = true;
            this.m_RecordedRecentPlaybackView.SelectedNodeForeColor = System.Drawing.Color.Black;
            this.m_RecordedRecentPlaybackView.ShowDragNodeCue = false;
            this.m_RecordedRecentPlaybackView.ShowLines = false;
            this.m_RecordedRecentPlaybackView.Size = new System.Drawing.Size(714, 347);
            this.m_RecordedRecentPlaybackView.SortEnabled = true;
            this.m_RecordedRecentPlaybackView.TabIndex = 1;
            this.m_RecordedRecentPlaybackView.Text = "recordedRecentPlaybackView1";
            this.m_RecordedRecentPlaybackView.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.m_RecordedRecentPlaybackView.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_RecordedRecentPlaybackView.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.m_RecordedRecentPlaybackView.ToolTipControl.Name = "m_toolTip";
            this.m_RecordedRecentPlaybackView.ToolTipControl.Size = new System.Drawing.Size(41, 15);
            this.m_RecordedRecentPlaybackView.ToolTipControl.TabIndex = 1;
            this.m_RecordedRecentPlaybackView.ToolTipControl.Text = "toolTip";
            this.m_RecordedRecentPlaybackView.TransparentControls = true;
            // 
            // RecordedRecentPlaybackWrapperView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_RecordedRecentPlaybackView);
            this.Controls.Add(this.m_ToolStrip);
            this.Name = "RecordedRecentPlaybackWrapperView";
            this.Size = new System.Drawing.Size(714, 372);
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_RecordedRecentPlaybackView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip m_ToolStrip;
        private System.Windows.Forms.ToolStripButton m_btnClearAll;
        private RecordedRecentPlaybackView m_RecordedRecentPlaybackView;
    }
}
