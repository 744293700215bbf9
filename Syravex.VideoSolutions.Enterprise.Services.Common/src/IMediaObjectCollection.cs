/*
 * An ICollection of IMediaObject items with list-style add, insert, remove, contains, index-of and
 * indexer members, plus read-only CamId, StartTime, TimeLength, Context and XmlValue properties.
 */
using System;
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface IMediaObjectCollection : ICollection
    {
        int          Add       ( IMediaObject mediaObject );
        void         Insert    ( int index, IMediaObject mediaObject );
        void         Remove    ( IMediaObject mediaObject );
        void         RemoveAt  ( int index );
        void         Clear     ();
        bool         Contains  ( IMediaObject mediaObject );
        int          IndexOf   ( IMediaObject mediaObject );

        IMediaObject this[int index] { get; set; }
        string     XmlValue    { get; }
        int          CamId { get; }
        DateTime     StartTime { get; }
        TimeSpan     TimeLength { get; }
        object       Context { get; }
    }
}
