/*
 * Editor view for a rows-by-columns cell grid: it sets the sizes, merges rectangular cell ranges,
 * exposes the resulting matrix and keeps a list of named layouts.
 */
namespace Syravex.Video.Modules.WorkSpace
{
    public interface ILayoutEditorView
    {
        bool IsLoaded { get; }
        int NumOfRows { set;get;}
        int NumOfColumns { set; get; }
        int TotalCellCount { get; }
        string LayoutName { set; get; }
        int[][] Matrix { get; }
        void AddToList(string layoutName);
        void MergeCell(int x, int y, int width, int height);
        void Init(int rows, int columns);
        void SetSelected(string layoutName);
        void RemoveItem(string layoutName);
    }
}
