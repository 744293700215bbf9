/*
 * Exposes a single RTSP address as a media stream. Urls returns that address as the only entry,
 * and each instance gets its own random resource id. Clip lists are not supported, and the virtual
 * BeginOpen and EndOpen do nothing unless a subclass overrides them.
 */
using System;
namespace Syravex.MelroVex.Media
{
    public class RtspStreamInfo : Syravex.VideoSolutions.Media.Common.IMediaStreamInfo
    {
        private string RtspUrl { get; set; }

        public RtspStreamInfo(string _rtspUrl)
        {
            RtspUrl = _rtspUrl;
        }
        public string Name
        {
            get {
                return "";
            }
        }
        private string m_resourceId = System.Guid.NewGuid().ToString();
        public string ResourceId
        {
            get { return m_resourceId; }
        }
        public string GetClipList(DateTime startTime, DateTime endTime)
        {
            throw new NotSupportedException();
        }
        public virtual IAsyncResult BeginOpen(AsyncCallback callback, object obj)
        {

            return null;
        }


        public virtual void EndOpen(IAsyncResult ar)
        {
        }
        public Uri[] Urls
        {
            // A new Uri is built on each access, so an address that is not a valid URI throws
            // UriFormatException here rather than in the constructor.
            get { return new Uri[] { new Uri(RtspUrl) }; }
        }


    }
}
