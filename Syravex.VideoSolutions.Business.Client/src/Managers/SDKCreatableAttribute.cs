using System;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Marks a type that a site creates through <see cref="NextivaSite.GetObject"/>; the type's
    /// GuidAttribute is the ID it is asked for by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class SDKCreatableAttribute : Attribute
    {
    }
}
