namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A list box whose items are drawn with an image of <see cref="ImageList"/> before their
    /// text; each item's image index is given when it is added.
    /// </summary>
    public class NGImageListBox : ListBox
    {
        private readonly Dictionary<object, int> m_ImageIndexes = new Dictionary<object, int>();

        /// <summary>
        /// The images the items are drawn with.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// Adds an item drawn with the image at imageIndex of <see cref="ImageList"/>.
        /// </summary>
        public void AddItem(object item, int imageIndex)
        {
            m_ImageIndexes[item] = imageIndex;
            Items.Add(item);
        }

        /// <summary>
        /// Removes an item.
        /// </summary>
        public void RemoveItem(object item)
        {
            m_ImageIndexes.Remove(item);
            Items.Remove(item);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                int left = e.Bounds.Left;
                int imageIndex;
                if (ImageList != null && m_ImageIndexes.TryGetValue(item, out imageIndex) && imageIndex >= 0 && imageIndex < ImageList.Images.Count)
                {
                    e.Graphics.DrawImage(ImageList.Images[imageIndex], left, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                    left += e.Bounds.Height + 2;
                }
                TextRenderer.DrawText(e.Graphics, GetItemText(item), Font, new Point(left, e.Bounds.Top), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
