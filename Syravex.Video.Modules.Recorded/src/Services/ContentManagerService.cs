/*
 * Answers recording queries for cameras by routing each one to the content manager of the camera's
 * site. The constructor reads the MultiSiteHelper from root work item state; GetContentManager
 * asks it for the site named by camera.SiteID and returns that site's content manager only when
 * the site reports Up. Each query first translates the camera into the business ICamera type
 * through the entity translator. The range query follows the Begin/End async pattern, with the
 * content manager carried as AsyncState so the End call can find it again.
 */
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.MultiSite;

namespace Syravex.Video.Modules.Recorded.Services
{
    public class ContentManagerService : IContentManagerService
    {

        WorkItem m_WorkItem;
        MultiSiteHelper m_MultiSiteManager;


        /// <summary>
        /// The MultiSiteHelper is read once here, so replacing the state entry or the WorkItem
        /// later does not change it; the as cast leaves it null when the entry is missing or of
        /// another type.
        /// </summary>
        [InjectionConstructor]
        public ContentManagerService([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem; 
            m_MultiSiteManager = workItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;
        }


        IContentManager GetContentManager(string siteID)
        {
            IContentManager contentManager = null;

            INextivaSite nSite = m_MultiSiteManager.GetNextivaSite(siteID);

            // Null comes back for a site the helper does not return or whose status is not Up.
            if (nSite != null && nSite.NextivaSiteStatus == NextivaStatus.Up)
            {
                contentManager = nSite.GetObject("56B6D1A7-782F-442e-BD21-B0DE81FFF89F") as IContentManager;
            }

            return contentManager;
        }

        /// <summary>
        /// Returns is there any video clip available on the Server computer 
        /// for the provided Camera from the datetime start to datetime end.
        /// </summary>
        public bool IsClipAvailable(IReviewCamera camera, DateTime start, DateTime end)
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.ICamera nextivaCamera =
                    Translator.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(camera);

                // A null content manager makes the next call throw, which the catch turns into
                // false, so a site that is down reads as having no clip.
                IContentManager contentManager = GetContentManager(camera.SiteID);

                IClipRequest clipRequest = contentManager.NewClipRequest(nextivaCamera);
                clipRequest.StartTime = start;
                clipRequest.EndTime = end;
              
                IClipContent clips = contentManager.GetClips(clipRequest);

                // Only a non-null, non-empty Video string counts as available; Audio is not looked
                // at here but in IsAudioClipAvailable.
                if (clips.Video != null && clips.Video != string.Empty)
                {
                    return true;
                }
               
                return false;
            }
            catch(Exception ex)
            {
                // The full exception text is logged and false returned, so a caller sees a failed
                // query the same way as an absent clip.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns is there any audio clip available on the Server computer 
        /// for the provided Camera from the datetime start to datetime end.
        /// </summary>
        /// <param name="camera">Camera.</param>
        /// <param name="start">Start.</param>
        /// <param name="end">End.</param>
        /// <returns>Returns True if is there any audio track available.</returns>
        public bool IsAudioClipAvailable(IReviewCamera camera, DateTime start, DateTime end)
        {
            try
            {
                Syravex.VideoSolutions.Business.Common.ICamera nextivaCamera =
                    Translator.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(camera);

                IContentManager contentManager = GetContentManager(camera.SiteID);

                IClipRequest clipRequest = contentManager.NewClipRequest(nextivaCamera);
                clipRequest.StartTime = start;
                clipRequest.EndTime = end;
          
                IClipContent clips = contentManager.GetClips(clipRequest);
                // Same test as the video check, applied to the Audio string.
                if (clips.Audio != null && clips.Audio != string.Empty)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                return false;

            }
        }

        /// <summary>
        /// Returns the range of availability for the specified camera.
        /// </summary>
        public IAsyncResult BeginGetAvailableRecordingsRange(IReviewCamera camera, AsyncCallback asyncCallback)
        {
            // Translation happens before the null check, so it runs even when the site turns out
            // to be down.
            Syravex.VideoSolutions.Business.Common.ICamera nextivaCamera =
                Translator.Translate<Syravex.VideoSolutions.Business.Common.ICamera>(camera);

            IContentManager contentManager = GetContentManager(camera.SiteID);

            if (contentManager == null)
            {
                // A null result means no request was started and no callback will run;
                // EndGetAvailableRecordingsRange returns null for it.
                return null;
            }

            // Passing the content manager as the state object is what lets
            // EndGetAvailableRecordingsRange get it back from ar.AsyncState.
            return contentManager.BeginGetAvailableRecordingsRange(nextivaCamera, asyncCallback, contentManager);
        }

        public IReviewRecordingsRange EndGetAvailableRecordingsRange(IAsyncResult ar)
        {
            // Covers a null from BeginGetAvailableRecordingsRange and any result whose state is
            // not a content manager.
            if (ar == null || !(ar.AsyncState is IContentManager))
            {
                return null; 
            }

            IContentManager contentManager = ar.AsyncState as IContentManager;

            IRecordingsRange range = contentManager.EndGetAvailableRecordingsRange(ar);

            // Only OldestClipStartTime and RecentClipEndTime are copied into the module's range
            // type.
            IReviewRecordingsRange reviewrange =
                new Syravex.Video.Modules.Recorded.BusinessEntities.ReviewRecordingsRange(
                    range.OldestClipStartTime,
                    range.RecentClipEndTime);

            return reviewrange;
        }
        #region Module Services

        /// <summary>
        /// Gets Entity Translator service.
        /// </summary>
        IEntityTranslatorService Translator
        {
            // Looked up on each access from the current m_WorkItem, so setting WorkItem changes
            // which translator is used.
            get { return m_WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

        /// <summary>
        /// Gets or sets the WorkItem.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }
        #endregion
    }
}
