/*
 * Exposes the infrastructure's action names under this module's namespace, adding none.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
        
        public class ActionNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.ActionNames
        {
        }
}
