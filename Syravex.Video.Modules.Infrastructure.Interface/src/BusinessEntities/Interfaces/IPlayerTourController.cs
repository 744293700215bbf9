/*
 * Controls a running tour: step forward or back, pause and resume, or close it.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IPlayerTourController
    {
        void Close();
        void Next();
        void Pause();
        void Previous();
        void Resume();
    }
}
