using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree
{
    /// <summary>
    /// A drop-down box whose list is a check-box tree: the search views pick their sites with it
    /// and the investigation views their cameras. The box shows the names of the checked leaf
    /// nodes; the tree (<see cref="Tree"/>) keeps the checked list and reports its changes.
    /// </summary>
    public class NGDropDownTree : UserControl, ISupportInitialize
    {
        #region Fields

        private readonly TextBox m_TextBox;
        private readonly NGTree m_Tree;
        private readonly ToolStripControlHost m_TreeHost;
        private readonly ToolStripDropDown m_DropDown;
        private ComboBoxStyle m_DropDownStyle = ComboBoxStyle.DropDown;
        private ComboFlatStyle m_FlatStyle = ComboFlatStyle.Standard;
        private int m_DropDownHeight = 106;
        private int m_ClosedAt;

        #endregion

        /// <summary>
        /// Raised just before the tree drops down, so the owner can fill it.
        /// </summary>
        public event EventHandler DropDown;

        #region Constructor

        public NGDropDownTree()
        {
            m_Tree = new NGTree();
            m_Tree.ShowCheckBoxes = true;
            m_Tree.InteractiveCheckBoxes = true;
            m_Tree.CheckedChanged += new EventHandler<EventArgs<NGTreeNode>>(Tree_CheckedChanged);

            m_TreeHost = new ToolStripControlHost(m_Tree);
            m_TreeHost.AutoSize = false;
            m_TreeHost.Margin = Padding.Empty;
            m_TreeHost.Padding = Padding.Empty;

            m_DropDown = new ToolStripDropDown();
            m_DropDown.Padding = Padding.Empty;
            m_DropDown.Items.Add(m_TreeHost);
            m_DropDown.Closed += new ToolStripDropDownClosedEventHandler(DropDown_Closed);

            m_TextBox = new TextBox();
            m_TextBox.BorderStyle = BorderStyle.None;
            m_TextBox.Dock = DockStyle.Fill;
            m_TextBox.BackColor = SystemColors.Window;
            m_TextBox.MouseDown += new MouseEventHandler(TextBox_MouseDown);
            m_TextBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);

            BackColor = SystemColors.Window;
            Padding = new Padding(2, 2, SystemInformation.VerticalScrollBarWidth, 0);
            Controls.Add(m_TextBox);
            UpdateStyle();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The check-box tree shown in the drop-down.
        /// </summary>
        [Browsable(false)]
        public NGTree Tree
        {
            get { return m_Tree; }
        }

        /// <summary>
        /// The text in the box: the checked names, or what the owner sets.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value; }
        }

        /// <summary>
        /// DropDownList keeps the text from being typed in.
        /// </summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return m_DropDownStyle; }
            set { m_DropDownStyle = value; UpdateStyle(); }
        }

        /// <summary>
        /// Standard and System draw a sunken border, Flat and Popup a single line.
        /// </summary>
        public ComboFlatStyle FlatStyle
        {
            get { return m_FlatStyle; }
            set { m_FlatStyle = value; UpdateStyle(); }
        }

        /// <summary>
        /// Height of the dropped-down tree, in pixels.
        /// </summary>
        public int DropDownHeight
        {
            get { return m_DropDownHeight; }
            set { m_DropDownHeight = value; }
        }

        #endregion

        #region Drop-down

        /// <summary>
        /// Drops the tree down under the box, as wide as the box.
        /// </summary>
        public void ShowDropDown()
        {
            // A click on the box that closed the open tree must not open it again.
            if (!Enabled || m_DropDown.Visible || Environment.TickCount - m_ClosedAt < 200)
                return;

            if (DropDown != null)
                DropDown(this, EventArgs.Empty);

            m_TreeHost.Size = new Size(Width, m_DropDownHeight);
            m_DropDown.Show(this, new Point(0, Height));
        }

        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            m_ClosedAt = Environment.TickCount;
        }

        #endregion

        #region Event handlers

        //The box lists the checked leaf nodes each time the checked list changes
        private void Tree_CheckedChanged(object sender, EventArgs<NGTreeNode> e)
        {
            string[] names = new string[m_Tree.CheckedChildrenNodes.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = m_Tree.CheckedChildrenNodes[i].Text;
            Text = string.Join(", ", names);
        }

        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ShowDropDown();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
                ShowDropDown();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                ShowDropDown();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled)
                m_DropDown.Close();
            base.OnEnabledChanged(e);
        }

        //The drop button, right of the text
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle button = new Rectangle(ClientSize.Width - Padding.Right, 0, Padding.Right, ClientSize.Height);
            ControlPaint.DrawComboButton(e.Graphics, button, Enabled ? ButtonState.Normal : ButtonState.Inactive);
        }

        private void UpdateStyle()
        {
            m_TextBox.ReadOnly = m_DropDownStyle == ComboBoxStyle.DropDownList;
            m_TextBox.BackColor = SystemColors.Window;
            BorderStyle = m_FlatStyle == ComboFlatStyle.Flat || m_FlatStyle == ComboFlatStyle.Popup ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
        }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_DropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
