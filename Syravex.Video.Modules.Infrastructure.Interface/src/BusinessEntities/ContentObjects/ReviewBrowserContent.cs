/*
 * Browser review content that, unlike its base, hands out a serialized-content object while still
 * reporting no content info.
 */
using System;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.ContentObjects;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Services.Interface.Data;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects
{
    /// <summary>
    /// Exposes the shared m_SerializedContent instance, so callers that change it change this
    /// object's state.
    /// </summary>
    [Serializable]
    public class ReviewBrowserContent : ReviewContent, IReviewBrowserContent
    {
        public override SerializedContent SerializedContent
        {
            get
            {
                // Never null here, since the base field initializer also runs in the
                // deserialization constructor, but after deserialization this is a new object, not
                // the serialized one.
                return m_SerializedContent;
            }
        }

        public override ContentInfo ContentInfo
        {
            // No ContentInfo is given whether the object is reached as this type or as
            // ReviewContent.
            get { return null; }
        }
    }
}
