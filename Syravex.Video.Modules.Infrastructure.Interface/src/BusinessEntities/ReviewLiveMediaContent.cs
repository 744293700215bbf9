/*
 * Represents a camera's live video as display content, optionally narrowed to one of the camera's
 * digital presets. There are constructors for a camera object, a preset object, or bare ids
 * restored from storage. The preset id changes the integer resource id through the GetResourceID
 * override, and it is the only extra value written and read by the custom serialization members.
 * SerializedContent picks its display event from whether a preset object is attached and resolves
 * the site login endpoint through the sites manager. ContentInfo builds a LiveMediaContentInfo by
 * translating the camera through the entity translator service.
 */
using System;
using System.Text;
using System.Diagnostics;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface;
using DS = Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Services.Interface.Data;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Translators;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using System.Runtime.Serialization;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [Serializable]
    public partial class ReviewLiveMediaContent : ReviewContent, IReviewLiveMediaContent, ISerializable
    {
        #region constructors

        public ReviewLiveMediaContent(IReviewCamera camera, string[] images, string[] overlayImages) : base(camera, ContentType.Live, images, overlayImages) 
        {
        }

        public ReviewLiveMediaContent(IReviewCamera camera) : this(camera, null, null)
        {
        }

        /// <summary>
        /// Content known only by ids (restored from a saved layout); ContentItem stays unset.
        /// </summary>
        public ReviewLiveMediaContent(string contentItemID, string siteID) : base(contentItemID, siteID, ContentType.Live)
        {
        }

        /// <summary>
        /// As above, for a camera's digital preset: the resource id is the preset's.
        /// </summary>
        public ReviewLiveMediaContent(string contentItemID, string siteID, string digitalPresetID) : this(contentItemID, siteID)
        {
            DigitalPresetID = digitalPresetID;
            // Recomputed here because DigitalPresetID is set only after the chained constructors
            // have run, and GetResourceID depends on it.
            m_ResourceId = GetResourceID();
        }

        /// <summary>
        /// Chains through the camera constructor, so the preset's camera is what the base receives,
        /// and then replaces the identity. The resource id comes from the preset's UniquID, and
        /// ContentItemId from the preset's ResourceID. The caption joins the two names; for
        /// example, preset "Door" and camera "Lobby" give "Door - Lobby". The preset and its Camera
        /// must be non-null.
        /// </summary>
        public ReviewLiveMediaContent(IReviewDigitalPreset preset) : this(preset.Camera)
        {
            DigitalPreset = preset;
            DigitalPresetID = preset.ResourceID;
            this.Caption = preset.Name + " - " + preset.Camera.Name;
            m_ResourceId = ((ContentType)DigitalPreset.UniquID).GetHashCode();
            m_ContentItemId = DigitalPresetID;
        }

        /// <summary>
        /// With no preset id, the base rule applies. Otherwise the id is the hash of preset id,
        /// site item id and "DigitalPreset" concatenated; for example, "p1" and "s9" hash
        /// "p1s9DigitalPreset". The enum cast and GetHashCode leave an int-backed value unchanged.
        /// </summary>
        protected override int GetResourceID()
        {
            if (string.IsNullOrEmpty(DigitalPresetID))
            {
                 return base.GetResourceID();
            }
            else
            {
                //similar to file resource id
                int i = (DigitalPresetID + m_SiteItemID + "DigitalPreset").GetHashCode();
                return ((ContentType)i).GetHashCode();
            }
            
        }
        #endregion

        #region deserialization ctor

        /// <summary>
        /// Restores the base state first, then the preset id. GetString throws
        /// SerializationException if the stream has no DigitalPresetID entry. DigitalPreset and
        /// TimeZoneMode are not stored, so after deserialization only the id string describes the
        /// preset.
        /// </summary>
        public ReviewLiveMediaContent(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            this.DigitalPresetID = info.GetString("DigitalPresetID");
        }

        #endregion

        #region serialization

        /// <summary>
        /// This method hides the base method rather than overriding it. Because the class lists
        /// ISerializable itself, interface calls made by a formatter resolve to this version, which
        /// writes the base data followed by DigitalPresetID. A call through a ReviewContent-typed
        /// reference runs only the base method.
        /// </summary>
        public new void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DigitalPresetID", this.DigitalPresetID);
        }

        #endregion serialization

        #region Overrides from ReviewContent

        public override SerializedContent SerializedContent
        {
            get
            {
                // The choice depends on the DigitalPreset object, not the id. Content built from
                // ids with a preset id has no object, so it serializes as DisplayLiveCamera
                // without a DigitalPresetResourceID.
                if (DigitalPreset != null)
                {
                    m_SerializedContent.DisplayEventName = "DisplayLiveDigitalPreset";
                    m_SerializedContent.DigitalPresetResourceID = DigitalPresetID;
                }
                else
                {
                    m_SerializedContent.DisplayEventName = "DisplayLiveCamera";
                }
               
                // ContentItem must be set here, because it is dereferenced without a null check.
                m_SerializedContent.ResourceID = ContentItem.ResourceID;
                m_SerializedContent.Name = ContentItem.Name;
                m_SerializedContent.SiteID = ContentItem.SiteID;

                // Looked up only while the endpoint is empty. A site that is not found, or any
                // exception (which is only logged), leaves it empty for the next read to retry.
                if (string.IsNullOrEmpty(m_SerializedContent.SiteEndpoint))
                {
                    try
                    {
                        ISitesManagerService siteManager = ReviewHelper.Instance.WorkItem.Services.Get<ISitesManagerService>();
                        IReviewSiteInformation site = siteManager.GetSiteInformationByResourceID(ContentItem.SiteID);
                        if (site != null)
                        {
                            m_SerializedContent.SiteEndpoint = site.LoginEndpoint;
                        }
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());     
                    }

                }
                
                return m_SerializedContent;
            }
        }

        public override ContentInfo ContentInfo
        {
            get
            {
                LiveMediaContentInfo info = new LiveMediaContentInfo();

                // Here the preset id string decides, so a preset known only by id still reports
                // that id. Otherwise the computed integer id is used as text.
                if (!string.IsNullOrEmpty(this.DigitalPresetID))
                {
                    info.ResourceID = DigitalPresetID;
                }
                else
                {
                    info.ResourceID = this.ResourceId.ToString();
                }

                IEntityTranslatorService translateService = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
                // ContentItem is cast with as, so a non-camera item passes null to the translator.
                // The translated object's Name is then read, and the same CameraBasicInfo instance
                // is set as both ContentItem and Camera.
                CameraBasicInfo c = translateService.Translate<CameraBasicInfo>(this.ContentItem as IReviewCamera);
                info.ContentItem = c;
                info.Camera = c;
                info.Name = c.Name;

                return info;
            }
        }
        
        #endregion

        #region Properties

        public ReviewTimeZoneMode TimeZoneMode
        {
            get;
            set;
        }
        public IReviewDigitalPreset DigitalPreset { get; set; }

        public string DigitalPresetID { get; set; }
        #endregion
    }
}
