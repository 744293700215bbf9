/*
 * Wraps any object for a combo box and exposes a Click event. FireClick raises that event with the
 * given item packed in a CommandEventArgs<object>, and does nothing when no handler is attached.
 */
using System;
using Microsoft.Practices.CompositeUI.Commands;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    public class ExtendedComboBoxItem
    {
        private object m_Item;

        public object Item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }
        
        public event EventHandler Click;

        public ExtendedComboBoxItem(object item)
        {
            m_Item = item;
        }

        public void FireClick(object sender, ExtendedComboBoxItem item)
        {
            if (Click != null)
            {
                Click(sender, new CommandEventArgs<object>(item));
            }
        }
    }
}
