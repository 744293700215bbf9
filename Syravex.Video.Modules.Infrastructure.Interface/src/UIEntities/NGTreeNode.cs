/*
 * Tree node for the Syncfusion multi-column tree view. It adds a string key, a loading status, a
 * context menu reference and a marked state. Every constructor builds the marked-state brush and
 * then, through reflection, replaces the library's internal accessibility object with an
 * NGTreeNodeAdvAccessibleObject. Setting Marked swaps the node background between that brush and
 * the default, and ExpandAllParents opens the chain of ancestors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syncfusion.Drawing;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.UIEntities
{
    public class NGTreeNode : TreeNodeAdv
    {
        #region Fields

        private string m_Key;
        private NodeLoadingStatus m_LoadingStatus;
        private ContextMenuStrip m_ContextMenuStrip;
        private bool m_Marked;
        private BrushInfo m_MarkedBrush;

        #endregion

        #region Indexer

        /// <summary>
        /// The sub item shown in the given column (the same as SubItems[column]).
        /// </summary>
        public TreeNodeAdvSubItem this[int column]
        {
            get { return SubItems[column]; }
        }

        #endregion

        #region Constructors

        public NGTreeNode()
        {
            InitBrush();
            InitAccessibiltyObjectInReflection(typeof(NGTreeNodeAdvAccessibleObject), this);
        }

        public NGTreeNode(string key)
        {
            m_Key = key;
            InitBrush();
            InitAccessibiltyObjectInReflection(typeof(NGTreeNodeAdvAccessibleObject), this);
        }

        public NGTreeNode(string key, string text)
            : base(text)
        {
            m_Key = key;
            InitBrush();
            InitAccessibiltyObjectInReflection(typeof(NGTreeNodeAdvAccessibleObject), this);

        }

        public NGTreeNode(string key, string[] subItems)
            : base(subItems)
        {
            m_Key = key;
            if (subItems != null && subItems.Length > 0)
            {
                // The base constructor receives the texts as columns, and the first one also
                // becomes the node's own Text. A null or empty array leaves Text as the base set
                // it.
                this.Text = subItems[0];
            }
            InitBrush();
            InitAccessibiltyObjectInReflection(typeof(NGTreeNodeAdvAccessibleObject), this);

        }

        public NGTreeNode(string key, NGTreeNodeSubItem[] items)
            : base(items)
        {
            m_Key = key;
            InitBrush();
            InitAccessibiltyObjectInReflection(typeof(NGTreeNodeAdvAccessibleObject), this);
        }

        public void InitAccessibiltyObjectInReflection(Type t, object obj)
        {
            // Relies on TreeNodeAdv keeping its accessibility object in a non-public instance
            // field named m_acsoNode. The given type needs a constructor that takes one argument
            // of obj's type.
            FieldInfo fi = typeof(TreeNodeAdv).GetField("m_acsoNode", BindingFlags.NonPublic | BindingFlags.Public |
                                                                     BindingFlags.Instance);
            fi.SetValue(this, Activator.CreateInstance(t, new object[] { obj }));
        }




        private void InitBrush()
        {
            // A light-blue vertical gradient with three stops, built once per node and reused each
            // time the node is marked.
            Color[] colors = { Color.FromArgb(157, 198, 247), Color.FromArgb(198, 222, 251), Color.FromArgb(219, 234, 252) };
            m_MarkedBrush = new BrushInfo(GradientStyle.Vertical, colors);
        }


        private void SetBackgroundNodeColor(bool marked)
        {
            // Unmarking calls ResetBackground instead of restoring a saved value, so a background
            // set before marking is not brought back.
            if (marked)
                Background = m_MarkedBrush;
            else
                ResetBackground();
        }
        #endregion 

        #region Public Properties

        public void ExpandAllParents()
        {
            // Walks up while each parent is an NGTreeNode and stops at the first ancestor that
            // isn't. The node itself is not expanded.
            for (NGTreeNode parentNode = Parent as NGTreeNode; parentNode != null; parentNode = parentNode.Parent as NGTreeNode)
            {
                parentNode.Expanded = true;
            }
        }

        public NodeLoadingStatus LoadingStatus
        {
            get { return m_LoadingStatus; }
            set { m_LoadingStatus = value; }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return m_ContextMenuStrip; }
            set { m_ContextMenuStrip = value; }
        }

        public string Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }

        public bool Marked
        {
            get
            {
                return m_Marked;
            }
            set
            {
                m_Marked = value;
                // The background is reapplied on every set, even when the value does not change.
                SetBackgroundNodeColor(value);

            }
        }

        #endregion
    }
}
