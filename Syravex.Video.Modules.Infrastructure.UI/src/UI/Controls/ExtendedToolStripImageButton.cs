/*
 * A tool strip button that paints itself from an image list, choosing one image for each visual
 * state. Mouse, enable and disable events set a private draw state and invalidate, and OnPaint
 * then draws the image whose index is the matching DrawState value, or an outline when there are
 * no images. When shaping is on and images exist, SetButtonRegion lays every image side by side in
 * one bitmap, derives a region from the pixels that are not the transparent color, and resizes the
 * button to one image. Changes to the image list or the shaping flag raise PropertyChange and
 * repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using SharpLibrary.WinControls;
using SharpLibrary.General;
using SharpLibrary.Win32;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
	#region ExtendedToolStripImageButton

	[ToolStripItemDesignerAvailability(
		ToolStripItemDesignerAvailability.ToolStrip |
		ToolStripItemDesignerAvailability.StatusStrip)]
	public class ExtendedToolStripImageButton : ToolStripButton
	{
		#region Enumerations/Delegates

		/// <summary>
		/// Tells PropertyChange subscribers which property changed.
		/// </summary>
		public enum ExtendedToolStripImageButtonProperty
		{
			ImageList,
			UseWindowRegion,
		}

		public delegate void ExtendedToolStripImageButtonPropertyChangeEventHandler(ExtendedToolStripImageButton tb, ExtendedToolStripImageButtonProperty property);

		#endregion

		#region Events

		[Category("Events"), Description("Raised when a ShapeButtonProperty changes")]
		public event ExtendedToolStripImageButtonPropertyChangeEventHandler PropertyChange;

		#endregion

		#region Fields

		/// <summary>
		/// Chooses which image OnPaint draws; Normal is drawState's default value, so a new button
		/// paints as Normal until an event changes it.
		/// </summary>
		private enum ButtonStates
		{
			Normal = 0,
			Hover = 1,
			Pressed = 2,
			Disable = 3
		}

		/// <summary>
		/// GDI region handle built by SetButtonRegion and released in Dispose.
		/// </summary>
		private IntPtr hRegion = IntPtr.Zero;
		private bool useWindowRegion = true;
		private ButtonStates drawState;

		/// <summary>
		/// m_Images is what Images returns; imageList wraps it in an ImageListEx and is what
		/// drawing and region code read, staying null until Images is set.
		/// </summary>
		private ImageList m_Images;
		private ImageListEx imageList;
		/// <summary>
		/// Set once a region has been built, so OnVisibleChanged builds it at most once.
		/// </summary>
		private bool imageListInitalized;        
		private bool isPressed = false;
		#endregion
        
		#region Constructor

		public ExtendedToolStripImageButton()
		{
            m_Images = new ImageList();
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// With no images it draws an outline one pixel smaller than Bounds so the right and bottom
		/// edges fit. Otherwise the state picks the image index, e.g. Hover draws index
		/// (int)DrawState.Hover. The default branch draws nothing.
		/// </summary>
		private void DrawButtonState(Graphics g)
		{
			Rectangle bounds = this.Bounds;
			if(imageList==null || imageList.Count==0)
			{
				g.DrawRectangle(SystemPens.MenuText, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
				return;
			}

			DrawState state = default(DrawState);
			switch (this.drawState)
			{
				default: return;
				case ButtonStates.Disable:
					state = DrawState.Disabled;
					this.imageList.DrawImage(g, 0, 0, (int)state);
					break;
				case ButtonStates.Normal:
					state = DrawState.Normal;
					this.imageList.DrawImage(g, 0, 0, (int)state);
					break;
                case ButtonStates.Pressed:
					state = DrawState.Pressed;
					this.imageList.DrawImage(g, 0, 0, (int)state);
					break;
				case ButtonStates.Hover:
					state = DrawState.Hover;
					this.imageList.DrawImage(g, 0, 0, (int)state);
					break;
			}
		}

		/// <summary>
		/// Returns at once when shaping is off. A list with images but no transparent color has
		/// nothing to cut away, so the button is only resized to one image.
		/// </summary>
		private void SetButtonRegion()
		{
			if (!this.useWindowRegion)
			{
				return;
			}

			if (imageList!=null && imageList.TransparentColor == Color.Empty && imageList.Count>0)
			{
				this.SetBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, imageList.ImageSize.Width, imageList.ImageSize.Height));
				return;
			}

			Color transparentColor = imageList.TransparentColor;
			// Images sit side by side: three 16x16 images give a 48x16 strip, and an empty list
			// still gets a strip one image wide.
			int numLayers = imageList.Count;
			if (numLayers == 0)
			{
				numLayers++;
			}

			int width = imageList.ImageSize.Width * numLayers;
			Bitmap drawingBitmap = new Bitmap(width, imageList.ImageSize.Height);
			using (Graphics g = Graphics.FromImage(drawingBitmap))
			{    
				using (Brush fillBrush = new SolidBrush(transparentColor))
				{
					// The strip is filled with the transparent color first so any pixel no image
					// covers falls outside the region.
					g.FillRectangle(fillBrush, new Rectangle(0, 0, drawingBitmap.Width, drawingBitmap.Height));
				}

				for (int index = 0; index < imageList.Count; index++)
				{
					imageList.DrawImage(g, index * imageList.ImageSize.Width, 0, index);
				}
			}

			// GetHbitmap makes a GDI bitmap that must be freed with DeleteObject once the region
			// has been derived from it.
			IntPtr hBitmap = drawingBitmap.GetHbitmap();
			this.hRegion = DrawUtil.GetRegionFromBitmap(hBitmap, transparentColor, Color.FromArgb(0, 16, 16, 16));

			WindowsAPI.DeleteObject(hBitmap);
			this.SetBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, imageList.ImageSize.Width, imageList.ImageSize.Height));
		}

		#endregion

		#region Protected methods/events

		/// <summary>
		/// The region handle is released only on explicit disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				WindowsAPI.DeleteObject(hRegion);
			}
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Graphics g = pe.Graphics;
			DrawButtonState(g);		
		}

		/// <summary>
		/// Builds the region the first time the button is shown with images, then never again here.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible && !imageListInitalized && imageList != null && imageList.Count > 0)
			{
				this.imageListInitalized = true;
				this.SetButtonRegion();
			}
		}

		/// <summary>
		/// Enabling always resets to Normal; while disabled, the mouse handlers below return early
		/// so the Disable image stays.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (this.Enabled)
			{
				drawState = ButtonStates.Normal;
			}
			else
			{                                
				drawState = ButtonStates.Disable;
			}
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!this.Enabled)
			{
				return;
			}

			drawState = ButtonStates.Hover;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!this.Enabled)
			{
				return;
			}
			drawState = ButtonStates.Normal;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (!this.Enabled)
			{
				return;
			}

			drawState = ButtonStates.Pressed;
			Invalidate();
		}

		/// <summary>
		/// Release goes back to Hover, not Normal, because the pointer is still over the button.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!this.Enabled)
			{
				return;
			}

			drawState = ButtonStates.Hover;
			Invalidate();
		}

		/// <summary>
		/// Subscribers are told before the repaint is requested.
		/// </summary>
		protected virtual void OnPropertyChanged(ExtendedToolStripImageButtonProperty property)
		{
			if (this.PropertyChange != null)
			{
				PropertyChange(this, property);
			}
			this.Invalidate();
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The setter wraps the new list in a fresh ImageListEx and assigns the field directly, not
		/// through the private ImageList property.
		/// </summary>
		[Description("ImageList class that for the images in the button")]
		[Category("Properties")]
		[DefaultValue(null)]
		public ImageList Images
		{
			get { return this.m_Images; }
			set 
			{ 
			    this.m_Images = value;
			    this.imageList = new ImageListEx(value); 
            }
		}

		/// <summary>
		/// Assigning the same instance does nothing. Otherwise it unhooks the old list, resets the
		/// initialized flag, builds the region at once if the new list has images, and hooks the
		/// new list so later edits rebuild the region. With shaping off it sizes the button to one
		/// image.
		/// </summary>
		private ImageListEx ImageList
		{
			get { return this.imageList; }
			set
			{
				if (this.imageList != value)
				{
					if (this.imageList != null)
					{
						this.imageList.PropertyChange -= new ImageListExPropertyChangedHandler(this.OnImageListPropertyChanged);
					}

					this.imageListInitalized = false;
					this.imageList = value;
					if (this.imageList != null && this.imageList.Count > 0)
					{
						this.imageListInitalized = true;
						this.SetButtonRegion();
					}

					if (this.imageList != null)
					{
						this.imageList.PropertyChange += new ImageListExPropertyChangedHandler(this.OnImageListPropertyChanged);
					}

					if (this.imageList != null && !this.useWindowRegion)
					{
						this.SetBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, imageList.ImageSize.Width, imageList.ImageSize.Height));
					}

					this.OnPropertyChanged(ExtendedToolStripImageButtonProperty.ImageList);
				}
			}
		}

		/// <summary>
		/// A change rebuilds only when the list has images; when turned off, SetButtonRegion
		/// returns at once and the earlier bounds stay.
		/// </summary>
		[DefaultValue(true)]
		[Description("Flag that indicate whether the button should shape itself to the contour of the image")]
		[Category("Properties")]
		public bool UseWindowRegion
		{
			get { return this.useWindowRegion; }
			set
			{
				if (this.useWindowRegion != value)
				{
					this.useWindowRegion = value;
					if (this.imageList != null && imageList.Count>0)
					{
						this.SetButtonRegion();
					}

					this.OnPropertyChanged(ExtendedToolStripImageButtonProperty.UseWindowRegion);
				}
			}
		}

		#endregion

		/// <summary>
		/// Raises Click only while the button is enabled.
		/// </summary>
		private void PerformClick()
		{
			if (this.Enabled)
			{
				this.OnClick(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Any change to the list rebuilds the region and repaints.
		/// </summary>
		private void OnImageListPropertyChanged(ImageListEx imageList, ImageListExProperty property)
		{
			this.SetButtonRegion();
			this.Invalidate();
		}
	}

	#endregion
}
