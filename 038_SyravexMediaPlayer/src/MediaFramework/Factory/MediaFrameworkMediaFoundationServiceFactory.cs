using System;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using SyravexMediaFoundationCommon;

namespace Syravex.MediaPlayer.MediaFramework.Factory
{
    /// <summary>
    /// Builds the Media Foundation playback services. Media Foundation is supported only where
    /// its player is installed; the builder falls back to DirectShow otherwise.
    /// </summary>
    public class MediaFrameworkMediaFoundationServiceFactory : IMediaFrameworkServiceFactory
    {
        public bool IsTechnologySupported
        {
            get { return MediaFoundationSupport.IsInstalled; }
        }

        public void Create(MediaSourceCreationData creationData)
        {
            throw new PlatformNotSupportedException("The Media Foundation player is not installed");
        }

        public T GetService<T>() where T : class
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the Media Foundation media-gateway services of one pipeline kind.
    /// </summary>
    public class MediaFrameworkMediaFoundationServerServiceFactory : IMediaFrameworkServiceFactory
    {
        public MediaFrameworkMediaFoundationServerServiceFactory(MfPipelineType pipelineType)
        {
            PipelineType = pipelineType;
        }

        /// <summary>The pipeline kind the services are built for.</summary>
        public MfPipelineType PipelineType { get; }

        public bool IsTechnologySupported
        {
            get { return MediaFoundationSupport.IsInstalled; }
        }

        public void Create(MediaSourceCreationData creationData)
        {
            throw new PlatformNotSupportedException("The Media Foundation player is not installed");
        }

        public T GetService<T>() where T : class
        {
            return null;
        }
    }

    /// <summary>
    /// Whether the Media Foundation player (a Windows COM server) is registered on this machine.
    /// </summary>
    internal static class MediaFoundationSupport
    {
        /// <summary>The player's COM class (SyravexMediaFoundationPlayer.MediaPlayer).</summary>
        private const string c_playerProgId = "SyravexMediaFoundationPlayer.MediaPlayer";

        public static bool IsInstalled
        {
            get
            {
                try
                {
                    return Type.GetTypeFromProgID(c_playerProgId, false) != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
