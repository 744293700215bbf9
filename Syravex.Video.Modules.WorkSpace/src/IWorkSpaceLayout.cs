/*
 * Workspace grid view that adds drag events, its WorkSpaceControl, maximize state, workspace
 * selection and a tracked layout menu item to IReviewWorkSpace; WorkSpaceLayoutPresenter
 * subscribes to the drag events.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    using System.Windows.Forms;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.Interface;

    public interface IWorkSpaceLayout : IReviewWorkSpace
    {
        event DragEventHandler DragDrop;
        event DragEventHandler DragEnter;
        event DragEventHandler DragOver;
        WorkSpaceControl WorkSpaceControlView { get; }
        NGToolStripMenuItem LastCheckedItem { get; set; }
        bool IsMaximazied { get; }
        void SelectWorkSpace();
    }
}
