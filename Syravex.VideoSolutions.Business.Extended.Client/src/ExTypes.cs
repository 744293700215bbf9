using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;

namespace Syravex.VideoSolutions.Business.Extended.Client
{
    /// <summary>
    /// The kinds of member of the site's security model.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF")]
    public enum SecurityObjectTypes
    {
        /// <summary>A security group.</summary>
        [EnumMember] Group = 0,
        /// <summary>A user account.</summary>
        [EnumMember] User = 1,
        /// <summary>A keyboard.</summary>
        [EnumMember] Keyboard = 2,
    }

    /// <summary>
    /// The kinds of security group the multi-site server defines.
    /// </summary>
    public enum GlobalSecurityGroupType
    {
        /// <summary>A group of one site, published to the multi-site server.</summary>
        SiteGroup = 0,
        /// <summary>A group every member site shares.</summary>
        MultiSiteGroup = 1,
    }

    /// <summary>
    /// One node's privilege in the trees of <see cref="IExPrivilegeManager.GetPossiblePrivileges"/>.
    /// </summary>
    public class ExPrivilegeWrapper
    {
        /// <summary>Wraps <paramref name="value"/>.</summary>
        public ExPrivilegeWrapper(IExPrivilege value)
        {
            Value = value;
        }

        /// <summary>The privilege.</summary>
        public IExPrivilege Value { get; private set; }

        /// <summary>The privilege's name.</summary>
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.Name;
        }
    }
}
