using System;
using System.IO;
using System.Text;

namespace Syravex.Logging.Appender
{
    /// <summary>
    /// Writes events to a file. A relative path is taken from the program's folder.
    /// </summary>
    public class FileAppender : AppenderSkeleton
    {
        private string m_fullPath;

        /// <summary>Appends by default.</summary>
        public FileAppender()
        {
            AppendToFile = true;
            Encoding = Encoding.UTF8;
        }

        /// <summary>The file path as set.</summary>
        public string File { get; set; }

        /// <summary>False empties the file when options are activated.</summary>
        public bool AppendToFile { get; set; }

        /// <summary>Encoding of the written text.</summary>
        public Encoding Encoding { get; set; }

        /// <summary>The full path written to.</summary>
        protected string FullPath
        {
            get
            {
                if (m_fullPath == null) m_fullPath = ResolvePath(File);
                return m_fullPath;
            }
        }

        /// <summary>
        /// Resolves the path against the program's folder, creates the folder and, when
        /// <see cref="AppendToFile"/> is false, empties the file.
        /// </summary>
        public override void ActivateOptions()
        {
            base.ActivateOptions();
            m_fullPath = ResolvePath(File);
            string directory = Path.GetDirectoryName(m_fullPath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            if (!AppendToFile && System.IO.File.Exists(m_fullPath))
                System.IO.File.WriteAllText(m_fullPath, string.Empty);
        }

        private static string ResolvePath(string file)
        {
            if (string.IsNullOrEmpty(file)) throw new InvalidOperationException("The appender has no file.");
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }

        /// <summary>Appends the text to the file, opening it for this write only.</summary>
        protected override void Append(string renderedEvent)
        {
            string path = FullPath;
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
            using (FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                byte[] bytes = (Encoding ?? Encoding.UTF8).GetBytes(renderedEvent);
                stream.Write(bytes, 0, bytes.Length);
            }
            AfterAppend(path);
        }

        /// <summary>Called after each write with the written path.</summary>
        protected virtual void AfterAppend(string path)
        {
        }
    }

    /// <summary>
    /// A <see cref="FileAppender"/> that starts a new file when the current one passes
    /// <see cref="MaxFileSize"/>: file becomes file.1, file.1 becomes file.2, and so on up to
    /// <see cref="MaxSizeRollBackups"/>; older ones are deleted.
    /// </summary>
    public class RollingFileAppender : FileAppender
    {
        /// <summary>When files roll.</summary>
        public enum RollingMode
        {
            /// <summary>Roll when the appender is activated.</summary>
            Once,
            /// <summary>Roll by size.</summary>
            Size,
            /// <summary>Roll by date (rolls by size here as well).</summary>
            Date,
            /// <summary>Roll by date and size.</summary>
            Composite
        }

        /// <summary>Rolls by size, 10 MB, one backup.</summary>
        public RollingFileAppender()
        {
            MaxFileSize = 10 * 1024 * 1024;
            MaxSizeRollBackups = 1;
            RollingStyle = RollingMode.Size;
            StaticLogFileName = true;
        }

        /// <summary>Size in bytes past which the file rolls.</summary>
        public long MaxFileSize { get; set; }

        /// <summary>How many rolled files are kept.</summary>
        public int MaxSizeRollBackups { get; set; }

        /// <summary>The rolling style.</summary>
        public RollingMode RollingStyle { get; set; }

        /// <summary>True: the current file always has the configured name.</summary>
        public bool StaticLogFileName { get; set; }

        /// <summary>Kept with the other settings so a copy of this appender carries it.</summary>
        public bool Persist { get; set; }

        /// <summary>Activates the options; the Once style rolls the existing file now.</summary>
        public override void ActivateOptions()
        {
            base.ActivateOptions();
            if (RollingStyle == RollingMode.Once && System.IO.File.Exists(FullPath) && new FileInfo(FullPath).Length > 0)
                Roll(FullPath);
        }

        /// <summary>Rolls the file once it has grown past <see cref="MaxFileSize"/>.</summary>
        protected override void AfterAppend(string path)
        {
            if (RollingStyle != RollingMode.Once && MaxFileSize > 0 && new FileInfo(path).Length > MaxFileSize)
                Roll(path);
        }

        private void Roll(string path)
        {
            if (MaxSizeRollBackups <= 0)
            {
                System.IO.File.Delete(path);
                return;
            }

            string oldest = path + "." + MaxSizeRollBackups;
            if (System.IO.File.Exists(oldest)) System.IO.File.Delete(oldest);
            for (int i = MaxSizeRollBackups - 1; i >= 1; i--)
            {
                string from = path + "." + i;
                if (System.IO.File.Exists(from)) System.IO.File.Move(from, path + "." + (i + 1));
            }
            System.IO.File.Move(path, path + ".1");
        }
    }
}
