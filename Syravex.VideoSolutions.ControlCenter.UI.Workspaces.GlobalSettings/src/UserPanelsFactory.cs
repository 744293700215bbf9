/*
 * Hands out one editor panel per supported entity type, creating each lazily on first request and
 * returning the same cached instance afterwards. The out flag tells the caller whether the panel
 * was built by this call, which is true only on that first request. Types are matched exactly, and
 * an unsupported type is logged and yields null.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    class UserPanelsFactory
    {
        /// <summary>
        /// Each field holds the single instance for its type once created; nothing here clears or
        /// replaces it.
        /// </summary>
        private UserEditorPanel m_userEditorPanel;
        private GroupEditorPanel m_groupEditorPanel;
        private KeyboardEditorPanel m_keyboardEditorPanel;
        private RecipientGroupEditorPanel m_recipientGroupEditorPanel;
        private WorkstationEditorPanel m_workstationEditorPanel;

        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        public UserPanelsFactory()
        {
        }

        // justCreated is set if we created an object for the first time
        public IUserEditor GetEditor(Type objectType, out bool justCreated)
        {
            IUserEditor editor = null;
            // Stays false both when a cached panel is reused and when the type is unsupported.
            justCreated = false;

            // Exact Type equality: a subclass of GroupSecurityEntity does not match and ends in
            // the unsupported branch.
            if (objectType == typeof(GroupSecurityEntity))
            {
                if (m_groupEditorPanel == null)
                {
                    m_groupEditorPanel = new GroupEditorPanel();
                    // Fill docking is applied only at creation, since the cached panel keeps it on
                    // later requests.
                    m_groupEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_groupEditorPanel;
            }
            else if (objectType == typeof(UserSecurityEntity))
            {
                if (m_userEditorPanel == null)
                {
                    m_userEditorPanel = new UserEditorPanel();
                    m_userEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_userEditorPanel;
            }
            else if (objectType == typeof(KeyboardSecurityEntity))
            {
                if (m_keyboardEditorPanel == null)
                {
                    m_keyboardEditorPanel = new KeyboardEditorPanel();
                    m_keyboardEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_keyboardEditorPanel;
            }
            else if (objectType == typeof(RecipientGroupEntity))
            {
                if (m_recipientGroupEditorPanel == null)
                {
                    m_recipientGroupEditorPanel = new RecipientGroupEditorPanel();
                    m_recipientGroupEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_recipientGroupEditorPanel;
            }
            else if (objectType == typeof(WorkstationEntity))
            {
                if (m_workstationEditorPanel == null)
                {
                    m_workstationEditorPanel = new WorkstationEditorPanel();
                    m_workstationEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    justCreated = true;
                }
                editor = m_workstationEditorPanel;
            }
            else
            {
                // The caller receives null here, with justCreated false, and must handle that.
                m_logger.Error(string.Format("The objectType '{0}' is not supported in the User Editors Factory.", objectType));
            }
            
            return editor;
        }
    }
}
