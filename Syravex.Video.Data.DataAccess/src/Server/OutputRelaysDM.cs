using System.Collections;

using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Reads the site's output relays.
    /// </summary>
    public class OutputRelaysDM : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public OutputRelaysDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The last state stored for the relay ("ON", "OFF"...); null when there is no such relay.
        /// </summary>
        public string GetOutputRelayState(int relayId)
        {
            return CallGetScalar("SELECT relaystate FROM outputrelays WHERE relayid = @relayid",
                new ArrayList { new SyravexSqlParameter("@relayid", relayId) }) as string;
        }
    }
}
