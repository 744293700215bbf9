/*
 * Pairs an investigation and an attachment with a display string so a list box can hold them. The
 * list shows the Text value because ToString returns it; the two references are only carried along
 * for the code that reads the selected item.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement.Entities
{
    public class InvestigationListBoxItem
    {
        private IReviewInvestigation m_Investigation;
        private IReviewAttachment m_Attachment;
        private string m_Text;

        public IReviewInvestigation Investigation
        {
            get { return m_Investigation; }
            set { m_Investigation = value; }
        }

        public IReviewAttachment Attachment
        {
            get { return m_Attachment; }
            set { m_Attachment = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        /// <summary>
        /// Returns whatever Text holds, including null when it was never set.
        /// </summary>
        public override string ToString()
        {
            return m_Text;
        }
    }
}
