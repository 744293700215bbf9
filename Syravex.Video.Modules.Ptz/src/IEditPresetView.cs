/*
 * View contract that only receives a sequence of preset list items; callers cannot read it back.
 */
using System.Collections.Generic;

using Syravex.Video.Modules.Ptz.BusinessEntities;

namespace Syravex.Video.Modules.Ptz
{
    public interface IEditPresetView
    {
        IEnumerable<PresetListViewItem> Presets
        {
            set;
        }
    }
}
