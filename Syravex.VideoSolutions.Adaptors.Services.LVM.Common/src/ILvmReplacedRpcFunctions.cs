using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    /// <summary>
    /// The functions the LVM programs once reached over RPC, now served by the COM class
    /// <see cref="LVMReplacedRpcFunctions"/>: the site's database setting and names, event
    /// interfaces, image conversion and the recorded clips of a source.
    /// </summary>
    [ComVisible(true)]
    [Guid("0b3c7a2e-5d41-4f8e-9a66-2c1e8d7f4b90")]
    public interface ILvmReplacedRpcFunctions
    {
        /// <summary>The site's database connection setting; empty when it cannot be read.</summary>
        string GetODBCConnectionString();

        /// <summary>The multi-site name of the main site; empty when there is no master site.</summary>
        string GetMainSiteMultiSitesName();

        /// <summary>An implementation of the event interface <paramref name="interfaceId"/> whose calls are published as <paramref name="provider"/>.</summary>
        object ImplementInterface(Guid interfaceId, string provider);

        /// <summary>The image re-encoded as a bitmap.</summary>
        byte[] ConvertImageToBitmap(byte[] _originalImage);

        /// <summary>The recorders holding media of the source between the two times (Unix seconds).</summary>
        void FindOnlineClips(int SourceId, long UtcStart, long UtcEnd, out int[] RecorderList);

        /// <summary>The clip list of one recorder for the source between the two times (Unix seconds).</summary>
        string GetClipList(int RecorderId, int SourceId, long UtcStart, long UtcEnd, bool updateLastAccess);

        /// <summary>The encrypted clip list of the source between the two times (Unix seconds), from the content manager.</summary>
        string GetClipListFromContentManager(int sourceId, long utcStart, long utcEnd);
    }
}
