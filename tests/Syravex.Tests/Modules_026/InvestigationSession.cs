using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Tests.Shell;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.InvestigationManagement;
using Syravex.Video.Modules.InvestigationManagement.Services;

namespace Syravex.Tests.Modules_026
{
    /// <summary>
    /// The running client's investigation module (026): each member does on the shell's UI thread
    /// what a user does in the investigation pane, or reads what it shows.
    /// </summary>
    public class InvestigationSession : ShellSession
    {
        private InvestigationModuleController Controller
        {
            get { return ((ControlledWorkItem<InvestigationModuleController>)Root.WorkItems[WorkItemNames.InvestigationWorkItem]).Controller; }
        }

        /// <summary>Clicks the Investigation tab; whether the application is then in investigation mode.</summary>
        public bool ShowInvestigations()
        {
            return OnUI(() =>
            {
                Control tab = Controls(Shell).Single(c => c is InvestigationTabView);
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tab, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                return (ApplicationMode)Root.State[StateNames.ApplicationMode] == ApplicationMode.InvestigationManagement;
            });
        }

        /// <summary>The texts of the investigation pane's sites tree (top level).</summary>
        public string[] Sites()
        {
            return OnUI(() => Root.Services.Get<IInvestigationSitesTreeViewService>().Nodes.Select(n => n.Text).ToArray());
        }

        /// <summary>The texts of the investigations list (the selected site's investigations).</summary>
        public string[] Investigations()
        {
            return OnUI(() => Root.Services.Get<IInvestigationListViewService>().Nodes.Select(n => n.Text).OrderBy(t => t).ToArray());
        }
    }
}
