/*
 * Pairs a track bar with a digits-only text box and a unit label so a whole number can be set by
 * dragging or by typing. The track bar holds the value: its ValueChanged rewrites the text, and
 * text edits inside the track bar's range are pushed back into it. Out-of-range or blank input is
 * corrected from the track bar's value or minimum while typing or when focus leaves the box.
 * Conversion and range errors are logged rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Represents a skinnable NG slider control for review
    /// </summary>
    public class ExtendedSlider : UserControl
    {
        #region Coontructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedSlider()
        {
            // The first text write happens before TextChanged and Validating are hooked, so it
            // does not feed back into the track bar; KeyPress and ValueChanged are already hooked
            // inside InitializeComponent.
            InitializeComponent();
            m_Slider.Value = m_Slider.Minimum;
            UpdateTextBox(m_Slider.Value.ToString());
            this.m_TextBox.TextChanged += new EventHandler(this.m_TextBox_TextChanged);
            this.m_TextBox.Validating += new CancelEventHandler(this.m_TextBox_Validating);
        }
        #endregion Coontructor

        #region Properties

        public int Minimum
        {
            get
            {
                return m_Slider.Minimum;
            }
            set
            {
                m_Slider.Minimum = value;
                // Only Minimum rewrites the text box; it shows the slider value, which the slider
                // keeps within the new minimum.
                UpdateTextBox(m_Slider.Value.ToString());
            }
        }

        public int Maximum
        {
            get
            {
                return m_Slider.Maximum;
            }
            set
            {
                m_Slider.Maximum = value;
            }
        }

        /// <summary>
        /// Text of the label beside the box, "%" by default.
        /// </summary>
        public String Unit
        {
            get
            {
                return m_UnitLabel.Text;
            }
            set
            {
                m_UnitLabel.Text = value;
            }
        }

        public bool UnitVisible
        {
            get
            {
                return m_UnitLabel.Visible;
            }
            set
            {
                m_UnitLabel.Visible = value;
            }
        }

        #endregion Properties

        #region Methods

        private void m_Slider_ValueChange(object sender, EventArgs e)
        {
        }

        private void UpdateTextBox(String value)
        {
            m_TextBox.Text = value;
        }

        private void UpdateSlider(int value)
        {
            m_Slider.Value = value;
        }

        /// <summary>
        /// Rejects every character except the digits 0-9 and control keys such as Backspace, so a
        /// minus sign cannot be typed and the text is either empty or a non-negative number.
        /// </summary>
        private void m_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void m_TextBox_Validated(object sender, EventArgs e)
        {
            try
            {
                int val = Convert.ToInt32(m_TextBox.Text);
                UpdateSlider(val);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Runs when focus leaves the box. Blank text cancels the move, which keeps focus here, and
        /// writes the minimum, which TextChanged then pushes into the track bar; text below the
        /// minimum is replaced with the current track bar value.
        /// </summary>
        private void m_TextBox_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(m_TextBox.Text))
                {
                    e.Cancel = true;
                    UpdateTextBox(m_Slider.Minimum.ToString());
                }
                else if (Convert.ToInt32(m_TextBox.Text) < m_Slider.Minimum)
                {
                    UpdateTextBox(m_Slider.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the value of the control
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Value
        {
            get
            {
                return m_Slider.Value;
            }
            // The track bar throws when the value lies outside Minimum..Maximum; an accepted
            // change raises ValueChanged, which rewrites the text box.
            set
            {
                m_Slider.Value = value;
            }
        }

        #region Events

        private void m_TextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every keystroke. Text above the maximum is replaced by the current slider
                // value; in 0-100, typing 150 restores the old value.
                int val = Convert.ToInt32(m_TextBox.Text);
                if (val < m_Slider.Minimum)
                {
                    // May be the first digits of a longer number; checked when leaving the box.
                    return;
                }
                if (m_Slider.Maximum < val)
                {
                    UpdateTextBox(m_Slider.Value.ToString());
                    return;
                }
                // Within range the track bar takes the value; if it differs from the current one,
                // ValueChanged writes the number back, so text such as 007 becomes 7.
                UpdateSlider(val);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }
        #endregion
        #endregion
        #region Events

        /// <summary>
        /// Every track bar change, whether dragged or set through Value or through the text box, is
        /// mirrored as text.
        /// </summary>
        private void m_Slider_ValueChanged(object sender, EventArgs e)
        {
            UpdateTextBox(m_Slider.Value.ToString());
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.UnregisterEvents();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Detaches the handlers attached in InitializeComponent and in the constructor from the
        /// child controls.
        /// </summary>
        private void UnregisterEvents()
        {
            if (null != m_TextBox)
            {
                m_TextBox.KeyPress -= new KeyPressEventHandler(m_TextBox_KeyPress);
                m_TextBox.TextChanged -= new EventHandler(m_TextBox_TextChanged);
                m_TextBox.Validating -= new CancelEventHandler(m_TextBox_Validating);
            }
            if (null != m_Slider)
            {
                m_Slider.ValueChanged -= new EventHandler(m_Slider_ValueChanged);
            }
        }

        #region Generated by designer

        /// <summary>
        /// The class components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Editable, digits-only mirror of the track bar value.
        /// </summary>
        private System.Windows.Forms.TextBox m_TextBox;
        private System.Windows.Forms.Label m_UnitLabel;
        /// <summary>
        /// Track bar without ticks; it holds the control's actual value and range.
        /// </summary>
        private System.Windows.Forms.TrackBar m_Slider;

        /// <summary>
        /// Initializes the design of the control
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TextBox = new System.Windows.Forms.TextBox();
            this.m_UnitLabel = new System.Windows.Forms.Label();
            this.m_Slider = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_Slider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_TextBox
            // 
            this.m_TextBox.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TextBox.Location = new System.Drawing.Point(103, 3);
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.Size = new System.Drawing.Size(30, 22);
            this.m_TextBox.TabIndex = 12;
            this.m_TextBox.Text = "0";
            this.m_TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_TextBox_KeyPress);
            // 
            // m_UnitLabel
            // 
            this.m_UnitLabel.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_UnitLabel.Location = new System.Drawing.Point(132, 3);
            this.m_UnitLabel.Name = "m_UnitLabel";
            this.m_UnitLabel.Size = new System.Drawing.Size(20, 20);
            this.m_UnitLabel.TabIndex = 10;
            this.m_UnitLabel.Text = "%";
            this.m_UnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Slider
            // 
            this.m_Slider.AutoSize = false;
            this.m_Slider.Location = new System.Drawing.Point(3, 3);
            this.m_Slider.Name = "m_Slider";
            this.m_Slider.Size = new System.Drawing.Size(94, 20);
            this.m_Slider.TabIndex = 13;
            this.m_Slider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_Slider.ValueChanged += new System.EventHandler(this.m_Slider_ValueChanged);
            // 
            // ExtendedSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Slider);
            this.Controls.Add(this.m_TextBox);
            this.Controls.Add(this.m_UnitLabel);
            this.Name = "ExtendedSlider";
            this.Size = new System.Drawing.Size(152, 26);
            ((System.ComponentModel.ISupportInitialize)(this.m_Slider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
