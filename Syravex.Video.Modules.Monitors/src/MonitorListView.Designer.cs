using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using emunType = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Monitors
{
    public partial class MonitorListView
    {
        private IContainer components;
        private Label m_HeaderLabel;
        private NGTree m_Tree;
        private XPButton m_CancelButton;
        private XPButton m_OKButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            TreeNodeAdvSubItemStyleInfo treeNodeAdvSubItemStyleInfo1 = new TreeNodeAdvSubItemStyleInfo();
            TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new TreeNodeAdvStyleInfo();
            TreeColumnAdvStyleInfo treeColumnAdvStyleInfo1 = new TreeColumnAdvStyleInfo();
            this.m_HeaderLabel = new Label();
            this.m_Tree = new NGTree();
            this.m_CancelButton = new XPButton();
            this.m_OKButton = new XPButton();
            ((ISupportInitialize)(this.m_Tree)).BeginInit();
            this.SuspendLayout();
            // 
            // m_HeaderLabel
            // 
            this.m_HeaderLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_HeaderLabel.Location = new Point(14, 12);
            this.m_HeaderLabel.Name = "m_HeaderLabel";
            this.m_HeaderLabel.Size = new Size(288, 29);
            this.m_HeaderLabel.TabIndex = 14;
            this.m_HeaderLabel.Text = "Check the monitors that will display video:";
            // 
            // m_Tree
            // 
            this.m_Tree.AllowSelectAllKeyboard = false;
            this.m_Tree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_Tree.AutoAdjustMultiLineHeight = true;
            this.m_Tree.AutoSortFirstTimeColumn = null;
            treeNodeAdvStyleInfo1.InteractiveCheckBox = true;
            treeNodeAdvStyleInfo1.ShowCheckBox = true;
            this.m_Tree.BaseStylePairs.AddRange(new StyleNamePair[] {
                new StyleNamePair("Standard - SubItem", treeNodeAdvSubItemStyleInfo1),
                new StyleNamePair("Standard", treeNodeAdvStyleInfo1),
                new StyleNamePair("Standard - Column", treeColumnAdvStyleInfo1)});
            this.m_Tree.ColumnsHeaderBackground = new BrushInfo(SystemColors.Control);
            this.m_Tree.DefaultCollapseImageIndex = 0;
            this.m_Tree.DefaultExpandImageIndex = 2;
            this.m_Tree.FitToWidth = false;
            this.m_Tree.Font = new Font("Segoe UI", 8.75F);
            this.m_Tree.FullRowSelect = true;
            this.m_Tree.HeaderHeight = 25;
            // 
            // 
            // 
            this.m_Tree.HelpTextControl.BorderStyle = BorderStyle.FixedSingle;
            this.m_Tree.HelpTextControl.Location = new Point(0, 0);
            this.m_Tree.HelpTextControl.Name = "m_helpText";
            this.m_Tree.HelpTextControl.Size = new Size(49, 15);
            this.m_Tree.HelpTextControl.TabIndex = 0;
            this.m_Tree.HelpTextControl.Text = "help text";
            this.m_Tree.HideSelection = false;
            this.m_Tree.InactiveSelectedNodeBackground = new BrushInfo(GradientStyle.Vertical, Color.FromArgb(250, 250, 251), Color.FromArgb(229, 229, 229));
            this.m_Tree.InteractiveCheckBoxes = true;
            this.m_Tree.ItemHeight = 20;
            this.m_Tree.Location = new Point(17, 44);
            this.m_Tree.MinimumColumnWidth = 40;
            this.m_Tree.Name = "m_Tree";
            this.m_Tree.NodeMargin = 0;
            this.m_Tree.OwnerDrawNodes = true;
            this.m_Tree.OwnerDrawNodesBackground = true;
            this.m_Tree.SelectedNodeBackground = new BrushInfo(GradientStyle.Vertical, new Color[] {
                Color.FromArgb(193, 219, 252),
                Color.FromArgb(219, 234, 252),
                Color.FromArgb(235, 244, 253)});
            this.m_Tree.SelectedNodeForeColor = Color.Black;
            this.m_Tree.ShowCheckBoxes = true;
            this.m_Tree.ShowColumnsHeader = false;
            this.m_Tree.ShowDragNodeCue = false;
            this.m_Tree.ShowLines = false;
            this.m_Tree.Size = new Size(281, 216);
            this.m_Tree.TabIndex = 13;
            // 
            // 
            // 
            this.m_Tree.ToolTipControl.BackColor = SystemColors.Info;
            this.m_Tree.ToolTipControl.BorderStyle = BorderStyle.FixedSingle;
            this.m_Tree.ToolTipControl.Location = new Point(0, 0);
            this.m_Tree.ToolTipControl.Name = "m_toolTip";
            this.m_Tree.ToolTipControl.Size = new Size(41, 15);
            this.m_Tree.ToolTipControl.TabIndex = 1;
            this.m_Tree.ToolTipControl.Text = "toolTip";
            this.m_Tree.TransparentControls = true;
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.AdjustImageLocation = new Point(0, 0);
            this.m_CancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_CancelButton.AutoFitText = false;
            this.m_CancelButton.BtnShape = emunType.BtnShape.Rectangle;
            this.m_CancelButton.BtnStyle = emunType.XPStyle.Default;
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Font = new Font("Tahoma", 8.25F);
            this.m_CancelButton.Location = new Point(218, 267);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Shortcut = Shortcut.None;
            this.m_CancelButton.Size = new Size(80, 24);
            this.m_CancelButton.TabIndex = 12;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.ToolTip = null;
            // 
            // m_OKButton
            // 
            this.m_OKButton.AdjustImageLocation = new Point(0, 0);
            this.m_OKButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_OKButton.AutoFitText = false;
            this.m_OKButton.BtnShape = emunType.BtnShape.Rectangle;
            this.m_OKButton.BtnStyle = emunType.XPStyle.Default;
            this.m_OKButton.DialogResult = DialogResult.OK;
            this.m_OKButton.Font = new Font("Tahoma", 8.25F);
            this.m_OKButton.Location = new Point(135, 267);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Shortcut = Shortcut.None;
            this.m_OKButton.Size = new Size(80, 24);
            this.m_OKButton.TabIndex = 11;
            this.m_OKButton.Text = "OK";
            this.m_OKButton.ToolTip = null;
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // MonitorListView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 221);
            this.Controls.Add(this.m_HeaderLabel);
            this.Controls.Add(this.m_Tree);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.Name = "MonitorListView";
            this.Size = new Size(313, 299);
            ((ISupportInitialize)(this.m_Tree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
