using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel.Channels;

namespace Syravex.Video.Modules.Services
{
    /// <summary>
    /// The named pipe transport of <see cref="SecuredNetNamedPipeBinding"/>: a copy of a pipe
    /// transport whose listener admits only the identities in <see cref="AllowedUsers"/>.
    /// </summary>
    public class AclSecuredNamedPipeTransportBindingElement : NamedPipeTransportBindingElement
    {
        private List<SecurityIdentifier> m_AllowedUsers = new List<SecurityIdentifier>();

        /// <summary>
        /// Copies the settings of a pipe transport; no identity is allowed yet.
        /// </summary>
        public AclSecuredNamedPipeTransportBindingElement( NamedPipeTransportBindingElement transport )
            : base( transport )
        {
            AclSecuredNamedPipeTransportBindingElement secured = transport as AclSecuredNamedPipeTransportBindingElement;
            if( secured != null )
                m_AllowedUsers = new List<SecurityIdentifier>( secured.m_AllowedUsers );
        }

        /// <summary>
        /// The users and groups that may open the pipe.
        /// </summary>
        public List<SecurityIdentifier> AllowedUsers
        {
            get { return m_AllowedUsers; }
        }

        public override BindingElement Clone()
        {
            return new AclSecuredNamedPipeTransportBindingElement( this );
        }

        /// <summary>
        /// Hands the allowed identities to the framework's pipe listener, which writes them into
        /// the access control list of the pipe it creates.
        /// </summary>
        public override IChannelListener<TChannel> BuildChannelListener<TChannel>( BindingContext context )
        {
            PropertyInfo allowedUsers = typeof( NamedPipeTransportBindingElement ).GetProperty( "AllowedUsers", BindingFlags.Instance | BindingFlags.NonPublic );
            if( allowedUsers == null )
                throw new PlatformNotSupportedException( "This runtime's named pipe transport cannot restrict the pipe to a list of users." );
            allowedUsers.SetValue( this, m_AllowedUsers, null );
            return base.BuildChannelListener<TChannel>( context );
        }
    }
}
