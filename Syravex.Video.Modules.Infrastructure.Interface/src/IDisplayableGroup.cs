/*
 * A group that can nest: Groups yields subgroups of the same shape, and Data yields the
 * displayable items in the group.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IDisplayableGroup
    {
        IEnumerable<IDisplayableGroup> Groups { get; }
        IEnumerable<IDisplayable> Data { get; }
    }
}
