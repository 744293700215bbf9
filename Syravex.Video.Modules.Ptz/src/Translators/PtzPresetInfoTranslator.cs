/*
 * Translates a review preset into the service's PtzPresetInfo, copying the site, resource, number
 * and name; the business SiteID goes into SiteResourceID. Only this direction works: translating a
 * PtzPresetInfo back always throws NotSupportedException.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Ptz.Translators
{
	internal class PtzPresetInfoTranslator : EntityMapperTranslator<IReviewPreset, PtzPresetInfo>
	{
		protected override PtzPresetInfo BusinessToService(IEntityTranslatorService service, IReviewPreset value)
		{
			PtzPresetInfo presetSetting = new PtzPresetInfo();

			presetSetting.SiteResourceID = value.SiteID;
			presetSetting.ResourceID = value.ResourceID;
			presetSetting.Number = value.Number;
			presetSetting.Name = value.Name;

			return presetSetting;
		}

		protected override IReviewPreset ServiceToBusiness(IEntityTranslatorService service, PtzPresetInfo value)
		{
			throw new NotSupportedException();
		}
	}
}
