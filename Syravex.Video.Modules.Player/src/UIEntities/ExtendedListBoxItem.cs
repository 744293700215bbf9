/*
 * Wraps a player so that a list can show what it is playing. The constructor uses the type of the
 * player's current item to pick a review object and a start time, then looks up the object's site.
 * ToString prints "name (site) - time" when a site was found and only the name otherwise.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Player.UIEntities
{
    /// <summary>
    /// represents an extended list box item policy
    /// </summary>
    public class ExtendedListBoxItem
    {
        #region members

        /// <summary>
        /// the player
        /// </summary>
        public IPlayer Player;

        /// <summary>
        /// the utc time
        /// </summary>
        private DateTime utcStart;

        /// <summary>
        /// the review object
        /// </summary>
        private IReviewObject m_ReviewObject;

        /// <summary>
        /// Null when the object has no SiteID or is an export job catalog; ToString uses this to
        /// choose its format.
        /// </summary>
        private IReviewSiteInformation site;
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedListBoxItem"/> class.
        /// </summary>
        public ExtendedListBoxItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedListBoxItem"/> class.
        /// </summary>
        /// <param name="player">The player.</param>
        public ExtendedListBoxItem(IPlayer player)
        {
            Player = player;
            m_ReviewObject = null;
            // DateTime's default value; file and binder items keep it, because only recorded and
            // live items set a start time.
            utcStart = new DateTime();
            if (player.PlayingItem is ReviewRecordedMediaContent)
            {
                ReviewRecordedMediaContent recordedContent = player.PlayingItem as ReviewRecordedMediaContent;
                utcStart = recordedContent.StartTime;
                // ContentItem is cast as a camera, so a recorded item that is not an IReviewCamera
                // leaves the object null.
                m_ReviewObject = recordedContent.ContentItem as IReviewCamera;
            }
            else if (player.PlayingItem is ReviewLiveMediaContent)
            {
                ReviewLiveMediaContent liveContent = player.PlayingItem as ReviewLiveMediaContent;
                try
                {
                    // Live items use the frame now shown. If reading it throws, the player's
                    // StartTime is used and the error is logged.
                    utcStart = player.CurrentFrameTime;
                }
                catch(Exception ex)
                {
                    utcStart = player.StartTime;
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                }
                m_ReviewObject = liveContent.ContentItem as IReviewCamera;
            }
            else if (player.PlayingItem is ReviewFileMediaContent)
            {
                ReviewFileMediaContent fileContent = player.PlayingItem as ReviewFileMediaContent;
                m_ReviewObject = fileContent.ContentItem;
            }
            else if(player.PlayingItem is ReviewMediaBinderContent)
            {
                ReviewMediaBinderContent binderContent = player.PlayingItem as ReviewMediaBinderContent;
                m_ReviewObject = binderContent.ContentItem;
            }
            
            ISitesManagerService sitesService = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
            // The site lookup is skipped for objects with no SiteID and for export job catalogs,
            // which both leave site null.
            site = m_ReviewObject.SiteID == null || m_ReviewObject is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewExportJobCatalog? null :
                    sitesService.GetSiteInformationByResourceID(m_ReviewObject.SiteID);
            
        }

        #endregion

        #region public region

        /// <summary>
        /// Return a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            string result = string.Empty;

            if (site != null)
            {
                // Converts utcStart with DateTimeManager for the object's site. Example: a camera
                // named Cam1 at site S gives "Cam1 (S) - " followed by the converted time.
                result = string.Format("{0} ({1}) - {2}", m_ReviewObject.Name, site.Name, ReviewHelper.Instance.DateTimeManager.ToLocalTime(utcStart,m_ReviewObject.SiteID).ToString());
            }
            else
            {
                result = string.Format("{0}", m_ReviewObject.Name);
            }
            return result;
        }


        #endregion
    }
}
