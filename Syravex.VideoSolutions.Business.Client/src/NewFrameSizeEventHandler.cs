/*
 * Declares the handler delegate for NewFrameSizeEventArgs; ComVisible false keeps it off COM.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(false)]
    public delegate void NewFrameSizeEventHandler(object sender, NewFrameSizeEventArgs e);

}
