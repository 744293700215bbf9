using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A privilege, as the privilege tree lists it.
    /// </summary>
    [Serializable]
    public class PrivilegeDTO : DTO
    {
        /// <summary>The privilege's ID.</summary>
        [DTOField("privilegeid", IsKey = true)]
        public Guid UniqueID { get; set; }

        /// <summary>The privilege's name.</summary>
        [DTOField("privilegename")]
        public string Name { get; set; }

        /// <summary>The localization ID of its name.</summary>
        [DTOField("localizationid")]
        public string LocalizationIdentifier { get; set; }

        /// <summary>The localization ID of its description.</summary>
        [DTOField("descriptionlocalizationid")]
        public string DescriptionLocalizationIdentifier { get; set; }
    }

    /// <summary>
    /// A privilege placed under another in the privilege tree.
    /// </summary>
    [Serializable]
    public class PrivilegeAssociationDTO : DTO
    {
        /// <summary>The parent privilege.</summary>
        [DTOField("parentid", IsKey = true)]
        public Guid Parent { get; set; }

        /// <summary>The child privilege.</summary>
        [DTOField("childid", IsKey = true)]
        public Guid Child { get; set; }
    }

    /// <summary>
    /// Reads the privileges defined for each kind of security entity.
    /// </summary>
    public class PrivilegesDM : DataAccessBase
    {
        private const string SelectPrivileges =
            "SELECT p.privilegeid, p.privilegename, p.localizationid, p.descriptionlocalizationid FROM privileges p " +
            "JOIN privilegeentitytypes t ON t.privilegeid = p.privilegeid WHERE t.entitytype = @entitytype";

        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public PrivilegesDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The privileges defined for <paramref name="entityType"/>.</summary>
        public List<PrivilegeDTO> GetAllPrivilegesByEntityType(SecurityEntityType entityType)
        {
            return GetDTOList<PrivilegeDTO>(SelectPrivileges + " ORDER BY p.privilegename", EntityType(entityType));
        }

        /// <summary>The privileges <paramref name="entityType"/> holds by default.</summary>
        public List<PrivilegeDTO> GetDefaultPrivilegesByEntityType(SecurityEntityType entityType)
        {
            return GetDTOList<PrivilegeDTO>(SelectPrivileges + " AND t.isdefault = @isdefault ORDER BY p.privilegename",
                new ArrayList { new SyravexSqlParameter("@entitytype", (int)entityType), new SyravexSqlParameter("@isdefault", true) });
        }

        /// <summary>The parent-child links between the privileges of <paramref name="entityType"/>.</summary>
        public List<PrivilegeAssociationDTO> GetAllPrivilegeAssociations(SecurityEntityType entityType)
        {
            return GetDTOList<PrivilegeAssociationDTO>(
                "SELECT a.parentid, a.childid FROM privilegeassociations a JOIN privilegeentitytypes t ON t.privilegeid = a.childid WHERE t.entitytype = @entitytype",
                EntityType(entityType));
        }

        private static IList EntityType(SecurityEntityType entityType)
        {
            return new ArrayList { new SyravexSqlParameter("@entitytype", (int)entityType) };
        }
    }

    /// <summary>
    /// A video format (standard).
    /// </summary>
    [Serializable]
    [DTOTable("videoformats")]
    public class VideoFormatDTO : DTO
    {
        /// <summary>The format's ID.</summary>
        [DTOField("formatid", IsKey = true)]
        public int ID { get; set; }

        /// <summary>The format's name.</summary>
        [DTOField("formatname")]
        public string FormatName { get; set; }
    }

    /// <summary>
    /// Reads the video formats and the one the site uses.
    /// </summary>
    public class VideoFormatDM : DataAccessBase
    {
        /// <summary>
        /// A reader working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public VideoFormatDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The format the site uses; null when none is set.</summary>
        public VideoFormatDTO GetCurrentVideoFormat()
        {
            return GetDTO<VideoFormatDTO>("SELECT formatid, formatname FROM videoformats WHERE iscurrent = @iscurrent",
                new ArrayList { new SyravexSqlParameter("@iscurrent", true) });
        }

        /// <summary>Every format, by ID.</summary>
        public List<VideoFormatDTO> GetAllVideoFormats()
        {
            return GetDTOList<VideoFormatDTO>("SELECT formatid, formatname FROM videoformats ORDER BY formatid", null);
        }

        /// <summary>The format <paramref name="formatId"/>; null when there is none.</summary>
        public VideoFormatDTO GetVideoFormat(int formatId)
        {
            return GetDTO<VideoFormatDTO>("SELECT formatid, formatname FROM videoformats WHERE formatid = @formatid",
                new ArrayList { new SyravexSqlParameter("@formatid", formatId) });
        }
    }

    /// <summary>
    /// The stored settings of a media gateway service.
    /// </summary>
    [Serializable]
    [DTOTable("mediagateways")]
    public class MediaGatewayDTO : DTO
    {
        /// <summary>The settings' ID.</summary>
        [DTOField("gatewayid", IsKey = true)]
        public int ID { get; set; }

        /// <summary>The unique ID of the gateway service.</summary>
        [DTOField("serviceid")]
        public string ServiceID { get; set; }

        /// <summary>The most transcoded streams at once.</summary>
        [DTOField("maxtranscodingstreams")]
        public int? MaxTranscodingStreamCount { get; set; }

        /// <summary>The most pass-through streams at once.</summary>
        [DTOField("maxpassthroughstreams")]
        public int? MaxPassThroughStreamCount { get; set; }

        /// <summary>The most system CPU the gateway may use (%).</summary>
        [DTOField("maxsystemcpuusage")]
        public int? MaxSystemCpuUsage { get; set; }

        /// <summary>The most network interface use the gateway may have (%).</summary>
        [DTOField("maxnetworkinterfaceusage")]
        public int? MaxNetworkInterfaceUsage { get; set; }

        /// <summary>Whether the gateway is in service.</summary>
        [DTOField("isactive")]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Stores the settings of the site's media gateways.
    /// </summary>
    public class MediaGatewayDM : DataAccessBase
    {
        /// <summary>
        /// A store working on behalf of <paramref name="securityToken"/>.
        /// </summary>
        public MediaGatewayDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The stored settings of every gateway.</summary>
        public List<MediaGatewayDTO> GetAllPublicMediaGateways()
        {
            return LegacyRetrieveData<MediaGatewayDTO>(null, 0);
        }

        /// <summary>Stores the gateway's limits and state, adding its settings when it has none.</summary>
        public void SetPublicMediaGateway(string serviceId, int? maxTranscodingStreams, int? maxPassThroughStreams, bool isActive)
        {
            IList sqlparams = new ArrayList
            {
                new SyravexSqlParameter("@serviceid", serviceId),
                new SyravexSqlParameter("@maxtranscodingstreams", (object)maxTranscodingStreams ?? DBNull.Value),
                new SyravexSqlParameter("@maxpassthroughstreams", (object)maxPassThroughStreams ?? DBNull.Value),
                new SyravexSqlParameter("@isactive", isActive)
            };
            using (TransactionContext context = BeginTransactionContext())
            {
                if (CallWriter("UPDATE mediagateways SET maxtranscodingstreams = @maxtranscodingstreams, maxpassthroughstreams = @maxpassthroughstreams, " +
                    "isactive = @isactive WHERE serviceid = @serviceid", sqlparams) == 0)
                {
                    CallWriter("INSERT INTO mediagateways (serviceid, maxtranscodingstreams, maxpassthroughstreams, isactive) " +
                        "VALUES (@serviceid, @maxtranscodingstreams, @maxpassthroughstreams, @isactive)", sqlparams);
                }
                context.Completed = true;
            }
        }

        /// <summary>Removes the stored settings <paramref name="gatewayId"/>.</summary>
        public void RemovePublicMediaGateway(int gatewayId)
        {
            CallWriter("DELETE FROM mediagateways WHERE gatewayid = @gatewayid", new ArrayList { new SyravexSqlParameter("@gatewayid", gatewayId) });
        }
    }
}
