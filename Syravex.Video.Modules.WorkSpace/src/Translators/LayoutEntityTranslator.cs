/*
 * Turns a workspace layout configuration into a LayoutInfo service entity with its grid size, cell
 * count, name and merged cell regions. BusinessToService copies the scalar values one to one and
 * builds one MergedCellInfo per merged entry, in the order the collection yields them. Errors are
 * logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.WorkSpace.Translators
{
    /// <summary>
    /// Translates from the business object IWorkSpaceConfig to the service object LayoutInfo.
    /// </summary>
    internal class LayoutEntityTranslator : EntityMapperTranslator<IWorkSpaceConfig, LayoutInfo>
    {
        #region Overridden Methods

        protected override LayoutInfo BusinessToService(IEntityTranslatorService service, IWorkSpaceConfig value)
        {
            // Stays null for a null config, and also when any step below throws; the exception is
            // only logged, so callers must handle a null result.
            LayoutInfo layoutInfo = null;

            try
            {
                if (value != null)
                {
                    layoutInfo = new LayoutInfo();

                    // Counts are copied as given, with no check that CellsCount equals RowsCount
                    // times ColumnsCount.
                    layoutInfo.CellsCount     = value.TotalCellCount;
                    layoutInfo.ColumnsCount   = value.LayoutColumns;
                    layoutInfo.Name           = value.LayoutName;
                    // The layout name doubles as ResourceID, so layouts are identified by name.
                    layoutInfo.ResourceID     = value.LayoutName;
                    layoutInfo.RowsCount      = value.LayoutRows;
                    // A null CellsMerged leaves MergedCells unset; an empty collection gives an
                    // empty list.
                    if (value.CellsMerged != null)
                    {
                        IList<MergedCellInfo> mergedCellInfoList = new List<MergedCellInfo>();
                        foreach (IMergedCells mergedCell in value.CellsMerged)
                        {
                            MergedCellInfo mergedCellInfo = new MergedCellInfo();
                            // Values pass through unchanged: a region starting at row 1, column 2
                            // and spanning 2 rows and 3 columns becomes RowStart 1, ColumnStart 2,
                            // RowsCount 2, ColumnsCount 3.
                            mergedCellInfo.ColumnsCount   = mergedCell.ColunmsCount;
                            mergedCellInfo.RowsCount      = mergedCell.RowsCount;
                            mergedCellInfo.RowStart       = mergedCell.StartPostionRows;
                            mergedCellInfo.ColumnStart    = mergedCell.StartPostionColumn;
                            mergedCellInfoList.Add(mergedCellInfo);
                        }
                        // MergedCells is assigned only after the loop ends, so it is set only once
                        // every entry has been converted.
                        layoutInfo.MergedCells = mergedCellInfoList;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

            return layoutInfo;
        }

        #endregion //Overridden Methods
    }
}
