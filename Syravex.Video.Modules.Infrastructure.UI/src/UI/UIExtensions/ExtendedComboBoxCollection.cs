/*
 * Adapts a TextComboBox to the CompositeUI element-adapter model. ExtendedComboBoxItem wrappers
 * added or removed through the adapter put their inner Item object into the combo's Items list, or
 * take it out. Add and SelectMenuItem move onto the control's UI thread when they are called from
 * another thread. Add waits for the work through Invoke, while SelectMenuItem queues it through
 * BeginInvoke and returns at once.
 */
using System;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using SharpLibrary.WinControls;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    public class ExtendedComboBoxCollection : UIElementAdapter<ExtendedComboBoxItem>, ISelectMenuItem
    {
        public delegate ExtendedComboBoxItem UIHandler(ExtendedComboBoxItem uiElement);

        private TextComboBox m_ComboBox;

        public ExtendedComboBoxCollection(TextComboBox comboBox)
        {
            Guard.ArgumentNotNull(comboBox, "comboBox");
            m_ComboBox = comboBox;
        }

        protected override ExtendedComboBoxItem Add(ExtendedComboBoxItem uiElement)
        {
            // Off the UI thread, Add calls itself again through Invoke on the combo's thread and
            // blocks until that finishes; in either path it returns the same uiElement.
            if (m_ComboBox.InvokeRequired)
            {
                object[] arguments = new object[] {uiElement};
                m_ComboBox.Invoke(new UIHandler(Add), arguments);
            }
            else
            {
                if (m_ComboBox == null)
                {
                    throw new InvalidOperationException();
                }
                // The combo stores the wrapped Item rather than the wrapper, so the list shows the
                // Item's ToString text, which SelectedMenuItem also reads back.
                m_ComboBox.Items.Add(uiElement.Item);
            }
            return uiElement;
        }

        protected override void Remove(ExtendedComboBoxItem uiElement)
        {
            // The Contains check makes removing an item that is not in the list a no-op.
            if ((m_ComboBox != null) && (m_ComboBox.Items.Contains(uiElement.Item)))
            {
                m_ComboBox.Items.Remove(uiElement.Item);
            }
        }

        protected virtual int GetInsertingIndex(ExtendedComboBoxItem uiElement)
        {
            return -1;
        }

        protected TextComboBox InternalCollection
        {
            get { return m_ComboBox; }
            set { m_ComboBox = value; }
        }

        #region ISelectMenuItem Members

        public void SelectMenuItem(object item)
        {
            if (m_ComboBox.InvokeRequired)
            {
                object[] args = new object[] {item};
                // The selection is queued asynchronously, so the caller does not wait for it.
                m_ComboBox.BeginInvoke(new GenericEventHandler<object>(SelectMenuItem),args);
            }
            else
            {
                // The selection changes only for a wrapper whose Item is already in the list; any
                // other argument is ignored.
                if (item is ExtendedComboBoxItem comboItem)
                {
                    if (m_ComboBox.Items.Contains(comboItem.Item))
                    {
                        m_ComboBox.SelectedItem = comboItem.Item;
                    }
                }
            }
        }

        public string SelectedMenuItem
        {
            get { return m_ComboBox.SelectedItem.ToString(); }
        }

        #endregion

        #region IClearable Members

        public override void Clear()
        {
        }

        #endregion
    }
}
