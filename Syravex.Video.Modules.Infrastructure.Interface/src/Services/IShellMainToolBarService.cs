/*
 * Declares adding a Windows Forms control to the shell's main toolbar.
 */
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IShellMainToolBarService
    {
        void AddControl(Control control);
    }
}
