/*
 * Names the kinds of entry an alert's history can hold; None is zero, so it is the default.
 */
using System.CodeDom.Compiler;
using Syravex.Video.Data.DataAccessInterfaces;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum AlertHistoryType
    {
        None,
        Added,
        Acknowledge,
        Unacknowledge,
        Clear,
        ManualClear,


    }
}
