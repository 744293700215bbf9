/*
 * A two-column preference panel: each AddItem call puts a key label in the left panel2 and a value
 * editor in the right panel1 at the same vertical position, stepping down by a fixed row pitch.
 * Because panel1 scrolls, its scroll offset is copied onto panel2 so labels stay in line with
 * their editors. Edits are reported through ValueChanged with PropertyItemEventArgs; for text
 * boxes, a handler can set Cancel to reject the value, and ValidateValues re-checks a pending text
 * edit before the caller accepts the page.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public partial class NGInnerTabPreference : UserControl
    {
        /// <summary>
        /// Top of the next row; each AddItem advances it by m_ItemHeight + SPACE = 40, so rows sit
        /// at 10, 50, 90 and so on.
        /// </summary>
        private int m_NextY = 10;
        private int SPACE = 15;
        private int m_ItemHeight = 25;
        /// <summary>
        /// Value editors keyed by item key; an unknown key makes the indexer-based methods below
        /// throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Control> m_Items = new Dictionary<string, Control>();
        private string m_Name;
        /// <summary>
        /// Last text box whose text changed without an accepted validation; ValidateValues checks
        /// only this one.
        /// </summary>
        TextBox m_NeedToValidateTextBox;

        public event EventHandler ValueChanged;

        public NGInnerTabPreference(string name)
        {
            InitializeComponent();            
            
            // Widens panel2 from 280 to 300 while its container stays 280 wide, so panel2's right
            // 20 pixels fall outside the container.
            this.panel2.Size = new System.Drawing.Size(this.panel2.Width + 20, this.panel2.Height);
            
            this.BackColor = Color.Transparent;
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);

            this.panel1.Scroll += new ScrollEventHandler(panel1_Scroll);
            this.panel1.Resize += new EventHandler(panel1_Resize);
            m_Name = name;
            InitSkin();
            this.toolTip1.IsBalloon = true;
            this.toolTip1.UseAnimation = true;
            this.toolTip1.UseFading = true;
            this.Load += new EventHandler(NGInnerTabPreference_Load);
        }

        void NGInnerTabPreference_Load(object sender, EventArgs e)
        {
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.toolTip1.IsBalloon = true;
            this.toolTip1.UseAnimation = true;
            this.toolTip1.UseFading = true;

            // Wraps label text to panel2's width minus the left margin.
            foreach (Label lbl in panel2.Controls)
            {
                lbl.MaximumSize = new Size(panel2.Width - SPACE - 2, 100);
            }
        }

        private void panel1_Resize(object sender, EventArgs e)
        {         
           
            this.panel2.Size = new Size(panel2.Width, panel1.Height);

            // AutoScrollPosition reads back negative but is set with positive values. Example:
            // panel1 scrolled 120 px reads Y = -120, so panel2 is set to 120.
            this.panel2.AutoScrollPosition = new Point(0, panel1.AutoScrollPosition.Y * -1);

        }

        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            this.panel2.SuspendLayout();
            this.panel2.AutoScroll = false;
            this.panel2.AutoScrollPosition = new Point(10, panel1.AutoScrollPosition.Y * -1);
            this.panel2.ResumeLayout();
            this.panel2.Invalidate();
        }

        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        private void InitSkin()
        {

            splitter1.BackColor = SkinManager.Instance.GetColor("ModeSelector", "BackgroundColor");
        }

        /// <summary>
        /// Label and editor share the current m_NextY. Tag stores the key so change events can
        /// report which item changed. A duplicate key makes Dictionary.Add throw after both
        /// controls have already been added.
        /// </summary>
        public void AddItem(string key,string accessibleName, List<string> values,string selectedValue, string description)
        {
            AddKey(key, description);

            Control cntrl = AddValue(values,selectedValue);

            cntrl.AccessibleName = accessibleName;
            cntrl.Tag = key;
            m_Items.Add(key, cntrl);

            m_NextY += m_ItemHeight + SPACE;
        }

        public void ChangeItemState(string itemName,bool enabled)
        {
            m_Items[itemName].Enabled = enabled;
        }

        public bool GetItemState(string itemName)
        {
            return m_Items[itemName].Enabled;
        }

        /// <summary>
        /// For a drop-down list, setting Text selects the matching item; the new value is then
        /// reported through ValueChanged.
        /// </summary>
        public void ChangeValue(string key, string value)
        {
            m_Items[key].Text = value;
            UpdateProperty(m_Items[key]);
        }

        private Control AddValue(List<string> values, string selectedValue)
        {
            // A choice list needs at least two entries. For example, null or ["A"] gives a free
            // text box seeded with selectedValue.
            if (values == null || values.Count < 2)
            {
                return AddTextBoxValue(selectedValue);
            }
            return AddComboBoxValue(values, selectedValue);

        }

        /// <summary>
        /// Selection index recorded when a drop-down opens, so DropDownClosed can tell whether the
        /// user actually changed the value.
        /// </summary>
        private int _selectedIndex = -1;
        private Control AddComboBoxValue(List<string> values, string selectedValue)
        {
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.Items.AddRange(values.ToArray());
            cmb.Text = selectedValue;
            cmb.AutoSize = false;
            cmb.Size = new Size(130, cmb.Height);
            cmb.Location = new Point(SPACE, m_NextY);
            cmb.DropDown += new EventHandler(Cmb_DropDown);
            cmb.KeyDown += new KeyEventHandler(Cmb_KeyDown);
            cmb.MouseWheel += new MouseEventHandler(Cmb_MouseWheel);
            cmb.DropDownClosed += new EventHandler(Cmb_DropDownClosed);

            panel1.Controls.Add(cmb);

            return cmb;
        }

        private void Cmb_DropDown(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            _selectedIndex = cmb.SelectedIndex;

        }
        /// <summary>
        /// Typing while the list is closed is swallowed, so the value can change only through the
        /// opened list.
        /// </summary>
        private void Cmb_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (!cmb.DroppedDown)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Likewise, the wheel cannot scroll through values while the list is closed.
        /// </summary>
        private void Cmb_MouseWheel(object sender, MouseEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            HandledMouseEventArgs args = e as HandledMouseEventArgs;
            if (!cmb.DroppedDown && args != null)
            {
                args.Handled = true;
            }
        }

        private void Cmb_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (ValueChanged != null && _selectedIndex != cmb.SelectedIndex)
            {
                UpdateProperty(sender);
            }
        }
        private void UpdateProperty(object sender)
        {
            ComboBox cmb = sender as ComboBox;
            PropertyItemEventArgs args = new PropertyItemEventArgs((string)cmb.Tag, cmb.SelectedItem.ToString(), m_Name, true);
            if (ValueChanged != null)
            {
                ValueChanged(sender, args);
            }
        }

        private Control AddTextBoxValue(string selectedValue)
        {
            TextBox txtBox = new TextBox();

            // Handlers are attached before Text is set, so a non-empty selectedValue already marks
            // this box as needing validation.
            txtBox.Validating += new CancelEventHandler(txtBox_Validating);
            txtBox.TextChanged += new EventHandler(txtBox_TextChanged);
            txtBox.Text = selectedValue;
            txtBox.AutoSize = false;
            txtBox.Size = new Size(130, txtBox.Height);
            txtBox.Location = new Point(SPACE, m_NextY);
            panel1.Controls.Add(txtBox);

            return txtBox;
        }
        
        void txtBox_TextChanged(object sender, EventArgs e)
        {
            m_NeedToValidateTextBox = sender as TextBox;
        }

        /// <summary>
        /// Raised when focus leaves the box. When a handler sets Cancel, focus stays in the box and
        /// it remains pending; otherwise the pending mark is cleared.
        /// </summary>
        void txtBox_Validating(object sender, CancelEventArgs e)
        {
            if (ValueChanged != null)
            {
                TextBox txtBox = sender as TextBox;

                PropertyItemEventArgs args = new PropertyItemEventArgs((string)txtBox.Tag, txtBox.Text, m_Name,false);
                ValueChanged(sender, args);

                e.Cancel = args.Cancel;

                if (!args.Cancel)
                {
                    m_NeedToValidateTextBox = null;
                }

            }
        }

        /// <summary>
        /// Returns true when no text edit is pending or no one listens. Otherwise it re-raises
        /// ValueChanged for the pending box and returns false if a handler cancels, leaving the box
        /// still pending.
        /// </summary>
        public bool ValidateValues()
        {
            if (m_NeedToValidateTextBox != null)
            {
                if (ValueChanged != null)
                {
                    PropertyItemEventArgs args = new PropertyItemEventArgs((string)m_NeedToValidateTextBox.Tag, m_NeedToValidateTextBox.Text, m_Name, false);
                    ValueChanged(m_NeedToValidateTextBox, args);
                    return !args.Cancel;
                }
                return true;
            }
            return true;
            
        }


        private void AddKey(string key,string description)
        {
        
            Label lbl = new Label();
            lbl.MouseEnter += new EventHandler(lbl_MouseEnter);
            // The label's Tag holds the description shown as its tooltip.
            lbl.Tag = description;
            lbl.Text = key;
            lbl.BackColor = Color.Transparent;
            lbl.AutoSize = true;
            lbl.MaximumSize = new Size(this.panel1.Width, 30);
            lbl.AutoEllipsis = true;
            lbl.Location = new Point(SPACE, m_NextY);
            lbl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            panel2.Controls.Add(lbl);            
        }

        void lbl_MouseEnter(object sender, EventArgs e)
        {
            Label lbl = sender as Label;            
            toolTip1.SetToolTip(lbl, GetSplittedText(lbl.Tag.ToString()));
        }

        /// <summary>
        /// Replaces the last space at or before index 50, 100, 150 and so on with a newline.
        /// Example: a 70-character text with a space at index 45 becomes two lines, and the loop
        /// stops because 70 is not over 100. It stops early when no space is found.
        /// </summary>
        private string GetSplittedText(string text)
        {
            string newText = "";

            int index = 50;
            int count = 1;
            while (text.Length > 50 * count)
            {
                while (index >= 0 && text[index] != ' ')
                {
                    index--;
                }

                if(index == -1) break;
               
                newText = text.Substring(0, index) +"\n" +text.Substring(index + 1);
                count++;
                index = 50*count;
                text = newText;
                
            }  

            return text;
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Keeps labels within panel2's new width. Example: width 300 gives a maximum of 300 -
            // 15 - 2 = 283.
            foreach (Label lbl in panel2.Controls)
            {
                lbl.MaximumSize = new Size(panel2.Width - SPACE - 2, 100);              
            }
        }


        private void NGInnerTabPreference_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                panel2.AutoScroll = false;
                

            }
        }



       
    }
}
