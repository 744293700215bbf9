using System;

namespace Syravex.MelroVex.ConfigurationSections
{
    /// <summary>
    /// Handles a change of a configuration file.
    /// </summary>
    public delegate void ConfigurationEventHandler(object sender, ConfigurationEventArgs e);

    /// <summary>
    /// A configuration file that changed, with the configuration read from it (null when it was
    /// not read).
    /// </summary>
    public class ConfigurationEventArgs : EventArgs
    {
        /// <summary>A change of the file named.</summary>
        public ConfigurationEventArgs(object configuration, string fileName)
        {
            Configuration = configuration;
            FileName = fileName;
        }

        /// <summary>The configuration read from the file, or null.</summary>
        public object Configuration { get; }

        /// <summary>Full path of the file that changed.</summary>
        public string FileName { get; }
    }
}
