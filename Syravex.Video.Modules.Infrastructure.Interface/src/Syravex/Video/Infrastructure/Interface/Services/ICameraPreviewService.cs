/*
 * Supplies a preview image for a camera; InitImageList is a separate setup call.
 */
using System.Drawing;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Infrastructure.Interface.Services
{
	public interface ICameraPreviewService
	{
		void InitImageList();
        System.Drawing.Image GetCameraImage(IReviewCamera cam);
	}
}
