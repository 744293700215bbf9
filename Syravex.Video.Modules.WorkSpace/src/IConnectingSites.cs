/*
 * Callbacks a connecting dialog uses to update messages and close.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    using System.Windows.Forms;

    public interface IConnectingSites
    {
        void SetDialogResult(DialogResult res);
        void UpdateMessage(string msg);
    }
}
