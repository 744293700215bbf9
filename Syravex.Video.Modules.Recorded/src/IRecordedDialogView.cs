/*
 * Contract for a dialog view that exposes a zone workspace and can close itself.
 */
using Microsoft.Practices.CompositeUI.WinForms;

namespace Syravex.Video.Modules.Recorded
{
    public interface IRecordedDialogView
    {
        ZoneWorkspace Workspace { get; }
        void CloseView();
    }
}
