/*
 * Stacks a header label on top, an initially empty extra panel below it and an NGTreeNavigationBar
 * filling the rest. At runtime it adds an up button to the bar that navigates to the selected
 * location's parent. The button is enabled only while the location being selected has a parent,
 * which it learns from the bar's LocationSelectionChanging event. Skin-dependent colors, images,
 * padding and border are applied at start and again on every SkinManager.SkinChanged, and that
 * handler is detached in Dispose. Controls added to extraPanel grow the whole view by their
 * height, and removing them shrinks it again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms.Tools.Navigation;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syncfusion.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Provides a UI component for presenting a tree structure using a navigation bar and tabular header
    /// </summary>
    public class NGTreeNavigationView : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Created only at runtime by AddActionButton, so at design time it stays null.
        /// </summary>
        private CustomButton m_UpButtton;
        private LinearGradientBrush m_Brush;
        private ColorBlend m_BackgroundBlend;

        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        protected NGHotLabel m_RootHeader;
        protected Panel extraPanel;
        private NGTreeNavigationBar m_NavigationBar;
        public Panel panel7;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that initializes the user control
        /// </summary>
        public NGTreeNavigationView()
        {
            InitializeComponent();

            // Starts with no header text until a caller sets the Header property.
            m_RootHeader.Text = "";

            extraPanel.ControlAdded += new ControlEventHandler(extraPanel_ControlAdded);
            extraPanel.ControlRemoved += new ControlEventHandler(extraPanel_ControlRemoved);

            // The designer never touches SkinManager. AddActionButton must run before InitSkin,
            // because InitSkin assigns an image to m_UpButtton and needs it to exist.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                AddActionButton();
                InitSkin();
                SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            }

             // Register an event for Navigation Bar to recieve any changes in selection.
            m_NavigationBar.LocationSelectionChanging += new EventHandler<Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNavigationBarLocation>>(OnLocationSelectionChanging);
        }

        /// <summary>
        /// When removing extra control from user control resize user control then resize extra panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void extraPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            extraPanel.Size = new Size(e.Control.Width, 0);
            // Undoes the growth from extraPanel_ControlAdded by subtracting the removed control's
            // height, so a view grown from 48 to 78 returns to 48.
            this.Size = new Size(this.Width, this.Height - e.Control.Height);
        }
        /// <summary>
        /// When draging a componant inside extra panel change size of user control then resize extra panel with same size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void extraPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Grows the view by the added control's height so the docked navigation bar keeps its
            // own height. For example, a 48-pixel view receiving a 30-pixel control becomes 78
            // pixels tall.
            this.Size = new Size(this.Width, this.Height + e.Control.Height);

            extraPanel.Size = new Size(extraPanel.Height, e.Control.Height);
        }

        /// <summary>
        /// Skin has changed react!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();            
        }

        private void Init()
        {
            m_Brush = new LinearGradientBrush(ClientRectangle, Color.Empty, Color.Empty, LinearGradientMode.Vertical);
        }

        private void InitSkin()
        {
            // Reads the background color from the skin under the NGTreeNavigationBar section.
            BackColor = SkinManager.Instance.GetColor("NGTreeNavigationBar", "BackgroundColor");

            m_UpButtton.Image = SkinManager.Instance.GetImage("FolderUp.png");

            // This skin flag picks between two looks: a padded header with a borderless bar panel,
            // or an unpadded header with a 3D border around the bar.
            bool isThinkSolid = SkinManager.Instance.GetBool("NGHotLabel", "AddMargin");
            if (isThinkSolid)
            {
                panel7.Padding = new Padding(6, 0, 7, 0);
                panel1.BorderStyle = BorderStyle.None;
            }
            else
            {
                panel7.Padding = new Padding(0, 0, 0, 0);
                panel1.BorderStyle = BorderStyle.Fixed3D;
            }
        }

        private void AddActionButton()
        {
            m_UpButtton = new CustomButton();
            m_UpButtton.Image = SkinManager.Instance.GetImage("FolderUp.png");
            m_UpButtton.Appearance = ButtonAppearance.OfficeXP;
            // Places the button inside the bar's own custom button area instead of in this view's
            // panels.
            m_NavigationBar.CustomButtons.Add(m_UpButtton);
            m_UpButtton.Click += new EventHandler(m_UpButtton_Click);
        }

        void m_UpButtton_Click(object sender, EventArgs e)
        {
            // With nothing selected, or at a location without a parent, the click does nothing.
            // NavigateTo also ignores a parent whose key is not registered in the bar.
            if (m_NavigationBar.SelectedLocation != null)
            {
                NGTreeNavigationBarLocation parent = m_NavigationBar.SelectedLocation.Parent;
                if (parent != null)
                {
                    m_NavigationBar.NavigateTo(parent.Key);
                }
            }
        }

        /// <summary>
        /// Reacts to changes in the selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocationSelectionChanging(object sender, Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNavigationBarLocation> args)
        {
            NGTreeNavigationBarLocation location = args.Data;
            if (location != null)
            {
                // Uses the location about to be selected, so the button already reflects the new
                // position.
                m_UpButtton.Enabled = location.Parent != null;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Event fired when a user clicks the header
        /// </summary>
        public event EventHandler HeaderClick
        {
            // Forwards subscriptions straight to the header label, so the sender is the label
            // rather than this view.
            add { m_RootHeader.Click += value; }
            remove { m_RootHeader.Click -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property that returns/sets the text of the header
        /// </summary>
        public string Header
        {
            get { return m_RootHeader.Text; }
            set { m_RootHeader.Text = value; }
        }

        /// <summary>
        /// Property that returns the navigation bar
        /// </summary>
        public NGTreeNavigationBar Bar
        {
            get { return m_NavigationBar; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A non-null button shows the runtime branch ran and the SkinChanged handler was
            // attached. A fresh delegate removes it because delegates compare equal by target and
            // method.
            if (disposing && m_UpButtton != null)
            {
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Sets up the dock layout. panel2 pads the bar 7 pixels on each side, and panel1 provides
        /// the border whose style InitSkin switches.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.m_NavigationBar = new NGTreeNavigationBar();
            this.panel2 = new Panel();
            this.extraPanel = new Panel();
            this.m_RootHeader = new NGHotLabel();
            this.panel7 = new Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.m_NavigationBar)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.m_NavigationBar);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(7, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(192, 27);
            this.panel1.TabIndex = 4;
            // 
            // m_NavigationBar
            // 
            this.m_NavigationBar.Dock = DockStyle.Fill;
            this.m_NavigationBar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_NavigationBar.Location = new Point(0, 0);
            this.m_NavigationBar.Name = "m_NavigationBar";
            this.m_NavigationBar.Size = new Size(188, 23);
            this.m_NavigationBar.TabIndex = 0;
            this.m_NavigationBar.Text = "navigationView1";
            this.m_NavigationBar.VisualStyle = Syncfusion.Windows.Forms.Tools.Navigation.VisualStyles.Office2007;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.Transparent;
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 21);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(7, 0, 7, 0);
            this.panel2.Size = new Size(206, 27);
            this.panel2.TabIndex = 5;
            // 
            // extraPanel
            // 
            this.extraPanel.Dock = DockStyle.Top;
            this.extraPanel.Location = new Point(0, 21);
            this.extraPanel.Name = "extraPanel";
            this.extraPanel.Padding = new Padding(7, 0, 0, 0);
            this.extraPanel.Size = new Size(206, 0);
            this.extraPanel.TabIndex = 3;
            // 
            // m_RootHeader
            // 
            this.m_RootHeader.BackColor = Color.Transparent;
            this.m_RootHeader.Collapsed = false;
            this.m_RootHeader.Dock = DockStyle.Fill;
            this.m_RootHeader.Location = new Point(6, 0);
            this.m_RootHeader.Name = "m_RootHeader";
            this.m_RootHeader.Size = new Size(193, 21);
            this.m_RootHeader.TabIndex = 6;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.m_RootHeader);
            this.panel7.Dock = DockStyle.Top;
            this.panel7.Location = new Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Padding = new Padding(6, 0, 7, 0);
            this.panel7.Size = new Size(206, 21);
            this.panel7.TabIndex = 7;
            // 
            // NGTreeNavigationView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.extraPanel);
            this.Controls.Add(this.panel7);
            this.Name = "NGTreeNavigationView";
            this.Size = new Size(206, 48);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.m_NavigationBar)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
