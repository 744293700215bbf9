/*
 * Carries the attachment tree nodes that were added, together with the investigation they belong
 * to, as event data for an attachments-added notification. Both values are stored exactly as
 * passed and can be replaced later through the settable properties. Handlers therefore share the
 * caller's list instance rather than a copy.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        public class InvestigationAttachmentsAddedEventArgs : EventArgs
        {
                private IList<IReviewInvestigationAttachmentTreeNode> m_Attachments;
                private IReviewInvestigation m_Investigation;

                /// <summary>
                /// There are no null checks: either argument may be null and is stored as is.
                /// </summary>
                public InvestigationAttachmentsAddedEventArgs(IList<IReviewInvestigationAttachmentTreeNode> attachments,IReviewInvestigation inv)
                {
                        m_Attachments = attachments;
                        m_Investigation = inv;
                }

                public IList<IReviewInvestigationAttachmentTreeNode> Attachments
                {
                        get { return m_Attachments; }
                        set { m_Attachments = value; }
                }
                

                public IReviewInvestigation Investigation
                {
                        get { return m_Investigation; }
                        set { m_Investigation = value; }
                }
        }
}
