/*
 * Shows a site's general page and synchronization page in two tabs; after designer setup, the
 * general tab's controls are disabled and its mandatory-field labels hidden.
 */
using System.Windows.Forms;

using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class SiteEditorPanel : SitePagesEditor
    {
        public SiteEditorPanel()
        {
            InitializeComponent();
            tabPageAdv1.PageControlsDisabled = true;
            currentSiteGeneralPage1.HideMandatoryFieldsLabels();
        }
    }
}
