/*
 * Static helpers for the media framework. They release COM objects, hand severe exceptions to a
 * native filter in Syravex.MediaCore.dll, turn HRESULTs into text, and preload a DirectShow video
 * renderer. When a COM release fails, ReleaseCom passes the exception through ExamineException
 * before rethrowing it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Syravex.Logging;
using Syravex.DirectShow;

using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework
{
    public class Helper
    {
        /// <summary>
        /// Set while the native filter runs, so an exception examined during that call does not
        /// enter the filter a second time.
        /// </summary>
        private static bool s_bDumpCreationReeantrant = false;
        [DllImport("Syravex.MediaCore.dll")]
        private static extern void ProcessUnhandledExceptionFilter(IntPtr exceptionInfo);

        public static int ReleaseCom(object obj)
        {
            return ReleaseCom(obj, 0);
        }

        /// <summary>
        /// Returns the remaining wrapper count from Marshal.ReleaseComObject, or 0 when obj is null
        /// or not a COM object.
        /// </summary>
        public static int ReleaseCom(object obj, int supposedrefcount)
        {
            if (obj != null && Marshal.IsComObject(obj))
            {
                try
                {
                    return Marshal.ReleaseComObject(obj);
                }
                catch (Exception err)
                {
                    // The exception is examined while it is still being handled, so its pointers
                    // are current; the bare throw then rethrows it with its stack intact.
                    ExamineException(err);
                    throw;
                }
            }
            return 0;
        }

        public static void CreateVideoPresenter()
        {
            CreateDirectShowVideoRenderer();
        }

        public static void ExamineException(Exception e)
        {
            // The outer catch swallows any failure here, so examining an exception never raises a
            // new one over it.
            try
            {
                // With a debugger attached nothing is forwarded, and the debugger sees the
                // exception unchanged.
                if (Debugger.IsAttached)
                    return;

                // COMException returns at once. Only null and the four listed types go on to the
                // filter; every other exception returns.
                if (e is COMException)
                    return;
                else if (e == null ||
                         e is AccessViolationException ||
                         e is BadImageFormatException ||
                         e is OutOfMemoryException ||
                         e is StackOverflowException)
                {
                    // OK - allow dump generation
                }
                else
                    return; // not interested in dumping for other exceptions

                if (!s_bDumpCreationReeantrant)
                {
                    s_bDumpCreationReeantrant = true;
                    try
                    {
                        Trace.WriteLine("ProcessUnhandledExceptionFilter");
                        // Marshal.GetExceptionPointers supplies the pointers for the exception
                        // currently being handled.
                        ProcessUnhandledExceptionFilter(Marshal.GetExceptionPointers());
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("ProcessUnhandledExceptionFilter" + ex);
                    }
                    s_bDumpCreationReeantrant = false;
                }

            }
            catch
            {
            }
        }

        public static string GetErrorText(int hr)
        {
            return DsError.GetErrorText(hr);
        }

        /// <summary>
        /// Builds a temporary graph and asks VideoRendererCreator for a renderer. A creation
        /// failure is logged as fatal and not rethrown. Any renderer that was made is released at
        /// once, and then the graph is disposed.
        /// </summary>
        private static void CreateDirectShowVideoRenderer()
        {
            Graph graph = new Graph();
            IVideoRenderer renderer = null;
            try
            {
                VideoRendererCreator.Create(graph, null, out renderer, false);
            }
            catch (Exception exc)
            {
                ExtendedLogWrapper.s_UtilsLogger.Fatal(" VRCreator.CreateRenderer({0}). Error {1}",
                    Configuration.VideoRendererFirstPriority, exc.Message);
            }
            if (renderer != null)
            {
                ExtendedLogWrapper.s_UtilsLogger.Debug("Preload - Create New VMR ");
                VideoRendererCreator.ReleaseRenderer(renderer);
            }
            graph.Dispose();
        }

    }
}
