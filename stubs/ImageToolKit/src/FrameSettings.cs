// The keys of the image toolkit's settings file, as the client's ImageToolKit module (003) writes
// them: one [IMAGE_DATA_SECTION] with FrameSize, FileLocation, AllowFileDialog, FileDialogPath,
// CameraName and TimeStamp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Syravex.Stubs.ImageToolKit
{
    /// <summary>The frame and its description, read from the settings file 003 hands the editor.</summary>
    internal class FrameSettings
    {
        private const string Section = "IMAGE_DATA_SECTION";

        /// <summary>The byte length of the saved frame's file.</summary>
        public long FrameSize { get; private set; }

        /// <summary>The saved frame's file (temp&lt;n&gt;.img: an encoded picture).</summary>
        public string FileLocation { get; private set; }

        /// <summary>Whether the frame may be saved under another name.</summary>
        public bool AllowFileDialog { get; private set; }

        /// <summary>The folder the save dialog opens in.</summary>
        public string FileDialogPath { get; private set; }

        /// <summary>The camera's name (without spaces or special characters).</summary>
        public string CameraName { get; private set; }

        /// <summary>The frame's time, as the client shows it.</summary>
        public string TimeStamp { get; private set; }

        /// <summary>Reads the keys of IMAGE_DATA_SECTION from the settings file <paramref name="iniPath"/>.</summary>
        public static FrameSettings Read(string iniPath)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(iniPath, Encoding.Default))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (inSection && equals > 0)
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }

            long size;
            bool allow;
            FrameSettings settings = new FrameSettings();
            settings.FrameSize = long.TryParse(Value(values, "FrameSize"), out size) ? size : 0;
            settings.FileLocation = Value(values, "FileLocation");
            settings.AllowFileDialog = bool.TryParse(Value(values, "AllowFileDialog"), out allow) && allow;
            settings.FileDialogPath = Value(values, "FileDialogPath");
            settings.CameraName = Value(values, "CameraName");
            settings.TimeStamp = Value(values, "TimeStamp");
            return settings;
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
