/*
 * Holds the state of the investigation work-item controller that is set when the object is built.
 * It has three extended toolbar strips, one for the investigation binder list and two for
 * attachments, and a last-selected tab name that starts empty. It also has an export action
 * condition, a first-load flag that starts true, a recent-entities count of 25, a queue of
 * temporary file names and a list of multi-site operation contexts for investigation searches.
 * Every field gets its value from its initializer, so a controller has all of them as soon as it
 * exists.
 */
using System.Collections.Generic;
using System.Collections;

using System.Windows.Forms;


using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Resources;

using Constants = Syravex.Video.Modules.InvestigationManagement.Constants;
using InfrastructureLibrary = Syravex.Video.Modules.Infrastructure.Library;
using Infrastructure = Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

using UIEntities = Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using BusinessEntities = Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : Infrastructure.Interface.WorkItemController
    {
        // for Investigation Lists left side
        Infrastructure.UI.Controls.ExtendedToolBarStrip m_InvestigationBinderToolBarStrip = new Infrastructure.UI.Controls.ExtendedToolBarStrip();

        // for Attachments
        Infrastructure.UI.Controls.ExtendedToolBarStrip m_ViewAttachmentToolBarStrip = new Infrastructure.UI.Controls.ExtendedToolBarStrip();
        Infrastructure.UI.Controls.ExtendedToolBarStrip m_SearchAttachmentToolBarStrip = new Infrastructure.UI.Controls.ExtendedToolBarStrip();


        string m_LastSelectedTabName = string.Empty;
        ExportInvestigationActionCondition m_ExportInvestigationActionCondition = new ExportInvestigationActionCondition();
        bool m_IsFirstLoad = true;

        private int m_RecentEntities = 25;

        private Queue<string> tempFileQueue = new Queue<string>();

        /// <summary>
        /// One list instance per controller; it is never replaced here, so anything holding a
        /// reference to it sees later additions.
        /// </summary>
        SynchronizedList<Infrastructure.Interface.MultiSite.IMultiSiteOperationContext> m_InvestigationSearchOpeartionContexts = new SynchronizedList<Infrastructure.Interface.MultiSite.IMultiSiteOperationContext>();

        /// <summary>
        /// Empty body: C# runs the field initializers above before the base constructor call, so
        /// nothing is left to set here.
        /// </summary>
        public InvestigationModuleController()
            : base()
        {

        }
    }
}
