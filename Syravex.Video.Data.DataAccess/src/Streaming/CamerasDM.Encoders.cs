using System;
using System.Collections;

using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The cameras of the site: which encoders a camera is viewed live and recorded from.
    /// </summary>
    public partial class CamerasDM : DataAccessBase
    {
        /// <summary>
        /// A data manager working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public CamerasDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// Whether a camera recorded from <paramref name="recordingEncoderGuid"/> is viewed live
        /// from another encoder.
        /// </summary>
        public virtual bool IsLiveDifferentThanRecordingForRecordingEncoder(Guid recordingEncoderGuid)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@encoderguid", recordingEncoderGuid));
            return Convert.ToInt32(CallGetScalar(
                "SELECT COUNT(*) FROM cameras WHERE recordingencoderguid = @encoderguid " +
                "AND liveencoderguid IS NOT NULL AND liveencoderguid <> recordingencoderguid", sqlparams)) > 0;
        }
    }
}
