/*
 * Splitter that hides or shows a chosen control when its dots child is clicked. Each click on the
 * dots flips currentSplitterMode between Expanded and Collapsed, sets ControlToHide's visibility
 * and the dots' Collapsed flag to match, then raises ClickedToHideControl. Fill and border colours
 * come from SkinManager and are read again whenever the skin changes, and both paint paths use the
 * same brush. The constructor creates the brush and pen before reading skin colours, and Dispose
 * unhooks the skin handler.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using System.Drawing;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    ///<summary>
    /// This class implements a Collapsable Splitter.
    /// This class extends the Splitter class. It adds the funcionality of hiding the controls based on the 
    /// splitter display and clicking on it.
    /// The clicked event gets fired when the button is clicked.
    ///</summary> 
    public class CollapsableSplitter : Splitter
    {

        /// <summary>
        /// Raised after every click on the dots, whether or not a control was toggled, with the
        /// dots control as sender.
        /// </summary>
        public event EventHandler ClickedToHideControl;
        private Control controlToHide = null;
        private SplitterMode currentSplitterMode;
        private SolidBrush m_Brush;
        private System.Drawing.Drawing2D.ColorBlend m_BackGroundBlend;
        private Pen m_BorderPen;
        /// <summary>
        /// Child that receives the clicks and shows the collapsed or expanded state; it is kept
        /// vertically centred.
        /// </summary>
        private Syravex.Video.Modules.Infrastructure.Interface.UI.NGSplitterDots m_SpltterDots;
        private PictureBox p = new PictureBox();

        ///<summary>
        /// This is the constructor of the CollapsableSplitter class.
        ///</summary>
        public CollapsableSplitter()
        {
            this.Width = 12;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BackColor = System.Drawing.Color.FromArgb(120, 136, 168);
            m_SpltterDots = new NGSplitterDots();
            this.Controls.Add(m_SpltterDots);
            currentSplitterMode = SplitterMode.Expanded;
            // Centres the dots vertically: with a Height of 100 and dots 40 high, the dots sit at
            // y = 30.
            m_SpltterDots.Location = new System.Drawing.Point(1, (this.Height - m_SpltterDots.Height) / 2);
            m_SpltterDots.Click += new EventHandler(OnClick);
            m_SpltterDots.MouseEnter += new EventHandler(p_MouseEnter);
            m_SpltterDots.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            m_SpltterDots.BackColor = Color.Transparent;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPain);
            this.Resize += new EventHandler(CollapsableSplitter_Resize);
            // Init must come first, because InitSkin sets colours on the brush and pen that Init
            // creates, and both would still be null otherwise.
            Init();
            InitSkin();
            // The handler is removed in Dispose.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            this.BorderStyle = BorderStyle.None;

        }

        /// <summary>
        /// Reads the colours again on every skin change and repaints through InitSkin's Invalidate.
        /// </summary>
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void Init()
        {
            m_Brush = new SolidBrush(Color.Empty);
            m_BorderPen = new Pen(Color.Empty);
        }

        private void InitSkin()
        {
            m_Brush.Color = SkinManager.Instance.GetColor("CollapsableSplitter", "BackGroundColor");
            m_BorderPen.Color = SkinManager.Instance.GetColor("CollapsableSplitter", "BorderColor");
            this.Invalidate();
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (ControlToHide != null)
            {
                // Mode, visibility and the dots' flag change together, so the next click reverses
                // this one.
                switch (currentSplitterMode)
                {
                    case SplitterMode.Expanded:
                        ControlToHide.Visible = false;
                        currentSplitterMode = SplitterMode.Collapsed;
                        m_SpltterDots.Collapsed = true;
                        break;

                    case SplitterMode.Collapsed:
                        ControlToHide.Visible = true;
                        currentSplitterMode = SplitterMode.Expanded;
                        m_SpltterDots.Collapsed = false;
                        break;
                }
            }

            else
            {
                // With no ControlToHide only the dots flip.
                m_SpltterDots.Collapsed = !m_SpltterDots.Collapsed;
            }

            if (ClickedToHideControl != null)
            {
                ClickedToHideControl(sender, e);
            }
        }
        private void OnMouseLeave(object sender, EventArgs e)
        {
            p.Cursor = System.Windows.Forms.Cursors.Default;
        }
        private void OnPain(object sender, PaintEventArgs e)
        {
            // Draws through the Graphics supplied with the paint event.
            Graphics gfx = e.Graphics;
            Rectangle rRectangle = ClientRectangle;
            gfx.FillRectangle(m_Brush, rRectangle);
            // Width - 1 and Height - 1 keep the right and bottom border lines inside the client
            // area; using Width and Height would draw them one pixel past it.
            gfx.DrawRectangle(m_BorderPen, 0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// Fills with the skin brush and skips the base call, so the background comes from the skin
        /// rather than from BackColor.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            pevent.Graphics.FillRectangle(m_Brush, this.ClientRectangle);
        }

        ///<summary>
        /// Get/Set the control that should be hidden on clicking the button.
        ///</summary>
        public Control ControlToHide
        {
            get
            {
                return controlToHide;
            }
            // Assigning a control leaves its visibility and the current mode as they are.
            set
            {
                controlToHide = value;
            }
        }

        ///<summary>
        /// Get/Set the Splitter Mode.
        ///</summary>
        public SplitterMode ResetSplitterMode
        {
            get
            {
                return currentSplitterMode;
            }
            // Setting the mode changes neither ControlToHide's visibility nor the dots, and the
            // next click acts on the new value: for example, setting Collapsed while the control
            // is visible makes the next click show it.
            set
            {
                currentSplitterMode = value;
            }
        }

        private void p_MouseEnter(object sender, EventArgs e)
        {
            m_SpltterDots.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void CollapsableSplitter_Resize(object sender, EventArgs e)
        {
            m_SpltterDots.Location = new System.Drawing.Point(1, (this.Height - m_SpltterDots.Height) / 2);
            // Refresh repaints at once, so the fill and border follow the new size.
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method, so this unhooks the handler added in the constructor and the
                // singleton no longer holds this control.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            base.Dispose(disposing);
        }

    }
}
