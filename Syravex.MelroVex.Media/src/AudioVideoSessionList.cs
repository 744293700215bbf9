/*
 * Describes a recording session as an XML-serializable record: its time range, name, camera,
 * quality and lists of audio and video clips. A session can round-trip through XML or
 * base64-encoded UTF-8 XML, both using one shared XmlSerializer. FromCLFile loads a session file
 * and resolves its clip entries against the file's folder, turning each folder entry into the AVI
 * files it holds. GetClipList passes the clips and a time range to ClipListStreamInfo, which
 * builds the MediaData XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Media.Common;

namespace Syravex.MelroVex.Media
{
	/// <summary>
	/// Marked serializable so a whole set of sessions can be serialized like a single one.
	/// </summary>
	[Serializable()]
	public class AudioVideoSessionList : List<AudioVideoSession>
	{
	}

	[Serializable()]
	public class AudioVideoSession
	{
        public string SessionFileName { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        /// Each new session gets a fresh Id; when XML is deserialized, an Id present in the XML
        /// replaces this one.
        /// </summary>
        public AudioVideoSession()
        {
            Id = System.Guid.NewGuid();
        }

        public DateTime? StartTime { get; set; }
        
        public DateTime? EndTime { get; set; }

        public string Name { get; set; }

        public string CameraResourceId { get; set; }
        
        public List<MediaContentClipInfo> AudioClips { get; set; }

        public List<MediaContentClipInfo> VideoClips { get; set; }

        public bool UseAudio { get; set; }

        public PredefinedQualityProfiles Quality { get; set; }

        /// <summary>
        /// Both clip lists are used without null checks, so the file must contain them; the audio
        /// flag decides whether audio clips are kept and expanded or dropped.
        /// </summary>
        public static AudioVideoSession FromCLFile(string fileName, bool audio)
        {
            AudioVideoSession res = FromXml(File.ReadAllText(fileName));
            
            res.VideoClips = ExpandClipList(Path.GetDirectoryName(fileName), res.VideoClips);
            // The Id is replaced after loading so each load gives a distinct session, even when
            // the same file is read twice.
            res.Id = Guid.NewGuid();
            res.SessionFileName = fileName;
           
            if (audio == false)
            {
                // If audio has to be disabled, just empty the audio clip list. If we would do FromXml(xml, audio),
                // afterwards we would be changing audio used, but start/endtime might be incorrect.
                res.AudioClips.Clear();
            }
            else
            {
                res.AudioClips = ExpandClipList(Path.GetDirectoryName(fileName), res.AudioClips);
            }
            return res;
        }

        public string ToXml()
        {
            using (StringWriter sw = new StringWriter() )
            {
                AVSerializer.Serialize(sw, this);
                return sw.ToString();
            }
        }

        public static AudioVideoSession FromXml(string xml)
        {
            using (StringReader sr = new StringReader(xml))
            {
                return AVSerializer.Deserialize(sr) as AudioVideoSession;
            }
        }

        public string ToBase64()
        {
            string xml = ToXml();
            // UTF-8 bytes are what FromBase64 decodes, so the two methods reverse each other
            // exactly.
            byte[] xmlBinary = UTF8Encoding.UTF8.GetBytes(xml);
            return System.Convert.ToBase64String(xmlBinary);
        }

        public static AudioVideoSession FromBase64(string text)
        {
            byte[] xmlBinary = System.Convert.FromBase64String(text);
            string xml = UTF8Encoding.UTF8.GetString(xmlBinary);
            return FromXml(xml);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// StartTime.Value and EndTime.Value throw when either time is unset; the overload below
        /// takes the range from its caller instead.
        /// </summary>
        public string GetClipList(bool bVideo)
        {
            if (bVideo)
                return ClipListStreamInfo.GetClipList(true, this.VideoClips, this.StartTime.Value, this.EndTime.Value);
            else 
                return ClipListStreamInfo.GetClipList(false, this.AudioClips, this.StartTime.Value, this.EndTime.Value);
        }

        public string GetClipList(DateTime startTime, DateTime endTime, bool bVideo)
        {
            if (bVideo)
                return ClipListStreamInfo.GetClipList(true, this.VideoClips, startTime, endTime);
            else
                return ClipListStreamInfo.GetClipList(false, this.AudioClips, startTime, endTime);

        }

        /// <summary>
        /// Built once and shared; MediaContentClipInfo is registered as an extra known type for the
        /// clip lists.
        /// </summary>
        static XmlSerializer AVSerializer = new XmlSerializer(typeof(AudioVideoSession), new Type[] { typeof(MediaContentClipInfo) });

        /// <summary>
        /// Relative file names are combined with basedirectory and written back into the original
        /// clip objects. A folder entry is replaced by the AVI files directly inside it, with no
        /// recursion; any other entry is kept. The result is sorted by full path, so for entries
        /// "b.avi" and "rec" holding a.AVI and c.AVI, the order is by folder then file name, not by
        /// input order.
        /// </summary>
        private static List<MediaContentClipInfo> ExpandClipList(string basedirectory, List<MediaContentClipInfo> clips)
        {
            List<MediaContentClipInfo> newList = new List<MediaContentClipInfo>();

            foreach (MediaContentClipInfo info in clips)
            {
                string filename = info.FileName;
                if (!Path.IsPathRooted(filename))
                {
                    filename = Path.Combine(basedirectory, filename);
                    info.FileName = filename;
                }
                
                if (Directory.Exists(filename))
                {
                    string[] files = Directory.GetFiles(filename, "*.AVI");
                    foreach (string f in files)
                    {
                        FileInfo fi = new FileInfo(f);
                        newList.Add(new MediaContentClipInfo(f));
                    }
                }
                else
                {
                    newList.Add(info);
                }
            }

            // CompareTo is a culture-sensitive string comparison of the full paths.
            newList.Sort(delegate(MediaContentClipInfo first, MediaContentClipInfo second)
                {
                    return first.FileName.CompareTo(second.FileName);
                }
                );

            return newList;
        }
    }

    
}
