/*
 * View contract that holds only the editable name of a pattern being saved.
 */
namespace Syravex.Video.Modules.Ptz
{
    public interface ISavePatternView
    {
        string PatternName
        {
            get;
            set;
        }        
    }
}
