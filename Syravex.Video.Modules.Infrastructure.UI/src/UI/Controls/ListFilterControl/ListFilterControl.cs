using System;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl
{
    /// <summary>
    /// The filter box above a resource list: a text box whose every change is passed on as the
    /// new filter query; the button beside it clears the query.
    /// </summary>
    public class ListFilterControl : UserControl
    {
        private TextBox m_FilterText;
        private Button m_ClearButton;

        /// <summary>
        /// Raised with the whole query each time the filter text changes.
        /// </summary>
        public event GenericEventHandler<string> FilterTextChanged;

        /// <summary>
        /// Creates the filter box.
        /// </summary>
        public ListFilterControl()
        {
            m_FilterText = new TextBox();
            m_FilterText.Name = "m_FilterText";
            m_FilterText.Dock = DockStyle.Fill;
            m_FilterText.TextChanged += new EventHandler(m_FilterText_TextChanged);

            m_ClearButton = new Button();
            m_ClearButton.Name = "m_ClearButton";
            m_ClearButton.Text = "x";
            m_ClearButton.Width = 20;
            m_ClearButton.Dock = DockStyle.Right;
            m_ClearButton.Click += new EventHandler(m_ClearButton_Click);

            Controls.Add(m_FilterText);
            Controls.Add(m_ClearButton);
        }

        private void m_ClearButton_Click(object sender, EventArgs e)
        {
            m_FilterText.Clear();
        }

        private void m_FilterText_TextChanged(object sender, EventArgs e)
        {
            GenericEventHandler<string> handler = FilterTextChanged;
            if (handler != null)
                handler(m_FilterText.Text);
        }
    }
}
