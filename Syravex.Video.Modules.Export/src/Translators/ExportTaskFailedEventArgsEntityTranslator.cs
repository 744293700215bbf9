/*
 * Turns a server export-job failure status into failed review event arguments. TaskStatus is
 * always Failed. The failure explanation is copied only when present, so otherwise Error keeps its
 * default. Progress and export state are not copied, and the business-to-service direction throws.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Export.Translators
{
    public class ExportTaskFailedEventArgsEntityTranslator : EntityMapperTranslator<IReviewExportTaskFailedEventArgs, IExportJobFailedStatus>
    {
        protected override IExportJobFailedStatus BusinessToService(IEntityTranslatorService service, IReviewExportTaskFailedEventArgs value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override IReviewExportTaskFailedEventArgs ServiceToBusiness(IEntityTranslatorService service, IExportJobFailedStatus value)
        {
            var result = new Entities.ReviewExportTaskFailedEventArgs();

            result.TaskStatus = ReviewTaskStatus.Failed;
            
            if(null!=value.FailureExplanation)
               result.Error = value.FailureExplanation;
            
            return result;
        }
    }
}
