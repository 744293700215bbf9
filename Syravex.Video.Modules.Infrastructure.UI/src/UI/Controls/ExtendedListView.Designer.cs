namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    partial class ExtendedListView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Collections.Generic.Dictionary<PropertyItem, System.Collections.Generic.List<PropertyItem>> m_PropertyItemsList = new System.Collections.Generic.Dictionary<PropertyItem, System.Collections.Generic.List<PropertyItem>>();
        private System.Collections.Generic.SortedDictionary<string, PropertyItem> m_SortedPropertyItemsList = new System.Collections.Generic.SortedDictionary<string, PropertyItem>();

        private System.Collections.Generic.Dictionary<string, PropertyItem> m_HeaderItemsList = new System.Collections.Generic.Dictionary<string, PropertyItem>();         

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedListView));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Plus.bmp");
            this.imageList1.Images.SetKeyName(1, "Minus.bmp");
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // ExtendedListView
            // 
            this.Name = "ExtendedListView";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Drawing.Pen m_SplitterPen = new System.Drawing.Pen(System.Drawing.SystemColors.ActiveBorder, 1);
        private System.Drawing.Pen m_SpacialLinePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(236, 233, 216), 1);
        System.Drawing.Brush m_TextKeyBrush = System.Drawing.Brushes.Black;
        System.Drawing.Brush m_DisabledTextKeyBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);
        private System.Drawing.Size m_PrevSize = System.Drawing.Size.Empty;
        private WindowListBox m_ListBox = new WindowListBox();
        private ExtendedDropwDownButton m_Button = new ExtendedDropwDownButton();
        private System.Windows.Forms.TextBox m_TextBox = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTip1;
        private bool m_firstTime = true;
    }
}
