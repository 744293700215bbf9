namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// View contract of the validating-exports progress view (ValidatingExportsView), driven by its presenter.
    /// </summary>
    public interface IValidatingExportsView
    {
    }
}
