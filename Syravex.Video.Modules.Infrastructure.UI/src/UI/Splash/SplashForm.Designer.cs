using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Reflection;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Splash
{
	/// <summary>
	/// Summary description for SplashForm.
	/// </summary>
    public class SplashForm : System.Windows.Forms.Form,ISplash
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private Stopwatch m_Watch = new Stopwatch();
        private String m_Version;
        private String m_LoadingModule;
        private NGProgressBar progressBarEx1;
        private Microsoft.Practices.CompositeUI.WorkItem   m_WorkItem;
        private bool m_Initialized;
        private int m_PrevModuleValue;
        private Image m_BackgroudnImage;

        public SplashForm()
        {
            // Required designer code
            InitializeComponent();
            // Double buffering
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Set Skin
            progressBarEx1.SkinKey="NGProgressBarSplashScreen";
            progressBarEx1.FontSize = 8.0f;
            m_BackgroudnImage = SkinManager.Instance.GetImage("SplashScreen.png");
            
            FormatApplicationVersion();

            Icon           = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
        }
        /// <summary>
        /// Format application version to show
        /// </summary>
        private void FormatApplicationVersion()
        {
            // Get main module
            Module[] modules = Assembly.GetEntryAssembly().GetModules(false);
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(modules[0].FullyQualifiedName);
            m_Version = String.Format("{0} {1}.{2}, {3} = {4}",
                ReviewLocalizationManager.Instance.LocalizeString("Version"),
                fileVersion.FileMajorPart,fileVersion.FileMinorPart,
                ReviewLocalizationManager.Instance.LocalizeString("Build ID"),
                fileVersion.FileBuildPart);
            m_LoadingModule = String.Empty;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.DrawImage(m_BackgroudnImage, -30, -24, m_BackgroudnImage.Width, m_BackgroudnImage.Height);
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBarEx1 = new NGProgressBar();
            this.SuspendLayout();
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.BackColor = Color.Transparent;
            this.progressBarEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.progressBarEx1.FontSize = 9F;
            this.progressBarEx1.Location = new System.Drawing.Point(222, 407);
            this.progressBarEx1.Maximum = 1;
            this.progressBarEx1.Minimum = 0;
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(400, 15);
            this.progressBarEx1.SkinKey = "NGProgressBar";
            this.progressBarEx1.Step = 1;
            this.progressBarEx1.TabIndex = 0;
            this.progressBarEx1.Value = 0;
            // 
            // SplashForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(640, 469);
            this.ControlBox = false;
            this.Controls.Add(this.progressBarEx1);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Syravex Review";
            this.Load += new EventHandler(OnLoad);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Loads the form with the dialog background graphics.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, EventArgs e)
        {
            this.Size = new Size(m_BackgroudnImage.Width - 55, m_BackgroudnImage.Height - 55);

            // Resize and reposition the status bar accordingly:
            progressBarEx1.Size = new Size(this.Size.Width - 20, progressBarEx1.Height);
            progressBarEx1.Location = new Point((this.Width - progressBarEx1.Width) / 2 , this.Height - 70);

            ReviewHelper.Instance.GetImage("SplashImage.jpg");
            Font font = new System.Drawing.Font("Arial", 7f, FontStyle.Regular);
            this.ShowInTaskbar = true;

        }
        
        private void OnPaint (object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }
        private void Draw (Graphics g)
        {
            using (Font versionFont = new System.Drawing.Font("Arial", 7f, FontStyle.Regular))
            using (Font font = new System.Drawing.Font("Arial", 7f, FontStyle.Regular))
            {
                // Measure File version size
                SizeF sizeF = g.MeasureString(m_Version, versionFont);
                // Find out it's horizontal position. It should be on the right side.
                int horzPos = this.Width - (int)sizeF.Width - 15;
                // Find out vertical position on top of progress bar
                int vertPos = this.Height - ((int)sizeF.Height + 2);
                g.DrawString(m_Version, versionFont, Brushes.White, horzPos, vertPos);
                g.DrawString(m_LoadingModule, font, Brushes.White, new PointF(10, (float)(this.Height - 35)));
                string copyright = string.Format("Syravex, Inc. {0} 1997-{1}",ReviewLocalizationManager.Instance.LocalizeString("Copyright"),DateTime.Today.Year);
                g.DrawString(copyright, versionFont, Brushes.White, new PointF(10, (float)(this.Height - 13)));
            }
        }

        /// <summary>
        /// Register for module events
        /// </summary>
        private void RegisterToEvents()
        {
            m_WorkItem.EventTopics["ModuleLoaded"             ].AddSubscription (this, "OnModuleLoaded"            , m_WorkItem, ThreadOption.UserInterface);
            m_WorkItem.EventTopics["ModuleLoadProgressChanged"].AddSubscription (this, "OnModuleLoadProgressChanged", m_WorkItem, ThreadOption.UserInterface);
            m_WorkItem.EventTopics["ModuleLoadCompleted"      ].AddSubscription (this, "OnModuleLoadCompleted"      , m_WorkItem, ThreadOption.UserInterface);
        }

        /// <summary>
        /// Callback to - module loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        public void OnModuleLoadCompleted(object sender, EventArgs eArgs)
        {
            m_Watch.Stop();
            ReviewHelper.Instance.WriteToLog(TraceLevel.Info, String.Format("{0} module took:\t\t\t\t\t\t\t{1}ms.",m_LoadingModule,m_Watch.ElapsedMilliseconds));
            if (!m_Initialized)
            {
                m_Initialized = true;
                progressBarEx1.Visible = true;
            }
            else
            {
                if (WorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>() is Microsoft.Practices.CompositeUI.Services.IModuleLoaderService moduleLoaderService)
                {
                    if (progressBarEx1.Maximum == 1)
                    {
                        progressBarEx1.Maximum = (moduleLoaderService.LoadedModules.Count - 1) * 100;
                    }
                }
                if ((m_PrevModuleValue + 100) > progressBarEx1.Maximum)
                {
                    progressBarEx1.Value = progressBarEx1.Maximum;
                }
                else
                {
                    progressBarEx1.Value = m_PrevModuleValue + 100;
                }
                m_PrevModuleValue += 100;
            }
        }

        public void OnModuleLoadProgressChanged(object sender, EventArgs<int> eArgs)
        {
            if (!m_Initialized)
            {
                m_Initialized = true;
                progressBarEx1.Visible  = true;
            }
            else
            {
                if (WorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleLoaderService>() is Microsoft.Practices.CompositeUI.Services.IModuleLoaderService moduleLoaderService)
                {
                    if (progressBarEx1.Maximum == 1)
                    {
                        progressBarEx1.Maximum = (moduleLoaderService.LoadedModules.Count - 1) * 100;
                    }
                }
                progressBarEx1.Value += eArgs.Data;
                progressBarEx1.Refresh();
            }
        }
        /// <summary>
        /// Callback to - module loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        public void OnModuleLoaded(object sender, EventArgs<Microsoft.Practices.CompositeUI.Services.LoadedModuleInfo> eArgs)
        {
            m_Watch.Reset();
            m_Watch.Start();
            m_LoadingModule = string.Format("{0} {1}...",ReviewLocalizationManager.Instance.LocalizeString("Loading"),
                eArgs.Data.Assembly.GetName().Name);
            this.Refresh();
            Draw(this.CreateGraphics());
        }

        public Microsoft.Practices.CompositeUI.WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
                RegisterToEvents();
            }
        }   
    }
}
