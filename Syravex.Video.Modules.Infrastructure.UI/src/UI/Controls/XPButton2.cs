using System.Windows.Forms;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.UI.Controls.emunType;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Summary description for XPButton.
    /// </summary>
    public class XPButton : Button
    {
        /// <summary>
        /// AutoFitText, AdjustImageLocation, BtnShape, BtnStyle, Shortcut and ToolTip are plain
        /// fields and nothing in this class reads them.
        /// </summary>
        public bool AutoFitText;
        public bool flag;

        public XPButton()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // With AutoSize on, the 70x21 size set by InitializeComponent may change to fit the
            // text.
            AutoSize = true;
            AutoEllipsis = true;
            TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            base.UseVisualStyleBackColor = true;
        }

        public Point AdjustImageLocation;
        public BtnShape BtnShape;
        public XPStyle BtnStyle;
        public Shortcut Shortcut;
        public string ToolTip;
        /// <summary>
        /// The base value is always forced to true whatever is assigned, while the getter returns
        /// the separate flag field.
        /// </summary>
        public new bool UseVisualStyleBackColor
        {
            get
            {
                return flag;
            }
            set
            {
                base.UseVisualStyleBackColor = true;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // XPButton2
            //
            this.Name = "XPButton";
            this.Size = new System.Drawing.Size(70, 21);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
