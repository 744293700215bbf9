// Stand-in for the image toolkit editor that the client's ImageToolKit module (003) starts with
// the settings file it wrote beside the client's exe: shows the saved frame in a window. The
// editor's own tools (adjusting, annotating, printing the still) are not rebuilt.
using System;
using System.Windows.Forms;

namespace Syravex.Stubs.ImageToolKit
{
    internal static class Program
    {
        /// <summary>Argument: the settings file (temp&lt;n&gt;.ini) whose IMAGE_DATA_SECTION names the frame.</summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: ImageToolKit_en.exe <settings file (.ini)>");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new ImageWindow(FrameSettings.Read(args[0])));
            return 0;
        }
    }
}
