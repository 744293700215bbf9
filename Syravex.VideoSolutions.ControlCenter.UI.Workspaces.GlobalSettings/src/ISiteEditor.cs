/*
 * Declares the contract for a site editor panel: the control it shows, initialization against a
 * MultiSitesManager, and calls to activate, reload, validate, edit, save or cancel its data.
 */
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Interface used by site editor panels
    /// </summary>
    interface ISiteEditor
    {
        Control Panel { get; }

        void Initialize(MultiSitesManager manager);

        bool Initialized { get;  }

        void Activate();

        void ReloadData();

        bool ValidateAndPreserveData();

        void EditData(object entity);

        bool SaveData();

        void CancelData();
    }
}
