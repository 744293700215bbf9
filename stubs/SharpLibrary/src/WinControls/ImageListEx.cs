// Stand-in for SharpLibrary (.WinControls, .General, .Menus, .Win32, .Base), written from its
// callers in 019 (ExtendedTabWorkSpace, PTZButton, ToggleToolStripButton,
// ExtendedToolStripImageButton, ExtendedToolBarStrip, the ExtendedComboBox adapters). Built on
// WinForms; only the members those callers use.
// This file: ImageListEx, an image strip of equally sized frames that buttons and tabs draw from
// by index, and that tells its users when its images, frame size or transparent colour change.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SharpLibrary.WinControls
{
    /// <summary>
    /// Which property of an <see cref="ImageListEx"/> changed.
    /// </summary>
    public enum ImageListExProperty
    {
        /// <summary>An image was added, removed or replaced.</summary>
        Images,
        /// <summary>The frame size changed.</summary>
        ImageSize,
        /// <summary>The transparent colour changed.</summary>
        TransparentColor,
    }

    /// <summary>
    /// Handles a property change of an <see cref="ImageListEx"/>.
    /// </summary>
    public delegate void ImageListExPropertyChangedHandler(ImageListEx imageList, ImageListExProperty property);

    /// <summary>
    /// A list of images drawn as frames of one size.
    /// </summary>
    public class ImageListEx : Component
    {
        private readonly ImageCollection m_Images;
        private Size m_ImageSize = new Size(16, 16);
        private Color m_TransparentColor = Color.Empty;

        /// <summary>
        /// Raised when the images, the frame size or the transparent colour change.
        /// </summary>
        public event ImageListExPropertyChangedHandler PropertyChange;

        /// <summary>
        /// Creates an empty list with 16×16 frames.
        /// </summary>
        public ImageListEx()
        {
            m_Images = new ImageCollection(this);
        }

        /// <summary>
        /// Creates a list holding the images of a WinForms image list, at its image size.
        /// </summary>
        public ImageListEx(ImageList imageList)
            : this()
        {
            if (imageList != null)
            {
                m_ImageSize = imageList.ImageSize;
                foreach (Image image in imageList.Images)
                {
                    m_Images.Add(image);
                }
            }
        }

        /// <summary>
        /// Gets the images; each is one frame.
        /// </summary>
        public ImageCollection Images
        {
            get { return m_Images; }
        }

        /// <summary>
        /// Gets the number of images.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get { return m_Images.Count; }
        }

        /// <summary>
        /// Gets or sets the size every frame is drawn at.
        /// </summary>
        public Size ImageSize
        {
            get { return m_ImageSize; }
            set
            {
                if (m_ImageSize != value)
                {
                    m_ImageSize = value;
                    OnPropertyChange(ImageListExProperty.ImageSize);
                }
            }
        }

        /// <summary>
        /// Gets or sets the colour drawn as transparent; <see cref="Color.Empty"/> for none.
        /// </summary>
        public Color TransparentColor
        {
            get { return m_TransparentColor; }
            set
            {
                if (m_TransparentColor != value)
                {
                    m_TransparentColor = value;
                    OnPropertyChange(ImageListExProperty.TransparentColor);
                }
            }
        }

        /// <summary>
        /// Draws one frame at the given point, at <see cref="ImageSize"/>, leaving out the
        /// transparent colour.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">There is no image at <paramref name="index"/>.</exception>
        public void DrawImage(Graphics g, int x, int y, int index)
        {
            Image image = m_Images[index];
            Rectangle target = new Rectangle(x, y, m_ImageSize.Width, m_ImageSize.Height);
            if (m_TransparentColor == Color.Empty)
            {
                g.DrawImage(image, target);
                return;
            }
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorKey(m_TransparentColor, m_TransparentColor);
                g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// Raises <see cref="PropertyChange"/>.
        /// </summary>
        protected virtual void OnPropertyChange(ImageListExProperty property)
        {
            ImageListExPropertyChangedHandler handler = PropertyChange;
            if (handler != null)
            {
                handler(this, property);
            }
        }

        /// <summary>
        /// The images of an <see cref="ImageListEx"/>; every change is reported by the owner.
        /// </summary>
        public class ImageCollection : Collection<Image>
        {
            private readonly ImageListEx m_Owner;

            internal ImageCollection(ImageListEx owner)
            {
                m_Owner = owner;
            }

            /// <summary>
            /// Adds an image and returns its index.
            /// </summary>
            public new int Add(Image image)
            {
                base.Add(image);
                return Count - 1;
            }

            /// <summary>
            /// Adds images in order.
            /// </summary>
            public void AddRange(Image[] images)
            {
                foreach (Image image in images)
                {
                    base.Add(image);
                }
            }

            /// <inheritdoc />
            protected override void InsertItem(int index, Image item)
            {
                base.InsertItem(index, item);
                m_Owner.OnPropertyChange(ImageListExProperty.Images);
            }

            /// <inheritdoc />
            protected override void SetItem(int index, Image item)
            {
                base.SetItem(index, item);
                m_Owner.OnPropertyChange(ImageListExProperty.Images);
            }

            /// <inheritdoc />
            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                m_Owner.OnPropertyChange(ImageListExProperty.Images);
            }

            /// <inheritdoc />
            protected override void ClearItems()
            {
                base.ClearItems();
                m_Owner.OnPropertyChange(ImageListExProperty.Images);
            }
        }
    }
}
