/*
 * Builds the editor panel for a global group in code: a tab control that fills the panel, holding
 * one "Members" tab with a GlobalGroupMembersPage, drawn with fixed colours and the Syncfusion
 * OneNote tab renderer.
 */
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor panel of a global group, with a single tab that lists the group's global users
    /// (<see cref="GlobalGroupMembersPage"/>).
    /// </summary>
    public class GlobalGroupEditorPanel : SitePagesEditor
    {
        /// <summary>The panel with its members page.</summary>
        public GlobalGroupEditorPanel()
        {
            // Layout is suspended while the child controls are created and added, so the panel
            // does not lay itself out after every single change.
            SuspendLayout();
            ControlCenterTabControl tabControl = new ControlCenterTabControl();
            tabControl.Name = "controlCenterTabControl1";
            tabControl.Dock = DockStyle.Fill;
            tabControl.ActiveTabColor = Color.FromArgb(245, 183, 50);
            tabControl.BackColor = Color.FromArgb(147, 182, 232);
            tabControl.FixedSingleBorderColor = Color.Navy;
            tabControl.InactiveTabColor = SystemColors.InactiveCaptionText;
            tabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            ControlCenterEditorTabPage tabPage = new ControlCenterEditorTabPage(AssemblyStrings.UserInterface.Members) { Name = "tabPageAdv1" };
            GlobalGroupMembersPage membersPage = new GlobalGroupMembersPage { Name = "globalGroupMembersPage1", Dock = DockStyle.Fill };
            tabPage.Controls.Add(membersPage);
            tabControl.TabPages.Add(tabPage);
            Controls.Add(tabControl);
            // Index 0 puts the tab control at the front of the z-order, and Windows Forms docks
            // controls in reverse z-order, so this Fill control is docked last and takes only the
            // space that other docked controls of the base editor leave free.
            Controls.SetChildIndex(tabControl, 0);
            Name = "GlobalGroupEditorPanel";
            Title = "Global group {0}";
            // Passing false resumes layout without forcing an immediate layout pass; the next
            // regular layout applies the docking set above.
            ResumeLayout(false);
        }
    }
}
