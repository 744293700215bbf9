/*
 * Declares the shell's bottom workspace and tab strip: showing the bottom workspace by name,
 * height, both or neither, and hiding it. It also covers adding and removing tabs, flashing a tab
 * in a default or given color, setting hot label text, and selecting tabs. Events report workspace
 * visibility as a bool and tab selection as a name.
 */
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;


namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IShellLayoutViewService
    {
        /// <summary>
        /// Show workspace in bottom. If two workspaces are open simultaneously they will be share the space(50%-50%)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="height"></param>
        void ShowBottomMainWorkSpace(string name, int height);
        void ShowBottomMainWorkSpace(string name);
        void ShowBottomMainWorkSpace();
        void ShowBottomMainWorkSpace(int height);        
        void HideBottomMainWorkSpace();

        void RemoveTab(string name);
        void AddNewTab(Control control, string name, string accessibleName);

        void AddFlashToTab(string name);
        void AddFlashToTab(string name, Color flashColor);
        void RemoveFlashFromTab(string name);
        void ChangeHotLabelText(string text);

        string SelectedTabName { get; set; }
        bool ShowTabOnSelect { get; set; }

        event GenericEventHandler<bool> WorkSpaceVisibilityChanged;
        event GenericEventHandler<string> TabSelectedChanged;
    }
}
