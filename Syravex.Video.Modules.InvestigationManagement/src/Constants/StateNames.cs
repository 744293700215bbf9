/*
 * Exposes the infrastructure's state names under this module's namespace, adding none.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
        
        public class StateNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.StateNames
        {

        }
}
