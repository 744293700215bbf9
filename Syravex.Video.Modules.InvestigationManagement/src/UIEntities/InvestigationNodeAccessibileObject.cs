/*
 * Supplies the accessible description of an investigation tree node. The base description is
 * combined with a small JSON object built from the node's investigation: its creation date, its
 * creator and its time of day.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syncfusion.Windows.Forms.Tools;

namespace Syravex.Video.Modules.InvestigationManagement.UIEntities
{
    public class InvestigationNodeAccessibileObject : NGTreeNodeAdvAccessibleObject
    {
        private InvestigationTreeNode m_node;
        public InvestigationNodeAccessibileObject(InvestigationTreeNode node)
            : base(node)
        {
            m_node = node;
        }

        public override string Description
        {
            get
            {
                // Merges the base class's description with this node's JSON through the shared
                // helper, so both sets of details are reported.
                return ReviewHelper.Instance.ConcatinateJSON(base.Description, BuildDescription());
            }
        }

        private string BuildDescription()
        {
            // Stays empty when no node was given, so only the base description contributes.
            string information = string.Empty;
            if(m_node != null)
            { 
                IReviewInvestigation investigation = m_node.Data;
                string creationDate,creationTime,createdBy;
                creationDate = investigation.CreationTime.ToShortDateString();
                creationTime = investigation.CreationTime.TimeOfDay.ToString();
                // A missing creator becomes an empty string, as in the tree node's column.
                createdBy = investigation.CreatedBy == null ? "" : investigation.CreatedBy.Name;

                // Doubled braces are literal braces in String.Format, which gives output such as
                // {"date" : "3/4/2024", "createdBy" : "", "timeOfDay" : "14:05:30"}.
                information = String.Format("{{\"date\" : \"{0}\", \"createdBy\" : \"{1}\",\"timeOfDay\" : \"{2}\"}}", creationDate,createdBy,creationTime);
            }
            return information;
        }
    }
}
