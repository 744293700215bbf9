/*
 * Declares a guard tour as a list of workspaces held as strings and a dwell time that is also a
 * string.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System.Collections.Generic;

    public interface IGuardTour : IReviewObject, IExtensibleObject
    {
        List<string> Workspaces { get; set; }
        string DwellTime { get; set; }
    }
}
