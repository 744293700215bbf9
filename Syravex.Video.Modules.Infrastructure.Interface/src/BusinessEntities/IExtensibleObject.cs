/*
 * Exposes a string-keyed dictionary of extra values attached to an object.
 */
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IExtensibleObject
    {
        IDictionary<string, object> ExtensionData { get; }
    }
}
