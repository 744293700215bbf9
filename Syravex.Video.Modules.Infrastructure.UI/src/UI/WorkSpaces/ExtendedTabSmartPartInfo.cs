using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Syravex.Video.Modules.Infrastructure.UI.WorkSpaces
{
    /// <summary>
    /// Tab smart part info that also carries an image for the tab.
    /// </summary>
    public class ExtendedTabSmartPartInfo : TabSmartPartInfo
    {
         /// <summary>
         /// This image is not disposed by Dispose; its owner has to dispose it.
         /// </summary>
         private System.Drawing.Image m_Image;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public System.Drawing.Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public ExtendedTabSmartPartInfo()
        {
            // Creates the components container so that Dispose has something to release.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on explicit disposal, not from a finalizer.
            if (disposing && components != null)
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
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
