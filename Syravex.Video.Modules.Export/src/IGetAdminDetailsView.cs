namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// View contract of the administrator credentials dialog (GetAdminDetailsView), driven by its presenter.
    /// </summary>
    public interface IGetAdminDetailsView
    {
    }
}
