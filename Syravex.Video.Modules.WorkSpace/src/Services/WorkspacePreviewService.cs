/*
 * Shows a floating strip of workspace thumbnails, lets the user pick one by click or Ctrl+Tab, and
 * publishes the pick through the "PreviewSeletionChange" event topic. initializeTab merges
 * incoming images with those already held, disposes the old windows and builds three top-most
 * windows: a layered host with a background bitmap, a borderless form with one PictureBox per
 * image, and an overlay that frames the selection. ShowPreview and HidePreview toggle these
 * windows together and start or stop a 500 ms timer that hides the preview once the mouse leaves
 * it. Selection, switching and positioning only have a visible effect after initializeTab has
 * built the windows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.WorkSpace.BusinessEntities;
using System.Drawing;
using Drawing = System.Drawing;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;




namespace Syravex.Video.Modules.WorkSpace.Services
{	
	/// <summary> 
	/// Implements the IWorkspacePreviewService 
	/// </summary> 
	public class WorkspacePreviewService : IWorkspacePreviewService
    {
        /// <summary>
        /// Font that frm_Paint uses both to measure and to draw each workspace title under its
        /// thumbnail.
        /// </summary>
        System.Drawing.Font font = new Drawing.Font("VAGRounded BT", 11.25F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Point, ((byte)(0)));

        #region Variables

        #region offsets
        /// <summary>
        /// Margin in pixels between the image form's left and top edges and the first thumbnail;
        /// CreateTabMenu counts it on both sides when sizing the windows.
        /// </summary>
        int m_Xoffset = 48;
        int m_Yoffset = 48;
        #endregion

        #region image properties

        /// <summary>
        /// The default layout is one row of 220x220 thumbnails, 70 pixels apart. Every rebuild
        /// overwrites m_imageInRows with the image count, so only m_rows sets the number of rows.
        /// </summary>
        int m_imageWidth = 220;
        int m_imageHegiht = 220;
        int m_imageInRows = 3;
        int m_rows = 1;
        int m_spaceInRow = 70;
        int m_spaceBetweenRows = 70;
        /// <summary>
        /// m_overlayPadding is how far the selection overlay reaches past a thumbnail on each side.
        /// m_lableOffset is the gap below the selected thumbnail at which its title is drawn,
        /// instead of the usual 1 pixel.
        /// </summary>
        int m_overlayPadding = 20;
        int m_lableOffset = 17;
        #endregion

        //value to repersent if we are inside preview button
        bool m_preivewBtnOn = false;

        //location of preview on the screen
        System.Drawing.Point m_location = Point.Empty;

        /// <summary>
        /// Layered window showing the background bitmap. It is given m_nForm, the borderless form
        /// that holds the thumbnails. Both are replaced together on each rebuild and are checked
        /// together before showing, hiding or moving.
        /// </summary>
        NGLayerdWindowHost m_host;
        NonActivableForm m_nForm;

        /// <summary>
        /// Separate top-most window that frames the selected thumbnail. It is placed in screen
        /// coordinates, so it has to be moved whenever the form moves or the selection changes.
        /// </summary>
        NGLayerdWindowHost selectedHilighted;
        int m_selectedIndex;
        /// <summary>
        /// Images currently shown, in display order. Each Tag is cast to ImageInfo, and the
        /// PictureBox at the same position on m_nForm shows the same image.
        /// </summary>
        Image[] m_images;

        WorkItem m_WorkItem;
        /// <summary>
        /// Ticks every 500 ms while the preview is shown and hides it when the mouse is away; see
        /// HidePreviewTimer_Tick.
        /// </summary>
        Timer HidePreviewTimer = new Timer();
        /// <summary>
        /// Set to true once initializeTab reaches its end, and never reset.
        /// </summary>
        bool m_isInit = false;
        #endregion

        #region props

        /// <summary>
        /// Filled in by the container; the SelectedIndex setter fires its event topic through this
        /// work item.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return m_WorkItem;
            }
            set
            {
                m_WorkItem = value;
            }
        }

        /// <summary> 
        /// Check if the preivew is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // False before the first build and after CleanOld, because m_host is null then.
                return (m_host != null && m_host.Visible);
            }
        }
        #endregion

        #region Constructor
        /// <summary> 
        /// Create an instance of the class WorkspacePreviewService
        /// </summary>
        /// <param name="workItem">
        /// The related workItem.
        /// </param>
        /// <returns> 
        /// The created instance.
        /// </returns>
        /// <remarks>
        /// This method is called by the Container to create the service.
        /// </remarks>
        [InjectionConstructor]
        public WorkspacePreviewService([ServiceDependency] WorkItem workItem)
        {
            // The timer is only configured here; ShowPreview starts it and HidePreview stops it.
            HidePreviewTimer.Interval = 500;
            HidePreviewTimer.Tick += new EventHandler(HidePreviewTimer_Tick);
        }
        #endregion

        #region IWorkspacePreviewService Members
        #region methods



        /// <summary> 
        /// Creates the tab menu.
        /// </summary>
        /// <param name="images">
        ///  The images.
        /// </param>
        public void initializeTab(Image[] images)
        {
            try
            {
                // The previous windows are closed and disposed first, because CreateTabMenu below
                // always builds new ones from the merged list.
                CleanOld();

                // When images are already held, the held Image objects are kept and only their
                // Tags are refreshed, so thumbnails swapped in by SwitchImage survive a rebuild.
                if (m_images != null)
                {
                    //if number of images increased switch part of the image with new images
                    if (images.Length > m_images.Length)
                    {
                        // Growing list: the held images keep their positions and take the Tag of
                        // the incoming image at the same index, then the last incoming image is
                        // appended. For example, 3 held and 4 passed gives the 3 old images with
                        // new tags plus the fourth incoming one.
                        List<Image> newImages = new List<Image>(m_images);
                        for (int i = 0; i < m_images.Length; i++)
                            newImages[i].Tag = images[i].Tag;


                        newImages.Add(images[images.Length - 1]);
                        m_images = newImages.ToArray();

                    }//if number of images decareased remove images (only if they are not shared admin workspace)
                    else
                    {
                        // Same or smaller count: a held image is kept, in its old order, only if
                        // an incoming image has the same WorkspaceName, and it then takes that
                        // image's Tag (the last match if several share the name). Held images
                        // without a match are dropped, and incoming images without a held match
                        // are not added.
                        List<Image> newImages = new List<Image>();
                        for (int i = 0; i < m_images.Length; i++)
                        {
                            bool isFound = false;
                            object foundTag = null;

                            foreach (Image img in images)
                            {
                                if (((ImageInfo)img.Tag).WorkspaceName == ((ImageInfo)m_images[i].Tag).WorkspaceName)
                                {
                                    isFound = true;
                                    foundTag = img.Tag;
                                }
                            }

                            if (isFound)
                            {
                                m_images[i].Tag = foundTag;
                                newImages.Add(m_images[i]);
                            }
                        }

                        m_images = newImages.ToArray();
                    }
                }
                else
                    m_images = images;


                // Rebuilds the windows from the merged list at the stored m_location.
                CreateTabMenu(m_images);
                
                m_isInit = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary> 
        /// Show the preview.
        /// </summary>
        public void ShowPreview()
        {
            try
            {
                // The host and the image form are shown together, and the timer starts so the
                // preview closes itself once the mouse leaves.
                if (m_host != null && m_nForm != null)
                {
                    m_host.Visible = true;
                    m_nForm.Visible = true;
                    HidePreviewTimer.Start();
                }

                // The overlay is shown separately because it is its own window, not a child of the
                // image form.
                if (selectedHilighted != null)
                    selectedHilighted.Visible = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        /// <summary> 
        /// Hide the preview.
        /// </summary>
        public void HidePreview()
        {
            try
            {
                // Stopping the timer means no further ticks check the mouse until ShowPreview
                // restarts it.
                HidePreviewTimer.Stop();

                if (m_host != null && m_nForm != null)
                {
                    m_host.Visible = false;
                    m_nForm.Visible = false;
                }

                if (selectedHilighted != null)
                    selectedHilighted.Visible = false;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary> 
        /// Switch imag with the new image by index.
        /// </summary>
        /// <param name="img">
        /// The img.
        /// </param>
        /// <param name="index">
        /// The index.
        /// </param>
        public void SwitchImage(Image img, int index)
        {
            try
            {
                // The index is checked against the form's controls, whose order matches m_images
                // because CreateImageForm adds one PictureBox per image in order.
                if (m_nForm != null && index < m_nForm.Controls.Count)
                {
                    PictureBox p = m_nForm.Controls[index] as PictureBox;
                    // An image without a Tag takes the Tag of the image it replaces, so its title
                    // and workspace name stay attached for painting and selection events.
                    if (img.Tag == null)
                        img.Tag = p.Image.Tag;
                    p.Image = img;
                    m_images[index] = img;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary> 
        /// Switch imag with the new image by workspace name.
        /// </summary>
        /// <param name="img">
        /// The img.
        /// </param>
        /// <param name="worksapceName">
        /// The workspaceName.
        /// </param>
        public void SwitchImage(Image img, string worksapceName)
        {
            try
            {
                // Every position whose ImageInfo has this workspace name is replaced. The new
                // image's Tag is then set to the matched ImageInfo, overriding what the index
                // overload assigned.
                for (int i = 0; i < m_images.Length; i++)
                {
                    ImageInfo imageInfo = m_images[i].Tag as ImageInfo;
                    if (imageInfo != null && imageInfo.WorkspaceName == worksapceName)
                    {
                        SwitchImage(img, i);
                        img.Tag = imageInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region helper methods

        /// <summary> 
        /// get image of a given size.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="heghit">
        /// The heghit.
        /// </param>
        private Bitmap GetImage(Image source, int width, int heghit)
        {
            // Returns a new Bitmap of the source scaled to exactly width by heghit.
            return new Bitmap(source, width, heghit);
        }

        /// <summary> 
        /// Creates the display.
        /// </summary>
        private void CreateTabMenu(Image[] images)
        {
            try
            {
                // The row length is set to the image count, so with the default single row all
                // images sit side by side.
                m_imageInRows = images.Length;
                // Window size is the thumbnails, plus the gaps between them, plus the offset on
                // both sides. With the defaults and 3 images, width = 220*3 + 70*2 + 48*2 = 896
                // and height = 220*1 + 70*0 + 48*2 = 316.
                int width = m_imageWidth * m_imageInRows + m_spaceInRow * (m_imageInRows - 1) + m_Xoffset * 2;
                int height = m_imageHegiht * m_rows + m_spaceBetweenRows * (m_rows - 1) + m_Yoffset * 2;

                m_nForm = CreateImageForm(images, width, height);
                // Pixels in the form's back colour become transparent, so only the thumbnails and
                // titles show over the host's background bitmap.
                m_nForm.BackColor = Color.YellowGreen;
                m_nForm.TransparencyKey = Color.YellowGreen;
                m_nForm.StartPosition = FormStartPosition.Manual;
                m_nForm.Location = m_location;
                
                // The background resource is scaled to the image form's size, and both windows are
                // placed at m_location so they line up.
                m_host = new NGLayerdWindowHost(GetImage(Properties.Resources.WorkspacePreview__2_, width, height), m_nForm, 0, 0, false, false);
                m_host.TopMost = true;
                // Focus given to the host is passed on to the image form, which holds the Ctrl+Tab
                // key handler.
                m_host.GotFocus += new EventHandler(m_host_GotFocus);
                m_host.ShowInTaskbar = false;
                //set the initial form location on the screen
                m_host.StartPosition = FormStartPosition.Manual;
                m_host.Location = m_location;

                // The overlay is created last because SetSelectedOverlay needs m_nForm and its
                // picture boxes to exist.
                InitializeSelected();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void InitializeSelected()
        {
            try
            {
                //create the form that sorounds selected left
                selectedHilighted = new NGLayerdWindowHost(GetImage(Properties.Resources.overLay, ImageWidth + m_overlayPadding * 2, ImageHegiht + m_overlayPadding * 2), null, 0, 0, false, false);
                // The overlay bitmap is the thumbnail size plus the padding on each side, 220 +
                // 20*2 = 260 square by default. No child form is passed for it.
                selectedHilighted.StartPosition = FormStartPosition.Manual;
                selectedHilighted.GotFocus += new EventHandler(m_host_GotFocus);
                // Places the overlay over the current selection, falling back to the first
                // thumbnail if the index is out of range.
                SetSelectedOverlay();
                selectedHilighted.TopMost = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        
        void m_host_GotFocus(object sender, EventArgs e)
        {
            if(m_nForm!=null)
                m_nForm.Focus();
        }

        /// <summary>
        /// Builds the borderless, top-most thumbnail form at the full parent size. Picture boxes
        /// are laid out left to right from the offsets, and each further row of m_rows moves down.
        /// </summary>
        private NonActivableForm CreateImageForm(Image[] images, int parentWidth, int parentHeight)
        {
            NonActivableForm frm = new NonActivableForm();
            int width = parentWidth;
            int height = parentHeight;

            frm.Size = new Size(width, height);
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowInTaskbar = false;
            frm.TopMost = true;

            int X = m_Xoffset;
            int Y = m_Yoffset;

            PictureBox pb;

            for (int row = 0; row < m_rows; row++)
            {
                for (int imageIndex = 0; imageIndex < m_imageInRows; imageIndex++)
                {
                    pb = new PictureBox();
                    pb.Location = new Point(X, Y);
                    pb.Click += new EventHandler(pb_Click);
                    // The Tag holds the image's flat index, so pb_Click can turn a click straight
                    // into SelectedIndex. For example, the third image of the first row gets 0*3 +
                    // 2 = 2.
                    pb.Image = images[row * m_imageInRows + imageIndex];
                    pb.Tag = row * m_imageInRows + imageIndex;
                    // Each image is stretched to the thumbnail size, whatever its own dimensions.
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                    pb.Size = new Size(m_imageWidth, m_imageHegiht);
                    frm.Controls.Add(pb);

                    // The next thumbnail starts one image width plus one gap to the right: 48,
                    // 338, 628 with the defaults.
                    X += m_imageWidth + m_spaceInRow;

                }

                X = m_Xoffset;
                Y += m_imageHegiht + m_spaceBetweenRows;
            }

            // Titles are painted on the form itself and Ctrl+Tab is handled here, which is why
            // focus on the host or overlay is redirected to this form.
            frm.Paint += new PaintEventHandler(frm_Paint);
            frm.KeyDown += new KeyEventHandler(frm_KeyDown);
            return frm;
        }

        void frm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the exact Ctrl+Tab combination advances; the SelectedIndex setter wraps past
            // the last image back to 0.
            if(e.KeyData == (Keys.Control | Keys.Tab))
                SelectedIndex++;
        }

        void pb_Click(object sender, EventArgs e)
        {
            try
            {
                Control pb = sender as Control;
                // The sender's Tag is the index stored by CreateImageForm.
                SelectedIndex = (int)pb.Tag;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

            }
        }

        /// <summary>
        /// Moves the overlay to frame the selected picture box: the box's client position minus the
        /// padding, converted to screen coordinates through m_nForm. A box at (48,48) with padding
        /// 20 puts the overlay's corner at form point (28,28).
        /// </summary>
        private void SetSelectedOverlay()
        {
            try
            {
                if (m_nForm != null && selectedHilighted != null)
                {
                    // An index past the current controls, such as after a rebuild with fewer
                    // images, resets to the first thumbnail.
                    if (m_selectedIndex >= m_nForm.Controls.Count)
                        m_selectedIndex = 0;

                    Control ctrl = m_nForm.Controls[m_selectedIndex];
                    System.Drawing.Point p = new System.Drawing.Point(ctrl.Location.X - m_overlayPadding, ctrl.Location.Y - m_overlayPadding);
                    selectedHilighted.Location = m_nForm.PointToScreen(p);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }


        /// <summary>
        /// Draws each image's ImageInfo.Title in white, centred under its thumbnail. The selected
        /// title is drawn LableOffset pixels below the image instead of 1. Images with a null Tag
        /// get no title.
        /// </summary>
        void frm_Paint(object sender, PaintEventArgs e)
        {
            Form frm = sender as Form;
            if (frm != null)
            {
                if (m_selectedIndex >= frm.Controls.Count)
                    m_selectedIndex = 0;

                for (int i = 0; i < frm.Controls.Count; i++)
                {
                    PictureBox ctrl = frm.Controls[i] as PictureBox;

                    if (ctrl.Image.Tag != null)
                    {
                        string title = ((ImageInfo)ctrl.Image.Tag).Title;
                        SizeF sizef = e.Graphics.MeasureString(title, font);
                        int X, heightOffset = 1;
                        // Centring is the thumbnail's left edge plus half the image width minus
                        // half the text width. A box at x=48 with a 60-pixel-wide title gives 48 +
                        // 110 - 30 = 128.
                        X = (int)(ctrl.Location.X + ImageWidth / 2 - sizef.Width / 2);

                        if (i == m_selectedIndex)
                            heightOffset = LableOffset;

                        e.Graphics.DrawString(title, font, Brushes.White, X, ctrl.Location.Y + ImageHegiht + heightOffset);
                    }
                }
            }
        }

        void HidePreviewTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (m_host == null)
                    HidePreviewTimer.Stop();

                // The preview hides only when the preview-button flag is off, Ctrl is not held and
                // the cursor is outside the host's bounds, so holding Ctrl keeps it open while
                // cycling with Ctrl+Tab.
                if (!m_preivewBtnOn && Control.ModifierKeys != Keys.Control)
                    if (!m_host.DesktopBounds.Contains(Cursor.Position))
                    {
                        // HidePreview is marshalled to the host's thread when the tick runs on a
                        // different thread.
                        if (m_host.InvokeRequired)
                            m_host.Invoke(new MethodInvoker(() => HidePreview()));
                        else
                            HidePreview();
                    }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Closes, disposes and nulls the image form, the host and the overlay, so the null checks
        /// elsewhere treat the preview as not built.
        /// </summary>
        private void CleanOld()
        {
            try
            {
                if (m_nForm != null)
                {
                    m_nForm.Close();
                    m_nForm.Dispose();
                    m_nForm = null;
                }

                if (m_host != null)
                {
                    m_host.Close();
                    m_host.Dispose();
                    m_host = null;
                }

                if (selectedHilighted != null)
                {
                    selectedHilighted.Close();
                    selectedHilighted.Dispose();
                    selectedHilighted = null;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion
        #endregion

        #region props
        /// <summary>
        /// Get and set the X offset of the first image in relation to form border.
        /// </summary>
        public int XOffset
        {
            get
            {
                return m_Xoffset;
            }
            set
            {
                m_Xoffset = value;
            }
        }

        /// <summary>
        /// Get and set the Y offset of the first image in relation to form border.
        /// </summary>
        public int YOffset
        {
            get
            {
                return m_Yoffset;
            }
            set
            {
                m_Yoffset = value;
            }
        }

        /// <summary>
        /// Get and set the image width.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return m_imageWidth;
            }
            set
            {
                m_imageWidth = value;
            }
        }

        /// <summary>
        /// Get and set the image heghit.
        /// </summary>
        public int ImageHegiht
        {
            get
            {
                return m_imageHegiht;
            }
            set
            {
                m_imageHegiht = value;
            }
        }

        /// <summary>
        /// Get and set the number of images in row.
        /// </summary>
        public int ImageInRows
        {
            get
            {
                return m_imageInRows;
            }
            set
            {
                m_imageInRows = value;
            }
        }

        /// <summary>
        /// Get and set the total rows of images.
        /// </summary>
        public int Rows
        {
            get
            {
                return m_rows;
            }
            set
            {
                m_rows = value;
            }
        }

        /// <summary>
        /// Get and set the distance betwwen in images.
        /// </summary>
        public int SpaceInRow
        {
            get
            {
                return m_spaceInRow;
            }
            set
            {
                m_spaceInRow = value;
            }
        }

        /// <summary>
        /// Get and set the distance betwwen rows.
        /// </summary>
        public int SpaceBetweenRows
        {
            get
            {
                return m_spaceBetweenRows;
            }
            set
            {
                m_spaceBetweenRows = value;
            }
        }

        /// <summary>
        /// Get and set the selected tab by index. 
        /// Fires PreviewSeletionChange event (tab Workspace)
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return m_selectedIndex;
            }
            set
            {
                try
                {
                    // Setting the current value does nothing, so the event does not fire again for
                    // the same selection.
                    if (m_selectedIndex != value)
                    {
                        // Values at or past the image count wrap to 0, which makes SelectNext and
                        // Ctrl+Tab cycle. With 3 images, 2 + 1 = 3 becomes 0.
                        if (value >= m_images.Length)
                            value = 0;

                        // After the windows are updated, the selection is published on the global
                        // "PreviewSeletionChange" topic with the image's Tag as the argument.
                        m_selectedIndex = value;

                        // The overlay is moved and the form repainted so the selected title moves
                        // down to its LableOffset.
                        if (m_nForm != null)
                        {
                            SetSelectedOverlay();

                            m_nForm.Invalidate();
                        }

                        //fire event
                        if (m_images != null && m_selectedIndex < m_images.Length)
                            WorkItem.EventTopics["PreviewSeletionChange"].Fire(this, new EventArgs<object>(m_images[m_selectedIndex].Tag), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Get and set the padding of selected image from the border.
        /// </summary>
        public int OverlayPadding
        {
            get
            {
                return m_overlayPadding;
            }
            set
            {
                m_overlayPadding = value;
            }
        }

        /// <summary>
        /// Get and set the lable offset when a tab is selected.
        /// </summary>
        public int LableOffset
        {
            get
            {
                return m_lableOffset;
            }
            set
            {
                m_lableOffset = value;
            }
        }

        /// <summary>
        /// Get and set PreivewBtnOn value enabling/disabling the preview mouse tracking.
        /// </summary>
        public bool PreivewBtnOn
        {
            get
            {
                return m_preivewBtnOn;
            }
            set
            {
                m_preivewBtnOn = value;
            }
        }

        /// <summary>
        /// Get preview initalize status.
        /// </summary>
        public bool IsInitialize
        {
            get
            {
                return m_isInit;
            }
        }


        /// <summary>
        /// Returns the held array field, in display order.
        /// </summary>
        public Image[] Images
        {
            get
            {
                return m_images;
            }
        }

        /// <summary>
        /// Get the current location.
        /// </summary>
        public System.Drawing.Point Location
        {
            get
            {
                return m_location;
            }
            set
            {
                try
                {
                    // The location is stored and applied only when the windows exist. Otherwise
                    // the value is dropped, and the next build uses the previous m_location.
                    if (m_host != null && m_nForm != null)
                    {
                        m_location = value;
                        m_host.Location = value;
                        m_nForm.Location = value;

                        // The overlay is moved as well, because its position is in screen
                        // coordinates and does not follow the form.
                        if (selectedHilighted != null)
                            SetSelectedOverlay();
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Places the preview relative to a point: either centred on it, or with the point 18
        /// pixels from the left and 5 pixels above the bottom. With an 896x316 host and point
        /// (1000,500), centring gives (552,342); otherwise the result is (982,189).
        /// </summary>
        public void SetLocation(System.Drawing.Point newPoint, bool Center)
        {
            try
            {
                if (m_host != null && m_nForm != null)
                {
                    int offsetX;
                    int offsetY;

                    if (Center)
                    {
                        offsetX = m_host.Width / 2;
                        offsetY = m_host.Height / 2;
                    }
                    else
                    {
                        offsetX = 18;
                        offsetY = m_host.Height - 5;
                    }

                    System.Drawing.Point p = new System.Drawing.Point(newPoint.X - offsetX, newPoint.Y - offsetY);
                    Location = p;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        public void SetSelected(int index)
        {
            SelectedIndex = index;
        }

        /// <summary>
        /// Selects the first image whose ImageInfo has this workspace name; if none matches, the
        /// selection stays unchanged.
        /// </summary>
        public void SetSelected(string workspaceName)
        {

            try
            {
                for (int i = 0; i < m_images.Length; i++)
                {
                    ImageInfo imageInfo = m_images[i].Tag as ImageInfo;
                    if (imageInfo != null && imageInfo.WorkspaceName == workspaceName)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Advances by one through the SelectedIndex setter, which wraps to 0 after the last image.
        /// </summary>
        public void SelectNext()
        {
            SelectedIndex = SelectedIndex + 1;
        }
    }
}
