/*
 * Declares a WCF contract with one operation that displays a receipt string for the given site.
 */
using System;

using System.ServiceModel;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IPOSServiceContract
    {
        [OperationContract(IsInitiating = false, IsTerminating = false)]
        void DisplayReceipt(SiteID siteID, String receipt);
    }
}
