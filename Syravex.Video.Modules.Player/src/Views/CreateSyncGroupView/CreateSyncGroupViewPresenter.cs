using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// Holds the players of the "create sync group" dialog: first those offered, after OK those
    /// chosen.
    /// </summary>
    public class CreateSyncGroupViewPresenter : Presenter<CreateSyncGroupView>
    {
        private List<IPlayer> m_Players = new List<IPlayer>();

        /// <summary>
        /// The players offered; once the dialog closed with OK, the players chosen.
        /// </summary>
        public List<IPlayer> Players
        {
            get { return m_Players; }
            set
            {
                m_Players = value;
                View.ShowPlayers(m_Players);
            }
        }

        /// <summary>
        /// Leaves only <paramref name="chosen"/> in the list, in the order they were offered.
        /// </summary>
        public void KeepPlayers(IList<IPlayer> chosen)
        {
            m_Players.RemoveAll(delegate(IPlayer player) { return !chosen.Contains(player); });
        }
    }
}
