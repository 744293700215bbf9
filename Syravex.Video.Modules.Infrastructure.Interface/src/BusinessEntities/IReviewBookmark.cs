/*
 * A bookmark on a camera at a point in time, with title, annotation and pre- and post-buffer
 * times; Camera and Owner are read-only, the rest settable.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewBookmark: IReviewObject, IExtensibleObject, IDisplayable
    {
        string Title { get; set; }
        DateTime BookmarkDateTime { get; set; }
        string Annotation { get; set; }
        int PostBufferTime { get; set; }
        int PreBufferTime { get; set; }
        IReviewCamera Camera { get; }
        IReviewUserData Owner { get; }
    }
}
