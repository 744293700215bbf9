using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGContextMenuStrip : ContextMenuStrip
    {
        public NGContextMenuStrip()
        {
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

    public class NGToolStripMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Copies text, image, shortcut and the item stored at index 0 of Events from another item.
        /// </summary>
        public NGToolStripMenuItem(NGToolStripMenuItem item)
            : base(item.Text, item.Image, (EventHandler)item.Events[0], (Keys)item.Shortcut)
        { }

        /// <summary>
        /// All constructors run through the four-argument one, so each item gets the same
        /// AccessibleName.
        /// </summary>
        public NGToolStripMenuItem()
            : this(null, null, Shortcut.None, null)
        { }

        public NGToolStripMenuItem(string text)
            : this(text, null, Shortcut.None, null)
        { }

        public NGToolStripMenuItem(string text, Shortcut shortcut, EventHandler handler)
            : this(text, null, shortcut, handler)
        { }

        public NGToolStripMenuItem(string text, Image image, Shortcut shortcut, EventHandler handler)
            : base(text, image, handler, (Keys)shortcut)
        {
            InitializeComponent();
            // Mono's base constructor drops the shortcut keys: they are given again here.
            ShortcutKeys = (Keys)shortcut;

            AccessibleName = "NGToolStripMenuItem";
        }

        /// <summary>
        /// Shortcut view over ShortcutKeys; the cast keeps the numeric value.
        /// </summary>
        public Shortcut Shortcut
        {
            get { return (Shortcut)ShortcutKeys; }
            set { ShortcutKeys = (Keys)value; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Typed list of menu items with no extra behaviour.
    /// </summary>
    public class NGToolStripMenuItemCollection : List<NGToolStripMenuItem>
    {
        public NGToolStripMenuItemCollection()
        {
        }
    }
}
