/*
 * Exposes the infrastructure's smart part names under this namespace, adding none.
 */
namespace Syravex.Video.Modules.InvestigationManagement.Constants
{
        
        public class SmartPartsNames : Syravex.Video.Modules.Infrastructure.Interface.Constants.SmartPartsNames
        {



        }
}
