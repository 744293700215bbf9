using Microsoft.Practices.CompositeUI.Commands;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    /// <summary>
    /// Provides the combo box extended command adapter.
    /// </summary>
    public class ExtendedComboBoxCommandAdapter : EventCommandAdapter<ExtendedComboBoxItem>
    {
        /// <summary>
        /// Set only by the two-argument constructor; null for the parameterless one.
        /// </summary>
        private ExtendedComboBoxItem m_Item;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedComboBoxCommandAdapter"/> class.
        /// </summary>
        public ExtendedComboBoxCommandAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedComboBoxCommandAdapter"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="eventName">Name of the event.</param>
        public ExtendedComboBoxCommandAdapter(ExtendedComboBoxItem item, string eventName)
            : base(item, eventName) { m_Item = item; }

        /// <summary>
        /// Handles the command changed event.
        /// </summary>
        /// <param name="command">The changed command.</param>
        protected override void OnCommandChanged(Command command)
        {
            // Only the base behaviour runs, so enabled and visible state are not synchronized with
            // the command here, unlike the menu item adapter.
            base.OnCommandChanged(command);
        }

        public ExtendedComboBoxItem Item
        {
            get { return m_Item; }
        }
    }
}
