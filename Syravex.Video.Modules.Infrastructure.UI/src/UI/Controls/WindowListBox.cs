/*
 * Borderless popup form with no taskbar entry, filled by a single public ExtendedListBox that
 * callers populate. StartPosition is Manual, so the caller sets Location before showing it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Summary description for WindowListBox.
    /// </summary>
    public class WindowListBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Docked to fill the form, so resizing the form resizes the list. OwnerDrawVariable mode
        /// makes the list box raise MeasureItem and DrawItem for each item instead of drawing the
        /// items itself.
        /// </summary>
        public ExtendedListBox listBox1;

        public WindowListBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new ExtendedListBox();
            this.SuspendLayout();
            //
            // listBox1
            //
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(118, 137);
            this.listBox1.TabIndex = 0;
            //
            // WindowListBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(118, 137);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WindowListBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
