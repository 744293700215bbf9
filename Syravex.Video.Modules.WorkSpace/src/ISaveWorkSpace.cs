namespace Syravex.Video.Modules.WorkSpace
{
    /// <summary>
    /// The dialog that names the current workspace before it is saved; its presenter reads nothing
    /// from it, the view hands the typed name to the presenter.
    /// </summary>
    public interface ISaveWorkSpace
    {
    }
}
