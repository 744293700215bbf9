/*
 * Declares string constants used as state keys. The three upper-case constants hold mixed-case
 * values, and the rest repeat their names exactly.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    public class StateNames
    {
        public const string MultiSiteManager = "MultiSiteManager";
        /// <summary>
        /// Id of the 'SITE' object.
        /// </summary>
        public const string SITE = "Site";
        /// <summary>
        /// Differs from SITE's value only by its leading prefix, so the two keys stay distinct.
        /// </summary>
        public const string NEXTIVA_SITE = "NextivaSite";
        public const string ApplicationMode = "ApplicationMode"; 
        public const string CURRENT_INVESTIGATION = "CurrentInvestigation";  

        public const string CurrentInvestigationPlayer = "CurrentInvestigationPlayer";  
        public const string OfflineMode = "OfflineMode";  

        public const string ApplicationMutex = "ApplicationMutex";

        public const string ApplicationPrevMode = "ApplicationPrevMode";
        public const string LoginEndpoint = "LoginEndpoint";

        public const string ServerSideExport = "ServerSideExport";
    }
}
