using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// What the generic extension service tells about one of its loaded plug-ins.
    /// </summary>
    [Serializable]
    public class GenericExtensionPluginInfo
    {
        /// <summary>The information of the plug-in of that id, name and description.</summary>
        public GenericExtensionPluginInfo(string id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
        }

        /// <summary>The plug-in's id (for example "com.syravex.Migration").</summary>
        public string Id { get; private set; }

        /// <summary>The plug-in's name.</summary>
        public string Name { get; private set; }

        /// <summary>The plug-in's description.</summary>
        public string Description { get; private set; }
    }
}
