using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The multicast address and port a recordable object (a camera) is streamed on, with the
    /// encoders it streams live and records from.
    /// </summary>
    [Serializable]
    [DTOTable("recordableobjectmulticastsettings")]
    public class MediaSourceMulticastSettingsDTO : DTO
    {
        /// <summary>Gets or sets the encoder the camera is viewed live from, or null.</summary>
        [DTOField("liveencoderguid")]
        public virtual Guid? LiveEncoderGUID { get; set; }

        /// <summary>Gets or sets the encoder the camera is recorded from, or null.</summary>
        [DTOField("recordingencoderguid")]
        public virtual Guid? RecordingEncoderGUID { get; set; }

        /// <summary>Gets or sets the multicast address as stored.</summary>
        [DTOField("multicastaddress")]
        public virtual string MulticastAddressText { get; set; }

        /// <summary>Gets or sets the multicast port.</summary>
        [DTOField("multicastport")]
        public virtual int MulticastPort { get; set; }

        /// <summary>Gets the multicast address, or null when none is stored.</summary>
        public virtual IPAddress MulticastAddress
        {
            get { return IPAddressEx.Parse(MulticastAddressText); }
        }
    }

    /// <summary>
    /// Reads the multicast settings of the recordable objects.
    /// </summary>
    public class RecordableObjectMulticastSettingsDM : DataAccessBase
    {
        private const string SelectSettings =
            "SELECT c.liveencoderguid, c.recordingencoderguid, m.multicastaddress, m.multicastport " +
            "FROM recordableobjectmulticastsettings m INNER JOIN cameras c ON c.camid = m.camid";

        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public RecordableObjectMulticastSettingsDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The multicast settings of every recordable object that has some.
        /// </summary>
        public virtual List<MediaSourceMulticastSettingsDTO> GetAllMulticastSettings()
        {
            return Read(SelectSettings, new ArrayList());
        }

        /// <summary>
        /// The multicast settings of the recordable object that streams live or records from
        /// <paramref name="encoderGuid"/>, or null.
        /// </summary>
        public virtual MediaSourceMulticastSettingsDTO GetMulticastSettingsFromEncoderGUID(Guid encoderGuid)
        {
            IList sqlparams = new ArrayList();
            sqlparams.Add(new SyravexSqlParameter("@encoderguid", encoderGuid));
            List<MediaSourceMulticastSettingsDTO> settings = Read(SelectSettings +
                " WHERE c.liveencoderguid = @encoderguid OR (c.liveencoderguid IS NULL AND c.recordingencoderguid = @encoderguid)", sqlparams);
            return settings.Count > 0 ? settings[0] : null;
        }

        private List<MediaSourceMulticastSettingsDTO> Read(string sqlStatement, IList sqlparams)
        {
            List<MediaSourceMulticastSettingsDTO> result = new List<MediaSourceMulticastSettingsDTO>();
            DataSet ds = CallReader(new DataSet(), sqlStatement, sqlparams);
            using (IDataReader reader = ds.CreateDataReader())
            {
                while (reader.Read())
                {
                    MediaSourceMulticastSettingsDTO dto = new MediaSourceMulticastSettingsDTO();
                    dto.Fill(reader);
                    result.Add(dto);
                }
            }
            return result;
        }
    }
}
