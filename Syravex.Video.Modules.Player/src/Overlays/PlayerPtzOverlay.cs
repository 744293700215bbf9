using System;
using System.Drawing.Imaging;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;


namespace Syravex.Video.Modules.Player.Overlays
{
    /// <summary>
    /// Passes every PTZ setting straight to the player's PtzOverlay, so nothing is kept here.
    /// </summary>
    internal class PlayerPtzOverlay : IPlayerPtzOverlay
    {
        // Player
        private NextivaVideoControl m_Player;

        /// <summary>
        /// PlayerPtzOverlay constructor
        /// </summary>
        /// <param name="player">NextivaVideoControl Control</param>
        internal PlayerPtzOverlay(NextivaVideoControl player)
        {
            // Set player
            m_Player = player;
        }

        /// <summary>
        /// True if ptz control via mouse is enabled; otherwise false.
        /// </summary>
        public bool EnableMousePtzControl
        {
            get
            {
                return m_Player.PtzOverlay.EnableMousePtzControl;
            }
            set
            {
                m_Player.PtzOverlay.EnableMousePtzControl = value;
            }
        }

        /// <summary>
        /// True if HUD display is enabled; otherwise false.
        /// </summary>
        public bool ShowHud
        {
            get
            {
                return m_Player.PtzOverlay.ShowHud;
            }
            set
            {
                m_Player.PtzOverlay.ShowHud = value;
            }
        }

        /// <summary>
        /// PTZ manager object that handles sending PTZ commands to image source.
        /// </summary>
        public IPtzManager PtzManager
        {
            get
            {
                return m_Player.PtzOverlay.PtzManager;
            }
            set
            {
                m_Player.PtzOverlay.PtzManager = value;
            }
        }

        /// <summary>
        /// Digital PTZ
        /// </summary>
        public bool EnableDigitalPtz
        {
            get
            {
                return m_Player.PtzOverlay.EnableDigitalPtz;
            }
            set
            {
                m_Player.PtzOverlay.EnableDigitalPtz = value;
            }
        }
        

        /// <summary>
        /// Dispose the overlay instance
        /// </summary>
        public void Dispose()
        {
            // Only drops the reference; after this any property access throws
            // NullReferenceException.
            m_Player = null;
            GC.SuppressFinalize(this);
        }
    }
}
