/*
 * Shows preference pages as tabs in an NGTabControl that fills the control. AddHeaderItem must
 * come first and creates one NGInnerTabPreference page per header; AddItem then places keyed items
 * on that page. m_InnerTabs maps each header to its page and m_Items maps each item key to its
 * page, which lets ChangeValue, ChangeItemState and GetItemState find the right page by key. Value
 * changes on any page are raised again as this control's ValueChanged, and a help request
 * publishes a global event through the CAB event broker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;
using StringEventArgs = Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class NGPreferenceDialog : UserControl
    {
        /// <summary>
        /// Maps a header key to its page; it is filled only by AddHeaderItem.
        /// </summary>
        Dictionary<string,NGInnerTabPreference> m_InnerTabs = new Dictionary<string, NGInnerTabPreference>();
        /// <summary>
        /// Maps an item key to the page that holds it, so the per-item methods need no header name.
        /// </summary>
        private Dictionary<string, NGInnerTabPreference> m_Items = new Dictionary<string, NGInnerTabPreference>();
        private IContainer components;
        private NGControls.NGTabControl ngTabControl1;
        private ToolTip toolTip1;

        public event EventHandler ValueChanged;

        public NGPreferenceDialog()
        {
            ngTabControl1 = new NGControls.NGTabControl();
            ngTabControl1.Alignment = TabAlignment.Top;
            Controls.Add(ngTabControl1);
            ngTabControl1.Dock = DockStyle.Fill;
            InitializeComponent();
            this.ParentChanged += new EventHandler(CustomPropertyGrid_ParentChanged);
            this.HelpRequested +=new HelpEventHandler(NGPreferenceDialog_HelpRequested);
            this.SizeChanged += new EventHandler(NGPreferenceDialog_SizeChanged);
        }
        private void NGPreferenceDialog_SizeChanged(object sender, EventArgs e)
        {

        }

        void NGPreferenceDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Publishes to every subscriber of the topic with a fixed string argument, whatever
            // control the help was requested on.
            ReviewHelper.Instance.WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new StringEventArgs("Ch1SettingPreferences"), ReviewHelper.Instance.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// The tab page's Name and AccessibleName come from the accessibility name and its caption
        /// from name. Adding a tab also makes the dialog visible.
        /// </summary>
        public void AddNewTab(Control control, string name, string accessibiltyName)
        {
            NGTabPage tabPage = new NGTabPage(name);
            tabPage.Name = accessibiltyName;
            tabPage.AccessibleName = accessibiltyName;
            tabPage.Text = name;
            tabPage.Controls.Add(control);
            control.Dock = DockStyle.Fill;
            tabPage.Dock = DockStyle.Fill;
            ngTabControl1.TabPages.Add(tabPage);
            this.Visible = true;
        }

        void CustomPropertyGrid_ParentChanged(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                // Makes the host form run validation.
                ParentForm.CausesValidation = true;
            }
        }

        public void AddItem(string headerName, string key,  string accessibleName, List<string> values, string selectedValue, string description, string eventName)
        {
            // An item whose header has no page is dropped without error. A duplicate key makes
            // Dictionary.Add throw before the page is touched.
            if (m_InnerTabs.ContainsKey(headerName))
            {
                m_Items.Add(key, m_InnerTabs[headerName]);
                m_InnerTabs[headerName].AddItem(key, accessibleName, values, selectedValue, description);
            }
        }
      
        public void AddHeaderItem(string key, string accessibiltyName, string description,string eventName)
        {
            NGInnerTabPreference preferencePage = new NGInnerTabPreference(key);
            // A repeated header key throws here, before any tab is added.
            m_InnerTabs.Add(key,preferencePage);
            preferencePage.ValueChanged +=new EventHandler(innerTab_ValueChanged);
            // Spaces are removed for the tab's name, so "Video Settings" becomes "VideoSettings".
            AddNewTab(preferencePage, key, accessibiltyName.Replace(" ",string.Empty));
        }

        void innerTab_ValueChanged(object sender, EventArgs e)
        {
            // The page that raised the change is passed on as the sender.
            if (ValueChanged != null) ValueChanged(sender, e);
        }

        public void ChangeItemState(string itemName, bool enabled)
        {
            // An unknown item key throws KeyNotFoundException; the same holds for GetItemState and
            // ChangeValue.
            m_Items[itemName].ChangeItemState(itemName,enabled);
        }

        public bool GetItemState(string itemName)
        {
            return m_Items[itemName].GetItemState(itemName);
        }

        public bool ValidateValues()
        {
            // Checks only the selected tab, and needs that tab's first control to be an
            // NGInnerTabPreference for the cast to succeed.
            return (((NGInnerTabPreference)ngTabControl1.SelectedTab.Controls[0]).ValidateValues());
        }

        public void ChangeValue(string key, string value)
        {
            m_Items[key].ChangeValue(key, value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "NGPreferenceDialog";
            this.Size = new Size(474, 314);
            this.ResumeLayout(false);
        }
    }
}
