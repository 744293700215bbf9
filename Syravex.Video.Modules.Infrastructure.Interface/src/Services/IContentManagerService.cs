/*
 * Declares checks on whether video or audio clips exist for a camera between a start and end time.
 * It also declares a Begin/End asynchronous pair for the available recordings range, where
 * EndGetAvailableRecordingsRange takes the IAsyncResult that BeginGetAvailableRecordingsRange
 * returned.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services 
{
    #region Using Directives
    using System;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    #endregion Using Directives

    public interface IContentManagerService
    {
        bool IsClipAvailable(IReviewCamera camera, DateTime start, DateTime end);
        bool IsAudioClipAvailable(IReviewCamera camera, DateTime start, DateTime end);

        IReviewRecordingsRange EndGetAvailableRecordingsRange(IAsyncResult ar);
        IAsyncResult BeginGetAvailableRecordingsRange(IReviewCamera camera, AsyncCallback asyncCallback);

    }
}
