/*
 * Warms up video presenters on a low-priority background thread. Each Preload call bumps a shared
 * counter under one lock, and a single worker thread creates presenters until the counter drains.
 * The worker then clears its own reference, so the next Preload starts a fresh thread.
 */
namespace Syravex.MediaPlayer
{
    using System;
    using System.Threading;

    public class Preloader
    {
        private static Thread s_rendererLoader;
        private static object s_rendererLoaderLock = new object();
        /// <summary>
        /// Pending preload requests, read and written only under s_rendererLoaderLock.
        /// </summary>
        private static long s_renderersToLoad;

        private static void CreateRenderer()
        {
            MediaFramework.Helper.CreateVideoPresenter();
        }

        private static void InternalPreload()
        {
            while (true)
            {
                CreateRenderer();
                lock (s_rendererLoaderLock)
                {
                    if (s_renderersToLoad == 0L)
                    {
                        VideoRendererCreator.DeleteRenderer();
                    }
                    else
                    {
                        s_renderersToLoad -= 1L;
                        if (s_renderersToLoad <= 0L)
                        {
                            // For example, two Preload calls made before the first creation
                            // finishes leave the count at 2, so the thread creates two presenters
                            // and exits at 0. Clearing the field inside the lock means a later
                            // Preload sees null and starts a new thread.
                            s_rendererLoader = null;
                            return;
                        }
                    }
                }
            }
        }

        public static void Preload()
        {
            DateTime now = DateTime.Now;
            ProcessExitWatcher.Init();
            VideoRendererCreator.RegisterClient();
            lock (s_rendererLoaderLock)
            {
                s_renderersToLoad += 1L;
                if (s_rendererLoader == null)
                {
                    s_rendererLoader = new Thread(new ThreadStart(Preloader.InternalPreload));
                    s_rendererLoader.Priority = ThreadPriority.Lowest;
                    s_rendererLoader.Start();
                }
            }
            // Only the setup and thread start are timed, because presenter creation runs
            // asynchronously on the worker.
            DateTime time2 = DateTime.Now;
            Logging.ExtendedLogWrapper.s_UtilsLogger.Info("time preload took {0}", new object[] { (time2 - now).TotalMilliseconds });
        }

        public static void PostUnload()
        {
            VideoRendererCreator.UnregisterClient();
        }
    }
}
