// Stand-in for the Composite UI Application Block's Windows Forms adapters, written from the callers in the parts.
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Adds tool strip items to a tool strip item collection; Clear removes the ones it added.</summary>
    public class ToolStripItemCollectionUIAdapter : UIElementAdapter<ToolStripItem>
    {
        private readonly ToolStripItemCollection m_Collection;
        private readonly List<ToolStripItem> m_Added = new List<ToolStripItem>();

        /// <summary>Adapts the collection.</summary>
        public ToolStripItemCollectionUIAdapter(ToolStripItemCollection collection)
        {
            m_Collection = collection;
        }

        /// <inheritdoc/>
        protected override ToolStripItem Add(ToolStripItem uiElement)
        {
            m_Collection.Add(uiElement);
            m_Added.Add(uiElement);
            return uiElement;
        }

        /// <inheritdoc/>
        protected override void Remove(ToolStripItem uiElement)
        {
            m_Collection.Remove(uiElement);
            m_Added.Remove(uiElement);
        }

        /// <summary>Removes the items added through the adapter.</summary>
        public override void Clear()
        {
            foreach (ToolStripItem item in m_Added)
                m_Collection.Remove(item);
            m_Added.Clear();
        }
    }

    /// <summary>Adapts tool strips, menu items with drop-downs and tool strip item collections.</summary>
    public class ToolStripUIAdapterFactory : IUIElementAdapterFactory
    {
        /// <inheritdoc/>
        public IUIElementAdapter GetAdapter(object uiElement)
        {
            if (uiElement is ToolStrip)
                return new ToolStripItemCollectionUIAdapter(((ToolStrip)uiElement).Items);
            if (uiElement is ToolStripDropDownItem)
                return new ToolStripItemCollectionUIAdapter(((ToolStripDropDownItem)uiElement).DropDownItems);
            if (uiElement is ToolStripItemCollection)
                return new ToolStripItemCollectionUIAdapter((ToolStripItemCollection)uiElement);
            return null;
        }

        /// <inheritdoc/>
        public bool Supports(object uiElement)
        {
            return uiElement is ToolStrip || uiElement is ToolStripDropDownItem || uiElement is ToolStripItemCollection;
        }
    }

    /// <summary>Runs commands from tool strip items and enables, disables or hides them with the status.</summary>
    public class ToolStripItemCommandAdapter : EventCommandAdapter<ToolStripItem>
    {
        /// <inheritdoc/>
        protected override void OnCommandChanged(Command command)
        {
            base.OnCommandChanged(command);
            foreach (ToolStripItem item in Invokers.Keys)
            {
                item.Enabled = command.Status == CommandStatus.Enabled;
                item.Visible = command.Status != CommandStatus.Unavailable;
            }
        }
    }

    /// <summary>Runs commands from controls and enables, disables or hides them with the status.</summary>
    public class ControlCommandAdapter : EventCommandAdapter<Control>
    {
        /// <inheritdoc/>
        protected override void OnCommandChanged(Command command)
        {
            base.OnCommandChanged(command);
            foreach (Control control in Invokers.Keys)
            {
                control.Enabled = command.Status == CommandStatus.Enabled;
                control.Visible = command.Status != CommandStatus.Unavailable;
            }
        }
    }
}
