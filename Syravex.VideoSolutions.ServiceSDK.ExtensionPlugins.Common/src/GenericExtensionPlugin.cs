using System;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.VideoSolutions.ServiceSDK.ExtensionPlugins.Common
{
    /// <summary>
    /// What a generic extension plug-in sends to the site: a message of its own format.
    /// </summary>
    [Serializable]
    public class GenericExtensionEventArgs : EventArgs
    {
        /// <summary>The event carrying <paramref name="message"/>.</summary>
        public GenericExtensionEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>The plug-in's message.</summary>
        public string Message { get; private set; }
    }

    /// <summary>Handles the events a generic extension plug-in raises.</summary>
    public delegate void GenericExtentionEventHandler(object sender, GenericExtensionEventArgs args);

    /// <summary>
    /// Base of the generic extension plug-ins: a plug-in of type <see cref="PlugInType"/> that the
    /// generic extension service loads, initializes, hands the commands addressed to it and whose
    /// events it publishes to the site.
    /// </summary>
    public abstract class GenericExtensionPlugin : IPlugIn
    {
        /// <summary>The plug-in type the generic extension service loads.</summary>
        public const string PlugInType = "GenericExtensionPlugin";

        /// <summary>Raised when the plug-in has something to tell the site.</summary>
        public event GenericExtentionEventHandler PluginEvent;

        /// <summary>The plug-in's ID, type (<see cref="PlugInType"/>), name and description.</summary>
        public abstract NextivaPlugInAttribute PlugInAtt { get; }

        /// <summary>Prepares the plug-in once it is loaded.</summary>
        public abstract void Initialize();

        /// <summary>Runs the command <paramref name="message"/>; returns the plug-in's answer.</summary>
        public abstract string ProcessCommand(string message);

        /// <summary>Raises <see cref="PluginEvent"/> with <paramref name="message"/>.</summary>
        protected void OnPluginEvent(string message)
        {
            GenericExtentionEventHandler handler = PluginEvent;
            if (handler != null)
            {
                handler(this, new GenericExtensionEventArgs(message));
            }
        }
    }
}
