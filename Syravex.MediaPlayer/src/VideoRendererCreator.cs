using System;
using System.Collections.Generic;
using System.Reflection;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Makes the video renderers of the player's graphs and keeps the released ones for reuse,
    /// since making a renderer is slow (the <see cref="Preloader"/> makes them in advance). While
    /// a client is registered a released renderer is cached; otherwise it is disposed. A new
    /// renderer is of the first type of the configured priorities (<see cref="Configuration"/>)
    /// for which this assembly holds a renderer class, i.e. a class tagged with
    /// <see cref="VideoRendererAttribute"/> for that type.
    /// </summary>
    internal static class VideoRendererCreator
    {
        private static readonly ExtendedLogWrapper s_logger = new ExtendedLogWrapper("NMI_VideoRendererCreator", string.Empty);
        private static readonly object s_lock = new object();
        private static readonly Stack<IVideoRenderer> s_cache = new Stack<IVideoRenderer>();
        private static int s_clients;

        /// <summary>A user of cached renderers starts (pairs with <see cref="UnregisterClient"/>).</summary>
        public static void RegisterClient()
        {
            lock (s_lock)
                s_clients++;
        }

        /// <summary>A user of cached renderers ends; with the last one the cache is cleared.</summary>
        public static void UnregisterClient()
        {
            bool last;
            lock (s_lock)
            {
                if (s_clients > 0)
                    s_clients--;
                last = s_clients == 0;
            }
            if (last)
                ClearCache();
        }

        /// <summary>
        /// Gives the graph a video renderer: a cached one, else a new one of the configured
        /// priorities (the third priority for a composite stream, the first then the second
        /// otherwise). The renderer is added to the graph and, when a window is given, set to draw
        /// in it.
        /// </summary>
        /// <exception cref="CouldntRenderVideo">No renderer of the priorities can be made.</exception>
        public static void Create(Graph graph, IVideoWindow videoWindow, out IVideoRenderer renderer, bool composite)
        {
            renderer = null;
            lock (s_lock)
            {
                if (s_cache.Count > 0)
                    renderer = s_cache.Pop();
            }

            if (renderer == null)
            {
                VideoRendererType[] priorities = composite
                    ? new[] { Configuration.VideoRendererThirdPriority }
                    : new[] { Configuration.VideoRendererFirstPriority, Configuration.VideoRendererSecondPriority };
                Exception failure = null;
                foreach (VideoRendererType type in priorities)
                {
                    try
                    {
                        renderer = CreateRenderer(type);
                        break;
                    }
                    catch (Exception e)
                    {
                        s_logger.Warn("Couldn't create a {0} video renderer: {1}", type, e.Message);
                        failure = e;
                    }
                }
                if (renderer == null)
                    throw new CouldntRenderVideo(failure);
            }

            if (graph != null && renderer.Filter != null)
                graph.AddFilter(renderer.Filter, "Video Renderer");
            if (videoWindow != null)
                renderer.SetWindowFast(videoWindow.VideoWindowHandle);
        }

        /// <summary>Hands a renderer back: cached while a client is registered, else disposed.</summary>
        public static void ReleaseRenderer(IVideoRenderer renderer)
        {
            if (renderer == null)
                return;
            lock (s_lock)
            {
                if (s_clients > 0)
                {
                    s_cache.Push(renderer);
                    return;
                }
            }
            renderer.Dispose();
        }

        /// <summary>Disposes one cached renderer, if any.</summary>
        public static void DeleteRenderer()
        {
            IVideoRenderer renderer = null;
            lock (s_lock)
            {
                if (s_cache.Count > 0)
                    renderer = s_cache.Pop();
            }
            renderer?.Dispose();
        }

        /// <summary>Disposes every cached renderer.</summary>
        public static void ClearCache()
        {
            IVideoRenderer[] renderers;
            lock (s_lock)
            {
                renderers = s_cache.ToArray();
                s_cache.Clear();
            }
            foreach (IVideoRenderer renderer in renderers)
            {
                try
                {
                    renderer.Dispose();
                }
                catch (Exception e)
                {
                    s_logger.Warn("Couldn't dispose a cached video renderer: {0}", e.Message);
                }
            }
        }

        /// <summary>A new renderer of the class tagged for the type.</summary>
        private static IVideoRenderer CreateRenderer(VideoRendererType type)
        {
            foreach (Type candidate in typeof(VideoRendererCreator).Assembly.GetTypes())
            {
                if (candidate.IsAbstract || !typeof(IVideoRenderer).IsAssignableFrom(candidate))
                    continue;
                foreach (VideoRendererAttribute tag in candidate.GetCustomAttributes(typeof(VideoRendererAttribute), false))
                {
                    if (tag.m_renderType == type)
                        return (IVideoRenderer)Activator.CreateInstance(candidate, true);
                }
            }
            throw new NotSupportedException(string.Format("No {0} video renderer on this machine", type));
        }
    }
}
