/*
 * Video connector types; Not_Connected is -1, so VGA starts at 0.
 */
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public enum ConnectorType
    {
        Not_Connected = -1,
        VGA,
        Composite,
        DVI_HDMI,
    }
}
