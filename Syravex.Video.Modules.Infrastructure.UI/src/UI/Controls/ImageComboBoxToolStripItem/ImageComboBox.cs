/*
 * A tool strip host puts an ImageComboBox on a ToolStrip or StatusStrip; the user control itself
 * is a picture on the left and a combo box to its right. Callers reach the inner controls through
 * CmBox and Pic, set the picture through Image and set a tooltip on the combo box. Each time the
 * list drops down, its width grows to fit the widest item text, but never below the combo's own
 * width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.ImageComboBoxToolStripItem
{
    [ToolStripItemDesignerAvailability
    (ToolStripItemDesignerAvailability.ToolStrip |
    ToolStripItemDesignerAvailability.StatusStrip)]
    public class ImageComboBoxToolStripItem : ToolStripControlHost
    {        
        /// <summary>
        /// The new ImageComboBox handed to the base constructor becomes the hosted Control.
        /// </summary>
        public ImageComboBoxToolStripItem()
            : base(new ImageComboBox())
        {
            
        }
        /// <summary>
        /// The as cast yields null if Control holds some other type.
        /// </summary>
        public ImageComboBox ImageComboBox
        {
            get
            {
                return Control as ImageComboBox;
            }
        }
    }
}

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class ImageComboBox : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox cb;
        private System.Windows.Forms.PictureBox pic;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.Container components;

        public ImageComboBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageComboBox));
            this.cb = new System.Windows.Forms.ComboBox();
            this.pic = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // cb
            // 
            this.cb.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cb.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(184)), ((System.Byte)(216)), ((System.Byte)(248)));
            this.cb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cb.Location = new System.Drawing.Point(28, 1);
            this.cb.Name = "cb";
            this.cb.Size = new System.Drawing.Size(95, 21);
            this.cb.TabIndex = 3;
            this.cb.DropDown += new System.EventHandler(this.cb_DropDown);
            // 
            // pic
            // 
            this.pic.BackColor = System.Drawing.Color.Transparent;
            this.pic.Image = ((System.Drawing.Image) (resources.GetObject("pic.Image")));
            this.pic.Location = new System.Drawing.Point(0, -2);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(32, 24);
            this.pic.TabIndex = 4;
            this.pic.TabStop = false;
            // 
            // PTZComboBox
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.cb);
            this.Controls.Add(this.pic);
            this.Name = "PTZComboBox";
            this.Size = new System.Drawing.Size(126, 24);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The setter only swaps the field; Controls and the DropDown handler keep the combo box
        /// made in InitializeComponent.
        /// </summary>
        public ComboBox CmBox
        {
            get { return this.cb; }
            set { this.cb = value; }
        }

        public PictureBox Pic
        {
            get { return this.pic; }
            set { this.pic = value; }
        }

        /// <summary>
        /// Goes through Pic, so it follows whichever PictureBox Pic holds.
        /// </summary>
        public Image Image
        {
            get { return this.Pic.Image; }
            set { this.Pic.Image = value; }
        }

        /// <summary>
        /// The ToolTip is created on first set, so the getter returns null before then; the text
        /// attaches to the combo box only, not to the picture.
        /// </summary>
        public string ToolTip
        {
            get { return this.toolTip == null ? null : this.toolTip.GetToolTip(this.CmBox); }
            set
            {
                if (this.toolTip == null)
                {
                    this.toolTip = new ToolTip();
                }
                this.toolTip.SetToolTip(this.CmBox, value);
            }
        }

        /// <summary>
        /// Measured again at every drop-down, so items added later are taken into account.
        /// </summary>
        private void cb_DropDown(object sender, EventArgs e)
        {
            this.cb.DropDownWidth = calcwidth(this.cb);
        }

        /// <summary>
        /// Starts at the combo's width and keeps the largest measured item width, truncated to int:
        /// a 95-wide combo with items measuring 80.6 and 130.2 gives 130. An empty list returns the
        /// combo's width.
        /// </summary>
        private int calcwidth(ComboBox combo)
        {
            Graphics graphics = this.CreateGraphics();
            int max = combo.Width;

            foreach (object s in combo.Items)
            {

                SizeF size = graphics.MeasureString(s.ToString(), combo.Font);
                int width = (int)size.Width;
                if (width > max)
                    max = width;
            }
            return max;
        }
    }
}
