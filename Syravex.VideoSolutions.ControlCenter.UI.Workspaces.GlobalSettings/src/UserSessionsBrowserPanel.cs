/*
 * Panel that only loads an icon image list from embedded resources and applies its localized
 * layout; apart from disposal it has no behavior of its own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class UserSessionsBrowserPanel : ControlCenterUserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Two-image list loaded from the resource stream; it is owned by components, so Dispose
        /// releases it.
        /// </summary>
        private System.Windows.Forms.ImageList m_iconList;

        public UserSessionsBrowserPanel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsBrowserPanel));
            this.m_iconList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_iconList
            // 
            this.m_iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_iconList.ImageStream")));
            this.m_iconList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_iconList.Images.SetKeyName(0, "HcConfig.ico");
            this.m_iconList.Images.SetKeyName(1, "");
            // 
            // UserSessionsBrowserPanel
            // 
            this.Name = "HealthCheckConfigurationBrowserPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
