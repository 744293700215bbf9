/*
 * Translates between a server export job and a review export task. The service-to-business
 * direction copies the job's fields and stores the job itself in the task's extension data. The
 * business-to-service direction returns that stored job, so a task maps back only if it was
 * created here.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Export.Translators
{
    public class ExportTaskEntityTranslator : EntityMapperTranslator<IReviewVideoExportTask, IExportJob>
    {
        protected override IExportJob BusinessToService(IEntityTranslatorService service, IReviewVideoExportTask value)
        {
            IExportJob exportJob=null;
            // Returns null for a null task or one without the stored job. The cast throws
            // InvalidCastException when the task is not a ReviewObject.
            if(null!=value && ((ReviewObject)value).ExtensionData.ContainsKey("NextivaExportJob"))
            {
                exportJob = ((ReviewObject)value).ExtensionData["NextivaExportJob"] as IExportJob;
            }
            return exportJob;
        }

        protected override IReviewVideoExportTask ServiceToBusiness(IEntityTranslatorService service, IExportJob value)
        {
            var result = new ReviewVideoExportTask();

            // The camera goes through the translator service, so its mapping comes from the
            // translator registered for IReviewCamera.
            result.Camera = service.Translate<IReviewCamera>(value.Camera);
            result.Start = value.Start;
            result.End = value.End;
            result.FileName = value.FileName;
            result.ResourceID = value.ResourceID;
            result.SiteID = value.Identifier.SiteID;
            // Options start empty and only three server flags are copied. IncludeMetadata becomes
            // IncludeTextTrackOnExternalDevices, and any other server flag is dropped.
            result.Options = ReviewExportOptions.None;

            if ((value.Options & ExportOptions.IncludeMetadata) == ExportOptions.IncludeMetadata)
            {
                result.Options |= (ReviewExportOptions.IncludeTextTrackOnExternalDevices);
            }
            if ((value.Options & ExportOptions.MultipleFiles) == ExportOptions.MultipleFiles)
            {
                result.Options |= (ReviewExportOptions.MultipleFiles);
            }
            if ((value.Options & ExportOptions.IgnoreIntermediateFiles) == ExportOptions.IgnoreIntermediateFiles)
            {
                result.Options |= (ReviewExportOptions.IgnoreIntermediateFiles);
            }

            result.ExtensionData.Add("NextivaExportJob", value);

            return result;
        }

    }
}
