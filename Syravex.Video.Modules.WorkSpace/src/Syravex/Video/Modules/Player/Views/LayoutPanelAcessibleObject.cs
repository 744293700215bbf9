/*
 * Exposes a LayoutPanel to accessibility clients. Description carries the panel's Marked flag in a
 * small JSON-style string, and Value is the panel's position in the parent WorkSpaceControl's
 * layout panel list. Name reports the panel's type name, and the children are the accessibility
 * objects of the panel's child controls, read live from its Controls collection on every call.
 */
using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure;
using Syravex.Video.Modules.WorkSpace;

namespace Syravex.Video.Modules.Player.Views
{
    public class LayoutPanelAcessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
    {
        private LayoutPanel m_Control;
        public LayoutPanelAcessibleObject(LayoutPanel ctrl)
            : base (ctrl)
        {
            this.m_Control = ctrl;
        }
        public override string Description
        {
            get
            {
                // Doubled braces are literal braces in string.Format, so a marked panel yields
                // {"IsMarked" : "True"} and an unmarked one {"IsMarked" : "False"}.
                return string.Format("{{\"IsMarked\" : \"{0}\"}}", this.m_Control.Marked);
            }
        }

        public override System.Windows.Forms.AccessibleObject Parent
        {
            get
            {
                return this.m_Control.Parent.AccessibilityObject;
            }
        }
        public override string Name
        {
            get
            {
                return this.m_Control.GetType().Name;
            }
            // The setter renames the control, but the getter returns the type name, so the
            // assigned value is not read back here.
            set
            {
                this.m_Control.Name = value;
            }
        }

        public override System.Windows.Forms.AccessibleObject GetChild(int index)
        {
            return this.m_Control.Controls[index].AccessibilityObject;
        }
        public override int GetChildCount()
        {
            return this.m_Control.Controls.Count;
        }

        public override string Value
        {
            get
            {
                WorkSpace.WorkSpaceControl wc = this.m_Control.Parent as WorkSpaceControl;
                if (wc != null)
                {
                    // IndexOf gives -1 when the panel is not in the list, so Value would be "-1".
                    // A panel whose parent is not a WorkSpaceControl falls back to base.Value.
                    return wc.GetLayoutPanels().IndexOf(this.m_Control).ToString();
                }
                return base.Value;
            }
            set { base.Value = value; }
        }

    }
}
