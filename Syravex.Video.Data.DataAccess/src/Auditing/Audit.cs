using System;
using System.Collections;
using Syravex.VideoSolutions;

// A name of Syravex.Video.Data.DataAccess (part 039) that 039 does not hold and only this part's
// AuditManager uses; it stands here until 039 takes it.
namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The site's audit trail in its database: the entries (who did what, from which host and
    /// application) and the auditing settings (on or off, how many days entries are kept).
    /// </summary>
    public class Audit : DataAccessBase
    {
        private const string SELECT_SETTING = "SELECT SettingValue FROM AuditSettings WHERE SettingName = @name";
        private const string UPDATE_SETTING = "UPDATE AuditSettings SET SettingValue = @value WHERE SettingName = @name";
        private const string INSERT_AUDIT =
            "INSERT INTO Audit (AuditTime, UserName, HostName, ApplicationName, Message) " +
            "SELECT @time, @user, @host, @application, @message " +
            "WHERE EXISTS (SELECT 1 FROM AuditSettings WHERE SettingName = @enabledName AND SettingValue <> 0)";

        private const string ENABLED = "AuditEnabled";
        private const string RETENTION_TIME = "RetentionTime";

        /// <summary>The audit trail reached with that token.</summary>
        public Audit(ISecurityToken token) : base(token)
        {
        }

        /// <summary>The number of days audit entries are kept.</summary>
        public int GetRetentionTime()
        {
            return Convert.ToInt32(CallGetScalar(SELECT_SETTING, Parameters(RETENTION_TIME)));
        }

        /// <summary>Sets the number of days audit entries are kept.</summary>
        public void UpdateRetentionTime(int days)
        {
            ArrayList parameters = Parameters(RETENTION_TIME);
            parameters.Add(new SyravexSqlParameter("@value", days));
            CallWriter(UPDATE_SETTING, parameters);
        }

        /// <summary>True when actions are audited.</summary>
        public bool IsAuditEnabled()
        {
            return Convert.ToInt32(CallGetScalar(SELECT_SETTING, Parameters(ENABLED))) != 0;
        }

        /// <summary>Turns auditing on or off.</summary>
        public void UpdateAuditEnabled(bool enabled)
        {
            ArrayList parameters = Parameters(ENABLED);
            parameters.Add(new SyravexSqlParameter("@value", enabled ? 1 : 0));
            CallWriter(UPDATE_SETTING, parameters);
        }

        /// <summary>Adds an entry to the audit trail, while auditing is on.</summary>
        public void AddAudit(string userName, string hostName, string applicationName, string message)
        {
            ArrayList parameters = new ArrayList();
            parameters.Add(new SyravexSqlParameter("@enabledName", ENABLED));
            parameters.Add(new SyravexSqlParameter("@time", DateTime.UtcNow));
            parameters.Add(new SyravexSqlParameter("@user", userName));
            parameters.Add(new SyravexSqlParameter("@host", hostName));
            parameters.Add(new SyravexSqlParameter("@application", applicationName));
            parameters.Add(new SyravexSqlParameter("@message", message));
            CallWriter(INSERT_AUDIT, parameters);
        }

        private static ArrayList Parameters(string settingName)
        {
            ArrayList parameters = new ArrayList();
            parameters.Add(new SyravexSqlParameter("@name", settingName));
            return parameters;
        }
    }
}
