/*
 * A merged cell block: its start row and column and the number of rows and columns it spans.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public interface IMergedCells
    {
        int StartPostionRows { set; get; }
        int StartPostionColumn { set; get; }
        int RowsCount { get; set; }
        int ColunmsCount { get; set; }
    }
}
