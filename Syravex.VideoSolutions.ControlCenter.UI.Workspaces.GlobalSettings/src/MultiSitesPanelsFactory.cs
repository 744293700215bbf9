/*
 * Creates and caches one editor panel for each supported editor name: the current-site,
 * user-groups and site-groups editors. Each panel is built on its first request, docked to fill
 * its host, and the same instance is returned on later calls. justCreated is true only on the call
 * that built the panel, which tells the controller to initialize the new panel.
 */
using Syravex.Logging;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Creates MSS editor panels
    /// </summary>
    internal class MultiSitesPanelsFactory
    {
        /// <summary>
        /// Multisites Site editor
        /// </summary>
        private CurrentSiteEditorPanel m_siteEditorPanel;

        /// <summary>
        /// Multisites User group editor
        /// </summary>
        private GlobalGroupsEditorPanel m_userGroupEditorPanel;

        /// <summary>
        /// Multisites Site group editor
        /// </summary>
        private SiteGroupsEditorPanel m_siteGroupEditorPanel;

        private readonly IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// An MSS editor factory method
        /// </summary>
        public ISiteEditor GetEditor(string editorName, out bool justCreated)
        {
            // These defaults are what an unrecognised name returns: a null editor with justCreated
            // false.
            ISiteEditor editor = null;
            justCreated = false;

            // Names are matched with string equality against the manager's constants, so the match
            // is case-sensitive.
            if (editorName == MultiSitesManager.MULTISITES_CURRENTSITE)
            {
                if (m_siteEditorPanel == null)
                {
                    m_siteEditorPanel = new CurrentSiteEditorPanel();
                    // Dock is set only once, at creation, so the panel fills the controller
                    // whenever it is added as the current view.
                    m_siteEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_siteEditorPanel;
            }
            else if (editorName == MultiSitesManager.MULTISITES_USERGROUPS)
            {
                if (m_userGroupEditorPanel == null)
                {
                    m_userGroupEditorPanel = new GlobalGroupsEditorPanel();
                    m_userGroupEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_userGroupEditorPanel;
            }
            else if (editorName == MultiSitesManager.MULTISITES_SITEGROUPS)
            {
                if (m_siteGroupEditorPanel == null)
                {
                    m_siteGroupEditorPanel = new SiteGroupsEditorPanel();
                    m_siteGroupEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_siteGroupEditorPanel;
            }
            else
            {
                // The editor stays null here, and the controller's SwitchToView then clears the
                // title and removes the current panel.
                m_logger.Error(string.Format("The editor for '{0}' is not supported in the MultiSites Editor Factory.", editorName));
            }
            return editor;
        }
    }
}
