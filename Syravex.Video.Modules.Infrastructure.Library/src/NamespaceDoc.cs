// The client modules import these namespaces of the library (using directives) but take no
// type from them; each holds only its namespace description so the directives resolve.

namespace Syravex.Video.Modules.Infrastructure.Library.BusinessEntities
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Client
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Common
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Configuration
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Controls
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Events
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Helpers
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Interfaces
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Localizer
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Properties
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.ReportHelpers
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Services.WorkSpace
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.VideoEntities
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Views
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace Syravex.Video.Modules.Infrastructure.Library.Windows.Presenters
{
    /// <summary>Namespace of the library imported by the client modules.</summary>
    internal static class NamespaceDoc
    {
    }
}
