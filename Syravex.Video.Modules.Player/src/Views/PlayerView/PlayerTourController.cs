/*
 * Passes tour commands from the IPlayerTourController interface on to the TourController of a
 * video control given at construction.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.Player.Views.PlayerView
{
    public class PlayerTourController : IPlayerTourController
    {
        private NextivaVideoControl m_Player;

        public PlayerTourController(NextivaVideoControl player)
        {
            // The player is not checked for null; each method reads TourController at call time,
            // so whichever controller the control exposes at that moment receives the command.
            m_Player = player;
        }
        #region IPlayerTourController Members

        public void Close()
        {
            m_Player.TourController.Close();
        }

        public void Next()
        {
            m_Player.TourController.Next();
        }

        public void Pause()
        {
            m_Player.TourController.Pause();
        }

        public void Previous()
        {
            m_Player.TourController.Previous();
        }

        public void Resume()
        {
            m_Player.TourController.Resume();
        }

        #endregion
    }
}
