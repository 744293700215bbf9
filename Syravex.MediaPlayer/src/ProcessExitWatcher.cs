/*
 * Hooks process-wide lifecycle events once per process. Init creates a single instance under a
 * type lock, and its constructor subscribes handlers for process exit, unhandled domain exceptions
 * and Windows Forms thread exceptions. It then signals ProcessStartup through a COM events object.
 * On exit the renderer cache is cleared, ProcessShutdown is sent and the external logger is closed
 * last. The exception handlers pass every exception in the inner-exception chain to
 * Helper.ExamineException before logging it as fatal.
 */
namespace Syravex.MediaPlayer
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Syravex.Logging;    
    using Syravex.MediaCoreLib;
    using Syravex.MediaPlayer.MediaFramework;
    using Syravex.MediaPlayer.Utils;

    internal sealed class ProcessExitWatcher
    {
        private Logging.ExtendedLogWrapper m_logger;
        /// <summary>
        /// Set once by Init, whose null check ensures the handlers are subscribed only once.
        /// </summary>
        private static ProcessExitWatcher m_instance;

        public ProcessExitWatcher()
        {
            m_logger = new Logging.ExtendedLogWrapper("NMI_ProcessExitWatcher", string.Empty);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            object vmsModuleEvents = null;
            // The COM object is released in finally whether or not ProcessStartup succeeds. A
            // failure is only logged, so construction finishes and the handlers above stay
            // registered.
            try
            {
                vmsModuleEvents = Activator.CreateInstance(typeof(VMSModuleEventsClass));
                IVMSModuleEvents moduleEvents = vmsModuleEvents as IVMSModuleEvents;
                if (moduleEvents != null)
                {
                    moduleEvents.ProcessStartup();
                }
            }
            catch (Exception ex)
            {
                m_logger.Fatal("Error while sending ProcessStartup {0}", new object[] { ex });
            }
            finally
            {
                if (vmsModuleEvents != null)
                {
                    Helper.ReleaseCom(vmsModuleEvents);
                }
            }
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if ((e != null) && (e.Exception != null))
            {
                // Walks from the outer exception through each InnerException, so every level is
                // examined and not just the top one.
                for (Exception exception = e.Exception; exception != null; exception = exception.InnerException)
                {
                    Helper.ExamineException(exception);
                }
                m_logger.Fatal("CurrentDomain_UnhandledException {0}", new object[] { e.Exception.ToString() });
            }
            else
            {
                m_logger.Fatal("CurrentDomain_UnhandledException UnhandledExceptionEventArgs=null", new object[0]);
            }
        }

        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            m_logger.Fatal("CurrentDomain_ProcessExit. Media player is about to send ProcessShutdown event.", new object[0]);
            object vmsModuleEvents = null;
            try
            {
                // The cache is cleared before ProcessShutdown is sent. An exception from either is
                // logged, and the COM object is still released.
                VideoRendererCreator.ClearCache();
                vmsModuleEvents = Activator.CreateInstance(typeof(VMSModuleEventsClass));
                IVMSModuleEvents moduleEvents = vmsModuleEvents as IVMSModuleEvents;
                if (moduleEvents != null)
                {
                    moduleEvents.ProcessShutdown();
                }
            }
            catch (Exception exception)
            {
                m_logger.Fatal("Error while CurrentDomain_ProcessExit {0}", new object[] { exception.ToString() });
            }
            finally
            {
                if (vmsModuleEvents != null)
                {
                    Helper.ReleaseCom(vmsModuleEvents);
                }
            }
            // Runs after the try/finally, so the logger is closed even when clearing the cache or
            // sending the shutdown notification failed.
            ExternalLogger.Close();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if ((e != null) && (e.ExceptionObject != null))
            {
                // ExceptionObject need not be an Exception. In that case the cast yields null and
                // the loop is skipped, but the object is still logged via ToString.
                for (Exception exception = e.ExceptionObject as Exception; exception != null; exception = exception.InnerException)
                {
                    Helper.ExamineException(exception);
                }
                m_logger.Fatal("CurrentDomain_UnhandledException {0}", new object[] { e.ExceptionObject.ToString() });
            }
            else
            {
                m_logger.Fatal("CurrentDomain_UnhandledException UnhandledExceptionEventArgs=null", new object[0]);
            }
        }

        public static void Init()
        {
            // Locking on the type serializes concurrent Init calls, such as overlapping Preload
            // calls, so only one instance is constructed.
            lock (typeof(ProcessExitWatcher))
            {
                if (m_instance == null)
                {
                    m_instance = new ProcessExitWatcher();
                }
            }
        }
    }
}
