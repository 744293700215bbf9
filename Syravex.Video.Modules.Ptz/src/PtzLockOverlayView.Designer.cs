namespace Syravex.Video.Modules.Ptz
{
    partial class PtzLockOverlayView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_ImageList;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PtzLockOverlayView));
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "PTZ_lock_overlay.gif");
            this.m_ImageList.Images.SetKeyName(1, "PTZ_unlock_overlay.gif");
            this.m_ImageList.Images.SetKeyName(2, "PTZ_hourglass_overlay.gif");
            // 
            // PtzLockOverlayView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PtzLockOverlayView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
