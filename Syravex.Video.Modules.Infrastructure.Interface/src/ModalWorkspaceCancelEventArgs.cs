/*
 * Carries event data for closing a smart part in a modal workspace. It holds the dialog result,
 * which handlers may replace, and a Cancel flag declared in this class.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class ModalWorkspaceCancelEventArgs : WorkspaceCancelEventArgs
    {

        private DialogResult m_DialogResult;
        /// <summary>
        /// Starts false and changes only through the Cancel setter.
        /// </summary>
        private bool cancel;

        public ModalWorkspaceCancelEventArgs(object smartPart, DialogResult res)
            : base(smartPart)
        {
            m_DialogResult = res;
        }

        public DialogResult DialogResult
        {
            get { return this.m_DialogResult; }
            set { this.m_DialogResult = value; }
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }
    }
}
