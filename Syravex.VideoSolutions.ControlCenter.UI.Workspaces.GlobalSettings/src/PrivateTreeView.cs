/*
 * Tree view that, when label editing is on and more than one node is selected, swallows F2 so
 * rename never starts on a multi-selection.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    class PrivateTreeView : ControlCenterTreeViewAdv
    {
        public PrivateTreeView()
        {
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (LabelEdit && e.KeyData == Keys.F2 && SelectedNodes.Count > 1)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
