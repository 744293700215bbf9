/*
 * Lets a presenter add names to a workspace list and read them back.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    using System.Collections.Generic;

    public interface IManageWorkSpaceView
    {
        void AddItemToList(string itemName);
        List<string> Items { get;}
    }
}
