/*
 * Lays child controls out in a single left-to-right row as they are added, keeping its own list of
 * them in layout order and a running X where the next one goes. An optional name order, matched
 * against each control's Text, lets a listed control be inserted ahead of later-ranked or unlisted
 * ones and shifts those to the right. Removing a control slides the rest left to close the gap.
 * Space sets the gap and repacks the row, and an optional gradient brush paints the background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Represents a skinnable automatic panel.
    /// All added controls are automatically located starting from the top-left corner with 10px space between them.
    /// </summary>
    public class ExtendedToolBarPanel : Panel
    {
        #region Members

        /// <summary>
        /// Tracked controls in layout order; the ControlAdded and ControlRemoved handlers keep it
        /// in step with Controls, and every position calculation uses it.
        /// </summary>
        private List<Control> m_Controls = new List<Control>();

        protected int m_MinSpace = -1;
        
        /// <summary>
        /// Gap in pixels added after each control's width; 10 unless Space is set.
        /// </summary>
        private int m_Space = 10;
        /// <summary>
        /// X and Y for the next control appended at the end of the row.
        /// </summary>
        private int m_NextX;
        private int m_NextY;
        private int m_YPosition;
        private int m_LeftMargin;
        /// <summary>
        /// Control Text values by rank, as set by SetOrder; while null, every control is simply
        /// appended.
        /// </summary>
        private List<string> m_OrderedList;
        private int m_OrigWidth;

        /// <summary>
        /// Optional gradient painted over the background; when null, only the base background is
        /// drawn.
        /// </summary>
        private LinearGradientBrush m_Brush;

        #endregion Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedToolBarPanel()
        {
            InitializeComponent();
            Initialize();
            ControlAdded += new ControlEventHandler(ExtendedToolBarPanel_ControlAdded);
            ControlRemoved += new ControlEventHandler(ExtendedToolBarPanel_ControlRemoved);
            BorderStyle = BorderStyle.None;
            BackColor = Color.Transparent;
            SizeChanged += new EventHandler(ExtendedToolBarPanel_SizeChanged);

            // User painting, with all painting done in WM_PAINT and an off-screen buffer, keeps
            // the gradient fill from flickering.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Size = new Size(4000, 400);

            Name = "ExtendedToolBarPanel";
        }



        #endregion Constructor

        #region Methods

        /// <summary>
        /// The brush fills the whole client rectangle after the base background has been drawn, so
        /// it covers the transparent back colour; the brush's own rectangle is not adjusted to the
        /// panel size.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (m_Brush != null)
            {
                e.Graphics.FillRectangle(m_Brush, ClientRectangle);
            }
        }

        public LinearGradientBrush BackgroundBrush
        {
            get
            {
                return m_Brush;
            }
            set
            {
                m_Brush = value;
            }
        }

        private void ExtendedToolBarPanel_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Puts the insertion point back at the left padding and on the YPosition row.
        /// </summary>
        private void Initialize()
        {
            m_YPosition = 0;
            m_NextX = Padding.Left;
            m_NextY = m_YPosition;
        }

        /// <summary>
        /// Clears all the control references and controls references that the panel holds
        /// </summary>
        public virtual void ClearAll()
        {
            // Forgets the tracked controls and their order without removing them from Controls;
            // later ControlRemoved events for them are ignored because they are no longer tracked.
            if (m_OrderedList != null)
            {
                m_OrderedList.Clear();
            }
            m_Controls.Clear();
            Initialize();
        }

        /// <summary>
        /// Copies the names, so changing the array later has no effect; only controls added
        /// afterwards are ranked, and existing positions are left alone.
        /// </summary>
        internal void SetOrder(String[] list)
        {
            m_OrderedList = new List<string>(list);
        }

        /// <summary>
        /// Updates the location of the controls
        /// </summary>
        public void UpdateLayout()
        {
            // Repacks X positions from the left padding and keeps each Y; with padding 0, widths
            // 50 and 30 and Space 10, the controls go to X 0 and 60 and the insertion point ends
            // at 100.
            m_NextX = Padding.Left;
            for (int i = 0; i < m_Controls.Count; i++)
            {
                if (i < m_Controls.Count)
                {
                    m_Controls[i].Location = new Point(m_NextX, m_Controls[i].Location.Y);
                    m_NextX += m_Controls[i].Width + Space;
                }
            }
        }

        private void ExtendedToolBarPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Controls that were never tracked, or were dropped by ClearAll, leave the layout
            // untouched.
            int removedControlIndex = m_Controls.IndexOf(e.Control);
            if (removedControlIndex < 0)
            {
                return;
            }
            Point tmpLocation = Point.Empty;
            Point currLocation = m_Controls[removedControlIndex].Location;

            // Each later control is re-packed after the previous one by its width and the space,
            // closing the gap. Removing the first moves the second to its X.
            for (int i = removedControlIndex; i < m_Controls.Count; i++)
            {
                if (i < m_Controls.Count - 1)
                {
                    tmpLocation = m_Controls[i + 1].Location; // List(i+1) is the Next locatation
                    m_Controls[i + 1].Location = currLocation; //we set the next control on the current location
                    currLocation = new Point(currLocation.X + m_Controls[i + 1].Width + m_Space, tmpLocation.Y); // we set the new current location
                }
            }
            // Example with gap 10: A at 0 width 50, B at 60 width 30, C at 100 width 40; removing
            // B moves C to 60 and the insertion point to 110. Removing the last control leaves the
            // insertion point at that control's old X.
            m_NextX = currLocation.X;
            // The control is dropped only after the loop, because the loop indexes from the
            // removed control's own slot.
            m_Controls.Remove(e.Control);
        }

        private void ExtendedToolBarPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                // Only a control whose Text appears in the order list is ranked; any other control
                // is appended at the end.
                if (m_OrderedList != null && m_OrderedList.Contains(e.Control.Text))
                {
                    int newControlIndex = -1;
                    int controlIndex = 0;
                    int currControlOrder = m_OrderedList.IndexOf(e.Control.Text);
                    int currControlAppearOrder;
                    // Finds the first tracked control that is ranked after the new one or not
                    // ranked at all. With order Play, Stop, Zoom and tracked Play, Zoom, adding
                    // Stop stops at Zoom, index 1; an unlisted control also stops the search, so
                    // ranked controls go before it.
                    foreach (Control ctl in m_Controls)
                    {
                        currControlAppearOrder = m_OrderedList.IndexOf(ctl.Text);

                        if (currControlAppearOrder == -1 || currControlAppearOrder > currControlOrder)
                        {
                            newControlIndex = controlIndex;
                            break;
                        }
                        else
                        {
                            controlIndex++;
                        }
                    }

                    if (newControlIndex != -1)
                    {
                        // The new control takes the displaced control's slot; each control after
                        // it is then placed to the right of its predecessor at Y 0, and the
                        // insertion point ends past the last control.
                        e.Control.Location = new Point(m_Controls[newControlIndex].Location.X, m_Controls[newControlIndex].Location.Y);
                        m_Controls.Insert(newControlIndex, e.Control);

                        for (int i = newControlIndex + 1; i < m_Controls.Count; i++)
                        {
                            int tmp_X = m_Controls[i - 1].Location.X;
                            m_NextX = tmp_X + m_Controls[i - 1].Width + m_Space;
                            m_Controls[i].Location = new Point(m_NextX, 0);
                            m_NextX += m_Controls[i].Width + m_Space;
                        }
                    }
                    else
                    {
                        // No later-ranked or unlisted control exists, so the ranked control is
                        // appended like any other.
                        e.Control.Location = new Point(m_NextX, m_NextY);
                        m_NextX += e.Control.Width + m_Space;
                        m_Controls.Add(e.Control);
                    }
                }
                else
                {
                    e.Control.Location = new Point(m_NextX, m_NextY);
                    m_NextX += e.Control.Width + m_Space;
                    m_Controls.Add(e.Control);
                }
            }
            catch (Exception ex)
            {
                // Any layout failure is shown to the user in a message box instead of propagating.
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the space between the controls
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Space { get { return m_Space; } set { m_Space = value; UpdateLayout(); } }

        /// <summary>
        /// Gets or sets the y position of the first control
        /// </summary>
        public int YPosition { get { return m_YPosition; } set { m_YPosition = value; m_NextY = m_YPosition; } }

        /// <summary>
        /// Gets or sets the left margin of the first control
        /// </summary>
        public int LeftMargin { get { return m_LeftMargin; } set { m_LeftMargin = value; m_NextX = m_LeftMargin; } }

        #endregion Properties

        #region Generated by designer

        /// <summary>
        /// The class components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Diposes the compontents when disposed
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container created in InitializeComponent before the base panel is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the design of the control
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
