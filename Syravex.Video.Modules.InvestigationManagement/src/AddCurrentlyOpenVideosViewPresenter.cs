/*
 * Turns the items picked in the view into attachments on the controller's current investigation.
 * Each item is sorted by the type of its Item. Players and receipts are collected and passed to
 * the controller in one batch each. Alarms are turned into alarm attachments one at a time through
 * the investigation manager service and added directly to the investigation. The presenter also
 * closes the view and forwards help requests.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using Syravex.Video.Modules.InvestigationManagement.Properties;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public class AddCurrentlyOpenVideosViewPresenter : Presenter<IAddCurrentlyOpenVideosView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();

        }

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Items whose Item is none of the three types are skipped. The type checks run in order,
        /// so an object that is both an IPlayer and an IReviewReceipt is treated only as a player.
        /// </summary>
        public void AddSelectedAttachments(
            System.Windows.Forms.ListBox.ObjectCollection selectedItems)
        {
            IInvestigationManagerService invService = WorkItem.Services.Get<IInvestigationManagerService>();
            InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            IReviewInvestigation investigation = controller.CurrentInvestigation;

            List<IPlayer> players = new List<IPlayer>();
            IList<IReviewReceipt> receipts = new List<IReviewReceipt>();

            foreach (ExtendedListBoxItem obj in selectedItems)
            {
                if (obj.Item is IPlayer)
                    players.Add(((IPlayer)obj.Item));
                else if (obj.Item is IReviewReceipt)
                    receipts.Add((IReviewReceipt)obj.Item);
                else if (obj.Item is IReviewAlarm)
                {
                    IReviewAlarm alarm = (IReviewAlarm)obj.Item;
                    // The alarm attachment is created for the investigation's site and appended to
                    // InvestigationAttachments directly, without going through a controller batch.
                    IReviewInvestigationAlarmAttachment attach = invService.NewInvestigationAlarmAttachment(alarm, investigation.SiteID);

                    investigation.InvestigationAttachments.Add(attach);
                }
            }

            // A batch call is made only when its list has at least one entry.
            if (players.Count > 0)
                controller.AddVideoAttachmentsFromPlayers(players, investigation);

            if (receipts.Count > 0)
                controller.AddReceiptAttachments(receipts, controller.CurrentInvestigation);
        }

        internal void HelpRequested()
        {
            // The event is published at global scope, so subscribers outside this work item also
            // receive the help context key.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch6CreatingNewInvestigation"), WorkItem, PublicationScope.Global);
        }
    }

}
