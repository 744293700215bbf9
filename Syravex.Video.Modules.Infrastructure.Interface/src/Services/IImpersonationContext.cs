/*
 * Declares a disposable impersonation scope that carries a settable State object and an Undo
 * method, alongside the Dispose it inherits from IDisposable.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Services

{
    #region Using Directives

    using System;

    #endregion Using Directives

    public interface IImpersonationContext : IDisposable
    {
        #region Properties

        object State { get; set; }

        #endregion Properties

        #region Methods

        void Undo();

        #endregion Methods
    }
}
