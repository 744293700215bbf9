using Microsoft.Practices.CompositeUI.Commands;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    /// <summary>
    /// Provides the ToolStrip extended command adapter.
    /// </summary>
    public class ExtendedBarControlCommandAdapter : EventCommandAdapter<NGToolStripMenuItem>
    {
        /// <summary>
        /// Set only by the two-argument constructor; with the parameterless one it stays null.
        /// </summary>
        private NGToolStripMenuItem m_MenuItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedBarControlCommandAdapter"/> class.
        /// </summary>
        public ExtendedBarControlCommandAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedBarControlCommandAdapter"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="eventName">Name of the event.</param>
        public ExtendedBarControlCommandAdapter(NGToolStripMenuItem control, string eventName)
            : base(control, eventName) { m_MenuItem = control; }

        /// <summary>
        /// Handles the command changed event and synchronizes button enabled state with command status.
        /// </summary>
        /// <param name="command">Command to use for state synchroization.</param>
        protected override void OnCommandChanged(Command command)
        {
            // Base runs first, then the loop overrides enabled and visible state on every invoker.
            base.OnCommandChanged(command);
            foreach (KeyValuePair<NGToolStripMenuItem, List<string>> item in Invokers)
            {
                // Disabled and Unavailable both disable; only Unavailable also hides the item.
                item.Key.Enabled = command.Status == CommandStatus.Enabled;
                item.Key.Visible = command.Status != CommandStatus.Unavailable;
            }
        }

        /// <summary>
        /// Returns the control given at construction, not every invoker the adapter holds.
        /// </summary>
        public NGToolStripMenuItem MenuItem
        {
            get { return m_MenuItem; }
        }
    }
}
