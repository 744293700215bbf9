using System;

namespace Syravex.Vms.ServiceSDK.Common
{
    /// <summary>
    /// Describes a plug-in: its id, the type of plug-in it is (the family it is loaded for), its
    /// name and description.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class NextivaPlugInAttribute : Attribute
    {
        /// <summary>The plug-in's unique id.</summary>
        public string Id { get; set; }

        /// <summary>The family of plug-ins it belongs to.</summary>
        public string Type { get; set; }

        /// <summary>The plug-in's name.</summary>
        public string Name { get; set; }

        /// <summary>The plug-in's description.</summary>
        public string Description { get; set; }
    }

    /// <summary>A plug-in: it tells who it is.</summary>
    public interface IPlugIn
    {
        /// <summary>The plug-in's description.</summary>
        NextivaPlugInAttribute PlugInAtt { get; }
    }
}
