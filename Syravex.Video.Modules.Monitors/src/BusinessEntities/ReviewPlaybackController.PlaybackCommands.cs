using System;
using System.Collections.Generic;
using System.Reflection;
using Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants;

namespace Syravex.Video.Modules.Monitors.BusinessEntities
{
    /// <summary>
    /// The rest of the playback controller: its site, its extension data (where the translator
    /// keeps the client SDK's controller) and the playback commands, which go to that controller.
    /// </summary>
    public partial class ReviewPlaybackController
    {
        private string m_SiteID;

        /// <summary>A controller with an empty extension data bag.</summary>
        public ReviewPlaybackController()
        {
            m_ExtensionData = new Dictionary<string, object>();
        }

        /// <summary>The site the playback runs on.</summary>
        public string SiteID
        {
            get { return m_SiteID; }
            set { m_SiteID = value; }
        }

        /// <summary>Starts or resumes the playback.</summary>
        public void Play() { Send("Play"); }

        /// <summary>Pauses the playback.</summary>
        public void Pause() { Send("Pause"); }

        /// <summary>Stops the playback.</summary>
        public void Stop() { Send("Stop"); }

        /// <summary>Shows the previous frame.</summary>
        public void StepBackward() { Send("StepBackward"); }

        /// <summary>Shows the next frame.</summary>
        public void StepForward() { Send("StepForward"); }

        /// <summary>Moves the playback to the given time.</summary>
        public void Seek(DateTime seekTime) { Send("Seek", seekTime); }

        /// <summary>Ends the playback session.</summary>
        public void Close() { Send("Close"); }

        /// <summary>
        /// Runs the command on the client SDK's controller kept under
        /// NextivaPlaybackControllerExtension. The SDK's IPlaybackController contract names only
        /// the position getters; its controller holds the commands themselves, so they are found
        /// by name. Without a stored controller there is nothing to command.
        /// </summary>
        private void Send(string command, params object[] args)
        {
            object controller;
            if (m_ExtensionData == null || !m_ExtensionData.TryGetValue(ExtensionNames.NextivaPlaybackControllerExtension, out controller) || controller == null)
            {
                throw new InvalidOperationException("The playback controller has no playback to command.");
            }
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            MethodInfo method = controller.GetType().GetMethod(command, types);
            if (method == null)
            {
                throw new NotSupportedException("The playback does not support " + command + ".");
            }
            try
            {
                method.Invoke(controller, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }
    }
}
