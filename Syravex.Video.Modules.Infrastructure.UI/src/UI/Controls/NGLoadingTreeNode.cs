using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// The placeholder child a tree shows under a node whose children are still being fetched.
    /// It draws "Loading" followed by dots that grow while its animation is on; the trees remove
    /// it when the real children arrive.
    /// </summary>
    public class NGLoadingTreeNode : NGTreeNode
    {
        private const int MAX_DOTS = 3;
        private static readonly Timer s_AnimationTimer = new Timer();
        private static readonly List<NGLoadingTreeNode> s_AnimatedNodes = new List<NGLoadingTreeNode>();
        private int m_Dots;
        private bool m_ActiveLoadingAnimation;

        static NGLoadingTreeNode()
        {
            s_AnimationTimer.Interval = 300;
            s_AnimationTimer.Tick += new EventHandler(AnimationTimer_Tick);
        }

        public NGLoadingTreeNode()
            : this("Loading")
        {
        }

        public NGLoadingTreeNode(string text)
        {
            this.Text = ReviewLocalizationManager.Instance.LocalizeString(text);
            // A fresh GUID keeps the placeholder from clashing with a real node in the key map.
            this.Key = Guid.NewGuid().ToString();
            this.Enabled = false;
        }

        /// <summary>
        /// While on, the dots after the text advance on a shared timer.
        /// </summary>
        public bool ActiveLoadingAnimation
        {
            get { return m_ActiveLoadingAnimation; }
            set
            {
                if (m_ActiveLoadingAnimation == value)
                    return;
                m_ActiveLoadingAnimation = value;
                if (value)
                {
                    s_AnimatedNodes.Add(this);
                    s_AnimationTimer.Enabled = true;
                }
                else
                {
                    s_AnimatedNodes.Remove(this);
                    m_Dots = 0;
                    if (s_AnimatedNodes.Count == 0)
                        s_AnimationTimer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The text as drawn: the node text followed by the current dots.
        /// </summary>
        public string DisplayText
        {
            get { return Text + new string('.', m_Dots); }
        }

        private static void AnimationTimer_Tick(object sender, EventArgs e)
        {
            foreach (NGLoadingTreeNode node in s_AnimatedNodes.ToArray())
            {
                node.m_Dots = (node.m_Dots + 1) % (MAX_DOTS + 1);
                if (node.TreeView != null)
                    node.TreeView.Invalidate();
            }
        }

        /// <summary>
        /// Draws the node in a plain tree, at the text location the tree gives.
        /// </summary>
        internal void Draw(TreeNodeAdvPaintEventArgs e)
        {
            Font font = Font ?? Control.DefaultFont;
            using (SolidBrush brush = new SolidBrush(SystemColors.GrayText))
            {
                e.Graphics.DrawString(DisplayText, font, brush, e.TextLocation);
            }
        }

        /// <summary>
        /// Draws the node in a tree with columns, indented like NGDataNATreeNode: level 1 at 10
        /// pixels, deeper levels at _indent per level past the first plus 5.
        /// </summary>
        internal void DrawInColumn(Graphics g, TreeNodeAdv node, Rectangle bounds, int _indent)
        {
            int indentWidth = node.Level - 1;
            int lx = indentWidth != 0 ? _indent * indentWidth + 5 : 10;
            Font font = node.Font ?? Control.DefaultFont;
            float textWidth = g.MeasureString(DisplayText, font).Width;
            RectangleF rectf = new RectangleF(bounds.Left + lx, bounds.Y + 2, textWidth, bounds.Height);
            using (SolidBrush brush = new SolidBrush(SystemColors.GrayText))
            {
                g.DrawString(DisplayText, font, brush, rectf);
            }
        }
    }

    /// <summary>
    /// An empty, disabled node the tree adds above and below its content as a margin; it is
    /// never drawn nor selected.
    /// </summary>
    public class NGSpaceTreeNode : NGTreeNode
    {
        public NGSpaceTreeNode()
        {
            this.Key = Guid.NewGuid().ToString();
            this.Enabled = false;
        }
    }
}
