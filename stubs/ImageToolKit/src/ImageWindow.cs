// The stand-in editor's window: the frame named by the settings file, its camera and time in the
// title, and File > Save As when the settings allow the file dialog.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Syravex.Stubs.ImageToolKit
{
    /// <summary>Shows the saved frame of a camera.</summary>
    internal class ImageWindow : Form
    {
        private readonly FrameSettings m_Settings;
        private readonly Image m_Frame;

        /// <summary>Loads the frame <paramref name="settings"/> names and lays out the window around it.</summary>
        public ImageWindow(FrameSettings settings)
        {
            m_Settings = settings;
            // The frame is read through a stream: the path is the one the client wrote the file
            // under, and the file is not kept open (the client takes the next name while it is).
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(settings.FileLocation)))
            {
                m_Frame = new Bitmap(Image.FromStream(stream));
            }

            Text = string.Format("Image Toolkit - {0} {1}", settings.CameraName, settings.TimeStamp).Trim();

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            ToolStripMenuItem saveAs = new ToolStripMenuItem("Save &As...", null, OnSaveAs);
            saveAs.Enabled = settings.AllowFileDialog;
            file.DropDownItems.Add(saveAs);
            file.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, delegate { Close(); }));
            menu.Items.Add(file);

            PictureBox picture = new PictureBox();
            picture.Name = "pictureBoxFrame";
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Image = m_Frame;

            StatusStrip status = new StatusStrip();
            status.Items.Add(new ToolStripStatusLabel(string.Format("{0} x {1}, {2} bytes: {3}", m_Frame.Width, m_Frame.Height, settings.FrameSize, settings.FileLocation)));

            Controls.Add(picture);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new Size(Math.Max(320, m_Frame.Width), Math.Max(240, m_Frame.Height) + menu.PreferredSize.Height + status.PreferredSize.Height);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void OnSaveAs(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = m_Settings.FileDialogPath;
                dialog.FileName = m_Settings.CameraName + ".jpg";
                dialog.Filter = "JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                ImageFormat format = dialog.FilterIndex == 2 ? ImageFormat.Bmp : dialog.FilterIndex == 3 ? ImageFormat.Png : ImageFormat.Jpeg;
                m_Frame.Save(dialog.FileName, format);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Frame.Dispose();
            base.Dispose(disposing);
        }
    }
}
