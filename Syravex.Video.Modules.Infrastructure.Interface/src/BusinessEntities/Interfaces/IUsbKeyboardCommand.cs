namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// A command a module registers with the USB keyboard manager; the manager hands it the
    /// pressed key sequence.
    /// </summary>
    public interface IUsbKeyboardCommand
    {
        /// <summary>
        /// True when the command handles this key sequence.
        /// </summary>
        bool CanExecute(string parameter);

        /// <summary>
        /// Runs the command; false when it failed.
        /// </summary>
        bool Execute(string parameter);
    }
}
