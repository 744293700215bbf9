/*
 * A command that takes a string parameter and has a check call and an execute call, each returning
 * a bool.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IKeyboardCommand
    {
        bool CanExecute(string parameter);

        bool Execute(string parameter);
    }
}
