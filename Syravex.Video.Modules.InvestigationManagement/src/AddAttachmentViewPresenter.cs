/*
 * Presenter for the add-attachment dialog, which swaps one attachment-type detail view at a time
 * into the "AttachmentDetailsWorkSpace". Each Show method activates its smart part and sizes the
 * details workspace to that part's minimum width. The height is the larger of the part's and the
 * group box's minimum heights, and the cached modal workspace then resizes the whole form around
 * both views. OnViewReady must run before any Show method, because it caches the workspace that
 * SetFormSize is called on. The playing-item path also gathers the open players and receipt tiles
 * that belong to the current investigation's site into the currently-open view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public class AddAttachmentViewPresenter : Presenter<IAddAttachmentView>
    {
        /// <summary>
        /// Set in OnViewReady and null before that; the as cast also leaves it null if the
        /// registered workspace is of another type.
        /// </summary>
        private ExtendedWindowWorkSpaceAutoDispose workSpace;

        public override void OnViewReady()
        {
            base.OnViewReady();

            workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
        }


        public void OnCloseView()
        {
            CloseView();
        }

        public void ShowVideoAttachmentView()
        {
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["VideoAttachmentView"]);

            // Example: a part with minimum size 500x300 and a group box with minimum height 350
            // give a details workspace of 500x350. The same sizing steps repeat in every Show
            // method.
            int newWidth = ((Control)WorkItem.SmartParts["VideoAttachmentView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["VideoAttachmentView"]).MinimumSize.Height);

            View.DetailsWorskpace.Size = new Size(newWidth, newheight);
            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["VideoAttachmentView"]);
        }

        public void ShowAlarmAttachmentView()
        {
            ((IAlarmAttachmentView)WorkItem.SmartParts["AlarmAttachmentView"]).ShowChklist(false);
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["AlarmAttachmentView"]);

            int newWidth = ((Control)WorkItem.SmartParts["AlarmAttachmentView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["AlarmAttachmentView"]).MinimumSize.Height);

            View.DetailsWorskpace.Size = new Size(newWidth, newheight);
            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["AlarmAttachmentView"]);
        }

        public void ShowFileAttachmentView()
        {
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["FileAttachmentView"]);

            int newWidth = ((Control)WorkItem.SmartParts["FileAttachmentView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["FileAttachmentView"]).MinimumSize.Height);

            View.DetailsWorskpace.Size = new Size(newWidth, newheight);

            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["FileAttachmentView"]);
        }

        public void ShowImageAttachmentView()
        {
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["ImageAttachmentView"]);

            int newWidth = ((Control)WorkItem.SmartParts["ImageAttachmentView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["ImageAttachmentView"]).MinimumSize.Height);

            View.DetailsWorskpace.Size = new Size(newWidth, newheight);

            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["ImageAttachmentView"]);
        }

        internal void HelpRequested()
        {
            // Publishes globally with the help key as payload; subscribers receive it only if
            // their topic name matches this string exactly, trailing space included.
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new Infrastructure.Interface.EventArgs<string>("Ch6AddingAttachmentsToInvestigatation"), WorkItem, PublicationScope.Global);
        }

        internal void ShowInvestigationAttachmentView()
        {
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["ExistingInvestigationAttachmentView"]);

            int newWidth = ((Control)WorkItem.SmartParts["ExistingInvestigationAttachmentView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["ExistingInvestigationAttachmentView"]).MinimumSize.Height);

            View.DetailsWorskpace.Size = new Size(newWidth, newheight);

            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["ExistingInvestigationAttachmentView"]);
        }

        internal void ShowPlayingItemAttachmentView()
        {
            WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["AddCurrentlyOpenVideosView"]);

            int newWidth = ((Control)WorkItem.SmartParts["AddCurrentlyOpenVideosView"]).MinimumSize.Width;
            int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["AddCurrentlyOpenVideosView"]).MinimumSize.Height);
            View.DetailsWorskpace.Size = new Size(newWidth, newheight);

            workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["AddCurrentlyOpenVideosView"]);

            // The investigation comes from the root work item's shared state; its SiteID filters
            // both players and receipts below.
            IReviewInvestigation currentInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            List<IPlayer> playerList = workSpaceService.GetOpenedTileItems<IPlayer>() as List<IPlayer>;

            List<ExtendedListBoxItem> listBoxItems = new List<ExtendedListBoxItem>();

            // These three are reassigned by every branch that does not continue, so no value
            // carries over from the previous player.
            IReviewCamera camera = null;
            IReviewPlayableMediaContent mc = null;
            DateTime dtAttch = new DateTime();

            foreach (IPlayer player in playerList)
            {
                try
                {
                    ExtendedListBoxItem item = new ExtendedListBoxItem();
                    // Recorded content is dated by its own StartTime.
                    if (player.PlayingItem is ReviewRecordedMediaContent)
                    {
                        mc = player.PlayingItem as ReviewRecordedMediaContent;
                        dtAttch = (mc as ReviewRecordedMediaContent).StartTime;
                        camera = (mc as ReviewRecordedMediaContent).ContentItem as IReviewCamera;
                    }
                    else if (player.PlayingItem is ReviewLiveMediaContent)
                    {
                        mc = player.PlayingItem as ReviewLiveMediaContent;
                        try
                        {
                            // Live content is dated five minutes before the frame being shown,
                            // e.g. a frame at 10:07 gives 10:02. If reading the frame time or
                            // subtracting throws, the player's StartTime is used instead.
                            dtAttch = player.CurrentFrameTime.AddMinutes(-5);
                        }
                        catch (Exception)
                        {
                            dtAttch = player.StartTime;
                        }

                        camera = (mc as ReviewLiveMediaContent).ContentItem as IReviewCamera;
                    }
                    else if (player.PlayingItem is IReviewVideoAttachment)
                    {
                        IReviewVideoAttachment videoAttch = player.PlayingItem as IReviewVideoAttachment;
                        // A video attachment has no media content and gets the default DateTime
                        // value; only its camera is used.
                        mc = null;
                        dtAttch = new DateTime();
                        camera = videoAttch.Camera;
                    }
                    else
                    {
                        // Any other kind of playing item is left out of the list.
                        continue;
                    }
                    // Only players whose camera is on the investigation's site are offered.
                    if (camera.SiteID == currentInvestigation.SiteID)
                    {
                        // The label is the camera name and local time at the camera's site. When
                        // the content has a digital preset, the label becomes the preset name and
                        // the preset's camera name instead.
                        item.Text = camera.Name + " - " + ReviewHelper.Instance.DateTimeManager.ToLocalTime(dtAttch, camera.SiteID);
                        if (mc != null && mc.DigitalPreset != null)
                        {
                            item.Text = (mc.DigitalPreset).Name + " - " + mc.DigitalPreset.Camera.Name;
                        }
                        item.Item = player;
                        // Image index 0 marks live players and 1 all other players; receipts use
                        // 2.
                        item.ImageIndex = (player.PlayMode == ContentType.Live ? 0 : 1);
                        listBoxItems.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one player is logged and shown, and the loop goes on with the
                    // next player.
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            {
                //add receipts attachments
                List<IReceiptTile> receiptList = workSpaceService.GetOpenedTileItems<IReceiptTile>() as List<IReceiptTile>;

                foreach (IReceiptTile tile in receiptList)
                {
                    IReviewReceipt receipt = tile.Receipt;
                    // Tiles with no receipt or with a receipt from another site are skipped.
                    if (receipt != null && receipt.SiteID == currentInvestigation.SiteID)
                    {
                        ExtendedListBoxItem item = new ExtendedListBoxItem();
                        item.Text = receipt.Name;
                        item.Item = receipt;
                        item.ImageIndex = 2;
                        listBoxItems.Add(item);
                    }
                }
                IAddCurrentlyOpenVideosView currentlyOpenView = WorkItem.SmartParts["AddCurrentlyOpenVideosView"] as IAddCurrentlyOpenVideosView;
                // The view receives players first, in the order the service returned them,
                // followed by receipts.
                currentlyOpenView.InitItemsList(listBoxItems.ToArray());
            }
        }

        /// <summary>
        /// Runs on the UI thread when the POS radio button event is published. Nothing happens if
        /// the registered part is not a ReceiptAttachmentView.
        /// </summary>
        [EventSubscription("POSAttachmentRadioButtonCheckedChanged", ThreadOption.UserInterface)]
        public void ShowReceiptAttachmentView(object sender, EventArgs e)
        {
            IReviewInvestigation currentInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;
            ReceiptAttachmentView receiptAttachmentView = WorkItem.SmartParts["ReceiptAttachmentView"] as ReceiptAttachmentView;
            if(receiptAttachmentView != null)
            {
                // The investigation is handed to the receipt view before it is activated and
                // sized.
                receiptAttachmentView.Investigation = currentInvestigation;

                WorkItem.Workspaces["AttachmentDetailsWorkSpace"].Activate(WorkItem.SmartParts["ReceiptAttachmentView"]);

                int newWidth = ((Control)WorkItem.SmartParts["ReceiptAttachmentView"]).MinimumSize.Width;
                int newheight = Math.Max(View.GroupBoxWorkspace.MinimumSize.Height, ((Control)WorkItem.SmartParts["ReceiptAttachmentView"]).MinimumSize.Height);
                View.DetailsWorskpace.Size = new Size(newWidth, newheight);

                workSpace.SetFormSize((Control)WorkItem.SmartParts["AddAttachmentView"], (Control)WorkItem.SmartParts["ReceiptAttachmentView"]);
            }
        }
    }
}
