/*
 * Declares a service that exposes a CompositeUI IAuthenticationService. Its Impersonate call
 * returns an IImpersonationContext, which is IDisposable and has Undo.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    #region Using Directives


    using Microsoft.Practices.CompositeUI.Services;

    #endregion Using Directives

    public interface IImpersonationService
    {
        #region Properties

        IAuthenticationService AuthenticationService { get; }

        #endregion Properties

        #region Methods

        IImpersonationContext Impersonate();

        #endregion Methods
    }
}
