/*
 * A Syncfusion TabPageAdv that supplies its own accessibility object and keeps a LastHeight value
 * for its callers.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls
{
    public class NGTabPage : TabPageAdv
    {
        private string m_AccessibleName;
        private IContainer components;
        /// <summary>
        /// Remains -1 until a caller sets it; nothing in this class reads it.
        /// </summary>
        int m_LastHeight = -1;

        public NGTabPage()
        {
        }

        public NGTabPage(string name) : base(name)
        {
        }

        /// <summary>
        /// Accessibility clients get an NGTabPageAccessibiltyObject in place of the default object.
        /// </summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new NGTabPageAccessibiltyObject(this);
        }

        public int LastHeight
        {
            get { return m_LastHeight; }
            set
            {
                m_LastHeight = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
