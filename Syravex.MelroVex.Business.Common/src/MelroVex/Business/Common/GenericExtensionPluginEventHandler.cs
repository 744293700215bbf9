/*
 * Declares a handler signature receiving the raising object and GenericExtensionPluginEventArgs.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void GenericExtensionPluginEventHandler(object sender, GenericExtensionPluginEventArgs e);
}
