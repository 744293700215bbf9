using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    /// <summary>
    /// This is a UserControl adapter to host controls on the user control and then modify the user control
    /// </summary>
    public class UserControlAdapter : UIElementAdapter<Control>
    {
        /// <summary>
        /// Not null-checked; a null control makes every member below throw.
        /// </summary>
        Control control;

        public UserControlAdapter(Control control)
        {
            this.control = control;
        }

        protected override Control Add(Control uiElement)
        {
            // Adding a control that already has another parent moves it into this one.
            control.Controls.Add(uiElement);
            return uiElement;
        }

        protected override void Remove(Control uiElement)
        {
            control.Controls.Remove(uiElement);
        }

        public override void Clear()
        {
            // Clear removes the child controls but does not dispose them.
            control.Controls.Clear();
        }
        public Control.ControlCollection AdapterControls
        {
            get { return control.Controls; }
        }
    }
}
