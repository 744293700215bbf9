using System;
using System.Windows.Forms;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>The control center's message box: shown over the control center's active window.</summary>
    internal static class MessageBox
    {
        /// <summary>Shows the message and returns the button the user chose.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Form owner = Form.ActiveForm;
            if (owner != null && owner.InvokeRequired)
            {
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon)));
            }
            return owner != null
                ? System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon)
                : System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }
    }

    /// <summary>An element (a tree...) of that name already exists.</summary>
    [Serializable]
    public class ElementAlreadyExistsException : Exception
    {
        /// <summary>The exception with its message.</summary>
        public ElementAlreadyExistsException(string message)
            : base(message)
        {
        }

        /// <summary>Rebuilds the exception sent across a remoting boundary.</summary>
        protected ElementAlreadyExistsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
