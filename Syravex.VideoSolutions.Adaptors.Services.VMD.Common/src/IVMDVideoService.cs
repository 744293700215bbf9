/*
 * Declares a single call that sets the current layout, with a bool result.
 */
using System.Drawing.Imaging;

using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    public interface IVMDVideoService
    {
        bool SetCurrentLayout(LayoutType currentLayout);
    }
}
