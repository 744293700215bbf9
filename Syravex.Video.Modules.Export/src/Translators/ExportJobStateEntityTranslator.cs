/*
 * Converts a server ExportJobState to a ReviewExportTaskState by member name, so it works only for
 * states whose names exist in both enums; the business-to-service direction throws.
 */
#region using directives

using System;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;

#endregion using directives

namespace Syravex.Video.Modules.Export.Translators
{
    public class ExportJobStateEntityTranslator : EntityMapperTranslator<ReviewExportTaskState, ExportJobState>
    {
        protected override ExportJobState BusinessToService(IEntityTranslatorService service, ReviewExportTaskState value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override ReviewExportTaskState ServiceToBusiness(IEntityTranslatorService service, ExportJobState value)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException when the name has no
            // match, such as a state that exists only on the server side.
            return (ReviewExportTaskState)Enum.Parse(typeof(ReviewExportTaskState), value.ToString());
        }
    }
}
