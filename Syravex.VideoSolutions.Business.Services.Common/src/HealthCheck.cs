/*
 * Defines three health-check enums: report types, web-service commands and error results. Each
 * numbers upward from an explicit zero member: Undefined, DoLogin and NoError.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum HealthCheckReportType
    {
        Undefined = 0,
        VmResourcesVisibility,
        Last
    }

    public enum HealthCheckWebServiceCommand
    {   
        DoLogin = 0,
        GetVmResources
    }

    public enum HealthCheckReportError
    {
        NoError = 0,
        Unknown,
        Timeout,
        CommunicationError,
        CannotLogin,
        UnknownCommand,
        WebServiceError
    }
}
