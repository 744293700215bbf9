using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.VideoSolutions.Business.Client;
using System.Drawing;


namespace Syravex.Video.Modules.Player.Controls
{
    /// <summary>
    /// An image button that can act as a play bar overlay widget; the widget properties pass
    /// through to NGImageButton.
    /// </summary>
    public class ExtendedOverlayButton : NGImageButton, INextivaVideoControlPlayBarOverlayWidget
    {
        /// <summary>
        /// Auto hide property
        /// </summary>
        private bool m_AutoHide;

        #region Constructor

        /// <summary>
        /// Extended overlay button constructor
        /// </summary>
        /// <param name="defaultImageName">Default image name</param>
        /// <param name="hoverImageName">Hover image name</param>
        /// <param name="pressedImageName">Pressed image name</param>
        /// <param name="disabledImageName">Disabled image name</param>
        public ExtendedOverlayButton(string defaultImageName, string hoverImageName, string pressedImageName, string disabledImageName)
            : base(defaultImageName, hoverImageName, pressedImageName, disabledImageName)
        {
           
        }
        //End of Constructor

        /// <summary>
        /// Extended overlay button constructor; the default image stands for the disabled state
        /// </summary>
        /// <param name="defaultImageName">Default image name</param>
        /// <param name="hoverImageName">Hover image name</param>
        /// <param name="pressedImageName">Pressed image name</param>
        public ExtendedOverlayButton(string defaultImageName, string hoverImageName, string pressedImageName)
            : this(defaultImageName, hoverImageName, pressedImageName, null)
        {
        }

        /// <summary>
        /// Extended overlay button constructor
        /// </summary>
        /// <param name="defaultImage">Default image</param>
        /// <param name="hoverImage">Hover image</param>
        /// <param name="pressedImage">Pressed image</param>
        /// <param name="disabledImage">Disabled image</param>
        public ExtendedOverlayButton(Image defaultImage, Image hoverImage, Image pressedImage, Image disabledImage)
            : base(defaultImage, hoverImage, pressedImage, disabledImage)
        {

        }
        //End of Constructor

        #endregion

        #region Properties

        /// <summary>
        /// //Should this play bar AutoHide or not
        /// </summary>
        /// <returns>Indicates whether the widget should be hidden when the timeline dismisses</returns>
        public bool AutoHide
        {
            // Nothing assigns m_AutoHide here, so this always returns false.
            get { return m_AutoHide; }
        }
        //End of AutoHide

        public string Tooltip
        {
            get
            {
                // Maps the widget's Tooltip name onto the base ToolTip property.
                return base.ToolTip;
            }
            set
            {
                base.ToolTip = value;
            }
        }
        //End of Tooltip

        #endregion Properties

        #region Component Designer

        private System.ComponentModel.IContainer components = null;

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

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion Component Designer

    } 
    //End of ExtendedOverlayButton class
}
