/*
 * Parameterless void delegate matching OnProcessStartup, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Syravex.MediaCoreLib {

[ComVisible(false)]
public delegate void IVMSModuleEventsCallback_OnProcessStartupEventHandler();
}
