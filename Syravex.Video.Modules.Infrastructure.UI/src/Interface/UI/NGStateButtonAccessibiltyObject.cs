using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// Describes an NGStateButton to accessibility clients: a push button named by its accessible
    /// name, or by its button text when it has none.
    /// </summary>
    public class NGStateButtonAccessibiltyObject : Control.ControlAccessibleObject
    {
        private NGStateButton m_Button;

        public NGStateButtonAccessibiltyObject(NGStateButton button)
            : base(button)
        {
            m_Button = button;
        }

        public override string Name
        {
            get { return string.IsNullOrEmpty(m_Button.AccessibleName) ? m_Button.ButtonName : m_Button.AccessibleName; }
            set { m_Button.AccessibleName = value; }
        }

        public override AccessibleRole Role
        {
            get { return AccessibleRole.PushButton; }
        }
    }
}
