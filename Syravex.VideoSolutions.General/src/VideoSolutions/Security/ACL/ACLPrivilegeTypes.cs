using System;

namespace Syravex.VideoSolutions.Security.ACL
{
    /// <summary>
    /// The IDs of the privileges the site's ACLs grant that the clients name: the node that
    /// groups the component privileges, and the component privileges themselves (granted per
    /// camera, monitor, map...). They are the IDs of the client SDK's privilege types.
    /// </summary>
    public static partial class ACLPrivilegeTypes
    {
        /// <summary>The privilege node every component privilege is below.</summary>
        public static readonly Guid ComponentGroup = new Guid("6f1c3a52-0d4e-4b8f-9a27-5e8d1c4b7a90");

        /// <summary>The component privileges.</summary>
        public static class Components
        {
            /// <summary>Cameras.</summary>
            public static readonly Guid Camera = new Guid("81e08546-1ac2-4564-a9fa-569f011c858a");
            /// <summary>Maps.</summary>
            public static readonly Guid Map = new Guid("8dd71fcc-9a51-48ba-8fcb-791c306976fc");
            /// <summary>Monitors.</summary>
            public static readonly Guid Monitor = new Guid("16b637a2-1fd7-4496-a7fe-f65cfeae9c86");
            /// <summary>Output relays.</summary>
            public static readonly Guid OutputRelay = new Guid("280b6c49-eabd-4647-8c23-aebd0d0f496c");
            /// <summary>Salvos.</summary>
            public static readonly Guid Salvo = new Guid("3469c7de-1e05-4f59-a645-16cb7368e342");
            /// <summary>Tours.</summary>
            public static readonly Guid Tour = new Guid("65ba96ca-3e90-40f1-aa59-5bcffaee6df4");
        }
    }
}
