using System;

namespace Syravex.MelroVex.Media
{
    /// <summary>
    /// A blocking query for the addresses a stream is played from; AsyncHelper runs it on the
    /// thread pool.
    /// </summary>
    public delegate Uri[] SyncQueryUrl();
}
