/*
 * A workspace layout: its name, grid rows and columns, cells, merged cell blocks and cell counts,
 * and whether it is custom.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public interface IWorkSpaceConfig
	{
		string ID { set; get; }
		List<Cell> Cells { set; get; }
		string LayoutName { get; }
		int LayoutRows { get; }
		int LayoutColumns { get; }
		bool IsCustomLayout { get; }
        IEnumerable<IMergedCells> CellsMerged { get;}
        int TotalCellCount { get;}
        int VirtualCellCount { get; }
    }
}
