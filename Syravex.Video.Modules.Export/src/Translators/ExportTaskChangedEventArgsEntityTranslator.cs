/*
 * Turns a server export-job status into the review event arguments raised while an export runs. It
 * copies the job's progress and folds the server's many job states into a coarse task status plus
 * a finer export status. Only the service-to-business direction is supported.
 */
using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Export.Translators
{
    public class ExportTaskChangedEventArgsEntityTranslator : EntityMapperTranslator<IReviewExportTaskChangedEventArgs, IExportJobStatus>
    {
        protected override IExportJobStatus BusinessToService(IEntityTranslatorService service, IReviewExportTaskChangedEventArgs value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Maps progress and state. Server Completed, and InProgress (the file ready for the client,
        /// as the export manager service reads it), stay working with ExportStatus ExportCompleted;
        /// Aborted, and Succeeded (the file saved), map to task status Completed. States outside the listed
        /// cases leave TaskStatus and ExportStatus at their defaults.
        /// </summary>
        protected override IReviewExportTaskChangedEventArgs ServiceToBusiness(IEntityTranslatorService service, IExportJobStatus value)
        {
            // This plain result serves every state but Failed, which swaps in the failed subtype.
            var result = new ReviewExportTaskChangedEventArgs();

            result.PercentDone = value.CurrentOperationPercentage;

            switch (value.State)
            {
                // Aborting reports Canceling and leaves ExportStatus at its default.
                case ExportJobState.Aborting:
                    result.TaskStatus = ReviewTaskStatus.Canceling;
                    break;
                case ExportJobState.Aborted:
                case ExportJobState.Succeeded:
                    result.TaskStatus = ReviewTaskStatus.Completed;
                    break;
                case ExportJobState.Failed:
                    {
                        // Failed returns the failed subtype, so listeners can recognize a failure
                        // by its type and read Error. The message is fixed text, whatever the
                        // server reported.
                        result = new Entities.ReviewExportTaskFailedEventArgs();
                        result.TaskStatus = ReviewTaskStatus.Failed;
                        ((Entities.ReviewExportTaskFailedEventArgs)result).Error = new Exception("No Clips Found.");

                        break;
                    }
                case ExportJobState.Completed:
                case ExportJobState.InProgress:
                    result.TaskStatus = ReviewTaskStatus.Working;
                    result.ExportStatus = ReviewExportTaskState.ExportCompleted;
                    break;
                // Each remaining working state keeps TaskStatus Working and names its phase in
                // ExportStatus: Executing, Pending, RequestingData and Rendering map to
                // TaskIsExecuting, TaskInitializing, RequestingData and Rendering.
                case ExportJobState.Executing:
                    result.TaskStatus = ReviewTaskStatus.Working;
                    result.ExportStatus = ReviewExportTaskState.TaskIsExecuting;
                    break;
                case ExportJobState.Pending:
                    result.TaskStatus = ReviewTaskStatus.Working;
                    result.ExportStatus = ReviewExportTaskState.TaskInitializing;
                    break;
                case ExportJobState.RequestingData:
                    result.TaskStatus = ReviewTaskStatus.Working;
                    result.ExportStatus = ReviewExportTaskState.RequestingData;
                    break;
                case ExportJobState.Rendering:
                    result.TaskStatus = ReviewTaskStatus.Working;
                    result.ExportStatus = ReviewExportTaskState.Rendering;
                    break;
            }

            return result;
        }
    }
}
