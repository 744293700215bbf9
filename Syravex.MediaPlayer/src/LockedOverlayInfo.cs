using System;

using System.Drawing;

namespace Syravex.MediaPlayer
{
	/// <summary>
	/// Instances of this class are being returned as results of <see cref="IWindowlessRenderer.LockOverlay"/> call.
	/// Note that direct/unwrapped instance of this class should never be used, usage scenario is:
	/// <code>
	/// using(LockedOverlayInfo overlayInfo = renderer.LockOverlay())
	/// {
	///		// use overlayInfo.Graphics here
	///		// use overlayInfo.Alpha here
	/// }
	/// // at this point overlay will be released to the player and will be updated ...
	/// </code>
	/// Overlay gets updated by calling the <see cref="Dispose"/> method on the instances of this class, either directly or implicitly - by using
	/// 'using' statement.
	/// </summary>
	/// <see cref="IWindowlessRenderer.LockOverlay"/>
	public class LockedOverlayInfo : ILockedOverlayInfo
	{
		/// <summary>
		/// Kept only to hand this instance back through ReleaseOverlay on Dispose.
		/// </summary>
		private IWindowlessRenderer m_renderer;	// IMPORTANT NOTE: this reference is kept and also this class is used internaly and is not for external users (don't modify members etc)
		
		// this class is returned outside, that's why it is not Internal
		private Graphics m_graphics;	// IMPORTANT NOTE: this object is owned by this instance and is disposed together with it
		
		private Bitmap m_bitmap;	// IMPORTANT NOTE: this reference is kept and also this class is used internaly and is not for external users (don't modify members etc)

		/// <summary>
		/// Leaves every field null and Alpha at 0, unlike the internal constructor which sets 255.
		/// </summary>
		private LockedOverlayInfo()	// for LockedOverlayInfo.Zero to create
		{ }

		/// <summary>
		/// Constructor. 
		/// NOTE: internal constructor, meant only for <see cref="IWindowlessRenderer.LockOverlay"/> implementation.
		/// </summary>
		/// <param name="renderer">Associated renderer instance (to associate this locked overlay info with that had created it).</param>
		/// <param name="overlayGraphics">Graphics object to be returned - this class will become owner of this object and will dispose it when this object is released.</param>
		/// <param name="overlayBitmap">Bitmap associated with the Graphics object.</param>
		internal LockedOverlayInfo(IWindowlessRenderer renderer, Graphics overlayGraphics, Bitmap overlayBitmap)
		{
			m_renderer = renderer;
			m_graphics = overlayGraphics;
			m_bitmap = overlayBitmap;
			// Fully opaque by default, so drawing shows unless the caller lowers Alpha.
			Alpha = 255;
		}

		/// <summary>
		/// Graphics object of the overlayed image (bitmap).
		/// After the overlay is opened draw directly on this graphics object.
		/// </summary>
		/// <seealso cref="Alpha"/>
		public Graphics Graphics
		{ get { return m_graphics; } }
		
		/// <summary>
		/// Alpha channel for the image drawn on the overlay layer.
		/// Should be in the range of [0..255], where the 0 value represents alpha 100% so nothing will get drawn
		/// and alpha value of 255 will represent alpha 0% when drawn objects are not transparent at all.
		/// Value of alpha is used when image gets drawn ovr the underlying layer.
		/// Default value is 255.
		/// NOTE: usage of alpha is implementation specific, some players are not actually supporting it.
		/// </summary>
		/// <seealso cref="Graphics"/>
		public byte Alpha
		{ get; set; }

		#region IDisposable implementation

		/// <summary>
		/// Call is being forwarded to the creator object - <see cref="IWindowlessRenderer.ReleaseOverlay"/>,
		/// then the graphics object and the bitmap are disposed.
		/// </summary>
		public void Dispose()
		{
			// The renderer is notified first, while the graphics and bitmap are still alive, so it
			// can read the drawn overlay before they are disposed. Zero has no renderer, so
			// disposing it only skips every step.
			if (null != m_renderer)
				m_renderer.ReleaseOverlay(this);

			// The graphics object is owned by this instance; it is disposed before the bitmap it
			// draws on.
			if (m_graphics != null)
				m_graphics.Dispose();

			if (m_bitmap != null)
				m_bitmap.Dispose();
		} 

		#endregion

		/// <summary>
		/// Shared empty instance with null renderer, graphics and bitmap; its Graphics property
		/// returns null, so callers must not draw on it. Disposing it repeatedly does nothing.
		/// </summary>
		internal static readonly LockedOverlayInfo Zero = new LockedOverlayInfo();
	}
}
