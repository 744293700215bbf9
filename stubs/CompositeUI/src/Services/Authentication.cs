// Stand-in for the Composite UI Application Block's authentication service contract, written from
// the callers in the parts (002's IImpersonationService names it; no caller uses a member of it).
namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>The service that authenticates the application's user.</summary>
    public interface IAuthenticationService
    {
    }
}
