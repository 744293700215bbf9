using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SharpLibrary.Win32;
using SharpLibrary.General;
using SharpLibrary.WinControls;
namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Summary description for ToggleToolStripButton.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToggleToolStripButton : ToolStripButton
    {
        /// <summary>
        /// Drawing picks the pressed or unpressed image list from the Pressed/Unpressed half of the
        /// name, and the DrawState image from the Normal/Clicked/Hot/Disable half.
        /// </summary>
        public enum PressedStates { NormalPressed, NormalUnpressed, ClickedPressed, ClickedUnPressed, HotPressed, HotUnpressed, Disable }
        public enum ToggleToolStripButtonProperty { ImageListPressed, ImageListUnpressed, Pressed, UseWindowRegion }
        public delegate void ToggleToolStripButtonPropertyChangeEventHandler(ToggleToolStripButton tb, ToggleToolStripButtonProperty property);

        /// <summary>
        /// This method is Raised when a ShapeButtonProperty changes.
        /// </summary>
        [
        Category("ShapeButton Events"),
        Description("Raised when a ShapeButtonProperty changes")
        ]
        public event ToggleToolStripButtonPropertyChangeEventHandler PropertyChange;
        public event EventHandler OnPressedChanged;
        
        /// <summary>
        /// Kept in step with isPressed by Pressed, the Enabled handler and the mouse handlers, so a
        /// repaint always draws the matching image list.
        /// </summary>
        private PressedStates drawState = PressedStates.NormalUnpressed;
        private ImageListEx imageListPressed;
        private ImageListEx imageListUnpressed;
        /// <summary>
        /// Set only once both image lists hold at least one image, so the region is built once on
        /// first show rather than on every visibility change.
        /// </summary>
        private bool imageListInitalized;
        /// <summary>
        /// Stays zero until SetButtonRegion builds a region, and is deleted on dispose.
        /// </summary>
        private IntPtr hRegion = IntPtr.Zero;
        private bool useWindowRegion = true;
        private bool isPressed = false;

        #region Constructor/destructor
        public ToggleToolStripButton()
        {
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Override the Dispose() to clean up the hRegion.
        /// </summary>
        /// <param name="disposing">True if called from Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            // The region handle is a GDI object, so it is released only on an explicit dispose and
            // not from a finalizer.
            if (disposing)  
                WindowsAPI.DeleteObject(hRegion);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Override the OnPaint.
        /// </summary>
        /// <param name="pe">The paint event.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics g = pe.Graphics;                                
            DrawButtonState(g);
        }

        /// <summary>
        /// Override the OnVisibleChanged event to initalized the control.
        /// </summary>
        /// <param name="e">The evet argument.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            
            // Either list may still be unset or empty at this point, and SetButtonRegion reads the
            // pressed list's size and count, so all four checks must pass first.
            if (Visible && !imageListInitalized &&
                imageListPressed != null && imageListUnpressed != null && 
                imageListPressed.Count > 0 && imageListUnpressed.Count > 0)
            {
                imageListInitalized = true;                
                SetButtonRegion(); // Only need to initalized this once.
            }
        }

        /// <summary>
        /// Override the OnEnablesChanged to repaint the control.
        /// </summary>
        /// <param name="e">The eventargument.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // A disabled button always draws the disabled image whatever its pressed state, and
            // re-enabling falls back to the normal image for the current state.
            if (Enabled)
                drawState = Pressed ? PressedStates.NormalPressed : PressedStates.NormalUnpressed;
            else
                drawState = PressedStates.Disable;
            Invalidate();
        }

        /// <summary>
        /// Override the OnMouseEnter to change the draw state and repaint the control.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter (e);
            // A disabled button keeps its disabled image when hovered.
            if (!Enabled)    return;

            drawState = Pressed ? PressedStates.HotPressed : PressedStates.HotUnpressed;
            
            Invalidate();            
        }

        /// <summary>
        /// Override the OnMouseLeave to change the draw state and repaint the control.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);
            if (!Enabled)    return;
            
            drawState = Pressed ? PressedStates.NormalPressed : PressedStates.NormalUnpressed;

            Invalidate();            
        }

        /// <summary>
        /// Override the OnMouseDown to change the draw state and repaint the control.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown (e);            
            if (!Enabled)    return;

            // The clicked image comes from the state before the toggle, so pressing an unpressed
            // button briefly shows the unpressed list's clicked image.
            drawState = Pressed ? PressedStates.ClickedPressed : PressedStates.ClickedUnPressed;
            // Pressed resets drawState to a normal state, but the clicked state set above is the
            // one painted by the repaint that follows.
            Pressed = !Pressed;           
            Invalidate();            
        }

        /// <summary>
        /// Override the OnMouseUp to change the state of the button on a down/up click.
        /// </summary>
        /// <param name="e">The event argument.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);      
            
            if (!Enabled)    return;

            // After the toggle the pointer is still over the button, so it goes back to the hot
            // image of the new state.
            drawState = Pressed ? PressedStates.HotPressed : PressedStates.HotUnpressed;

            Invalidate();

            // Raised on mouse-up only, so setting Pressed in code never fires this event.
            if (OnPressedChanged != null)
                OnPressedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the PropertyChange event and repaints the button.
        /// </summary>
        /// <param name="property">The ShapeButtonProperty which was changed.</param>
        protected virtual void OnPropertyChanged(ToggleToolStripButtonProperty property)
        {
            if (PropertyChange != null)
                PropertyChange(this, property);
            
            Invalidate();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Property for the imagelist for the pressed state.
        /// </summary>
        [
        Category("ShapeButton Properties"),
        Description("ImageListEx class that for the images in the button"),
        DefaultValue(null)
        ]
        public ImageListEx ImageListPressed
        {
            get 
            {
                return imageListPressed; 
            }
            set 
            {
                if (imageListPressed != value)
                {
                    if (imageListPressed != null)
                        imageListPressed.PropertyChange -= new ImageListExPropertyChangedHandler(OnImageListPropertyChanged);
                   
                    // Cleared before the swap so a later show can build the region again if this
                    // list is not yet filled.
                    imageListInitalized = false;
                    imageListPressed = value;
                    if (imageListPressed != null && imageListPressed.Count > 0 && 
                        imageListUnpressed != null && imageListUnpressed.Count > 0 )
                    {
                        imageListInitalized = true;                
                        SetButtonRegion();
                    }
                    
                    if (imageListPressed != null)
                        imageListPressed.PropertyChange += new ImageListExPropertyChangedHandler(OnImageListPropertyChanged);
                    // Without a window region the button is sized straight from this list's image
                    // size, since SetButtonRegion returns early.
                    if (imageListPressed != null && !useWindowRegion)
                        SetBounds(new Rectangle(Bounds.Left, Bounds.Top, imageListPressed.ImageSize.Width, imageListPressed.ImageSize.Height));

                    OnPropertyChanged(ToggleToolStripButtonProperty.ImageListPressed);                    
                }
            }
        }

        /// <summary>
        /// Property for the imagelist for the unpressed state.
        /// </summary>
        [
        Category("ShapeButton Properties"),
        Description("ImageListEx class that for the images in the button"),
        DefaultValue(null)
        ]
        public ImageListEx ImageListUnpressed
        {
            get 
            {
                return imageListUnpressed; 
            }
            set 
            {
                if (imageListUnpressed != value)
                {
                    if (imageListUnpressed != null)
                        imageListUnpressed.PropertyChange -= new ImageListExPropertyChangedHandler(OnImageListPropertyChanged);

                    imageListInitalized = false;
                    imageListUnpressed = value;
                    if (imageListUnpressed != null && imageListUnpressed.Count > 0 && 
                        imageListPressed != null && imageListPressed.Count > 0 )
                    {
                        imageListInitalized = true;                
                        SetButtonRegion();
                    }
                    
                    if (imageListUnpressed != null)
                        imageListUnpressed.PropertyChange += new ImageListExPropertyChangedHandler(OnImageListPropertyChanged);
                    // The last list assigned decides the size when regions are off, so both lists
                    // are expected to share one image size.
                    if (imageListUnpressed != null && !useWindowRegion)
                        SetBounds(new Rectangle(Bounds.Left, Bounds.Top, imageListUnpressed.ImageSize.Width, imageListUnpressed.ImageSize.Height));                    
                    OnPropertyChanged(ToggleToolStripButtonProperty.ImageListUnpressed);                    
                }
            }
        }

        /// <summary>
        /// Property to indicate whether the button should shape itself to the contour of the image.
        /// </summary>
        [
        Category("ShapeButton Properties"),
        Description("Flag that indicate whether the button should shape itself to the contour of the image"),
        DefaultValue(true)
        ]
        public bool UseWindowRegion
        {
            get 
            {
                return useWindowRegion; 
            }
            set 
            {
                if (useWindowRegion != value)
                {                                           
                    useWindowRegion = value;
                    // Unlike the list setters, this rebuilds the region without changing the
                    // initialised flag.
                    if (imageListUnpressed != null && imageListPressed != null && 
                        imageListUnpressed.Count > 0 && imageListPressed.Count > 0 )
                    {                
                        SetButtonRegion();
                    }

                    OnPropertyChanged(ToggleToolStripButtonProperty.UseWindowRegion);                    
                }
            }
        }
        #endregion
        
        #region Private methods

        /// <summary>
        /// Method that draw the button depending on the state of the button.
        /// </summary>
        /// <param name="g">The graphics used for drawing.</param>
        private void DrawButtonState( Graphics g)
        {            
            // Bounds is in toolstrip coordinates, so this outline is offset by the button's
            // position.
            Rectangle rect = Bounds;
            
            // Test if the images are loaded. If not, only draw a rectangle around the button.
            if (imageListPressed == null || imageListPressed.Count == 0 || 
                imageListUnpressed == null || imageListUnpressed.Count == 0)
            {
                // Draw a default rectangle around the button
                g.DrawRectangle( SystemPens.MenuText, rect.Left, rect.Top, rect.Width-1, rect.Height-1);
                return;
            }
            
            // Cast to int as the image index, so each image list must hold at least as many images
            // as the highest DrawState used.
            DrawState state = 0;           
            switch ( drawState )
            {            
                // Draw the disable state of the button.
                case PressedStates.Disable:
                    state = DrawState.DISABLE;
                    // The disabled image comes from whichever list matches the current pressed
                    // state.
                    if (Pressed)
                        ImageListPressed.DrawImage( g, 0, 0, (int)state );
                    else
                        ImageListUnpressed.DrawImage( g, 0, 0, (int)state );
                    break;

                // Draw the normal pressed state of the button.
                case PressedStates.NormalPressed:
                    state = DrawState.NORMAL;
                    ImageListPressed.DrawImage( g, 0, 0, (int)state );
                    break;
                // Draw the normal unpressed state of the button.
                case PressedStates.NormalUnpressed:
                    state = DrawState.NORMAL;
                    ImageListUnpressed.DrawImage( g, 0, 0, (int)state );
                    break;
                
                 // Draw the clicked pressed state of the button.
                case PressedStates.ClickedPressed:
                    state = DrawState.CLICKED;
                    ImageListPressed.DrawImage( g, 0, 0, (int)state );
                    break;
                // Draw the clicked unpressed state of the button.
                case PressedStates.ClickedUnPressed:
                    state = DrawState.CLICKED;
                    ImageListUnpressed.DrawImage( g, 0, 0, (int)state );
                    break;

                // Draw the hot pressed state of the button.
                case PressedStates.HotPressed:
                    state = DrawState.HOT;
                    ImageListPressed.DrawImage( g, 0, 0, (int)state );
                    break;
                // Draw the hot unpressed state of the button.
                case PressedStates.HotUnpressed:
                    state = DrawState.HOT;
                    ImageListUnpressed.DrawImage( g, 0, 0, (int)state );
                    break;
            }            
        }

        /// <summary>
        /// Method to set the region depending on the transparent color of the images.
        /// </summary>
        private void SetButtonRegion()
        {
            // When regions are off, sizing is handled by the image list setters.
            if (!useWindowRegion)    return;

            // With no transparent colour on either list there is nothing to cut out, so only the
            // size is set.
            if (imageListPressed != null &&
                imageListPressed.TransparentColor == Color.Empty &&
                imageListUnpressed != null &&
                imageListUnpressed.TransparentColor == Color.Empty &&
                imageListPressed.Count > 0 &&
                imageListUnpressed.Count > 0)
            {
                SetBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, imageListPressed.ImageSize.Width, imageListPressed.ImageSize.Height));
                return;
            }

            // Create a bitmap to draw all icons onto
            Color transparentColor = imageListPressed.TransparentColor;			

            // Guards against a zero-width bitmap, though callers already make sure the count is
            // above zero.
            int imgCount = imageListPressed.Count == 0?1:imageListPressed.Count;

            // Both lists draw into the same strip from x = 0, so unpressed images paint over
            // pressed ones; with 24×24 images and 4 of each, the canvas is 96×24.
            Bitmap canvas = new Bitmap(imageListPressed.ImageSize.Width*imgCount, imageListPressed.ImageSize.Height);
            using (Graphics g = Graphics.FromImage(canvas))
            {
                using (Brush brush = new SolidBrush(transparentColor))
                    g.FillRectangle(brush, new Rectangle(0,0,canvas.Width,canvas.Height));

                for (int i=0; i<imageListPressed.Count; i++)
                    imageListPressed.DrawImage( g, i * imageListPressed.ImageSize.Width, 0, i );

                for (int i=0; i<imageListUnpressed.Count; i++)
                    imageListUnpressed.DrawImage(g, i * imageListUnpressed.ImageSize.Width, 0, i);
            }

            // Create the region;
            IntPtr hImg = canvas.GetHbitmap();           
            // Each call builds a new region over the old handle, and only the last one is deleted
            // on dispose.
            hRegion = DrawUtil.GetRegionFromBitmap(hImg ,transparentColor, Color.FromArgb(0,16,16,16));

            // GetHbitmap returns a new GDI bitmap that the caller must delete once the region is
            // built.
            WindowsAPI.DeleteObject(hImg);           

            // Change the size of the button to match the region.
            SetBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, imageListPressed.ImageSize.Width, imageListPressed.ImageSize.Height));
        }

        /// <summary>
        /// Method to make the button repond to the mnemonic.
        /// </summary>
        private void PerformClick()
        {
            if (Enabled)
                OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Method that when fired to the ImageListPropertyChanged to recalulated the region and repaint the button..
        /// </summary>
        /// <param name="imageList">The changed imagelist</param>
        /// <param name="property">The changed property.</param>
        private void OnImageListPropertyChanged(ImageListEx imageList, ImageListExProperty property)
        {
            // Any change to either list, such as its images or transparent colour, rebuilds the
            // region and size.
            if (imageListPressed != null && imageListUnpressed != null)
                SetButtonRegion();
            Invalidate();
        }
        #endregion
        
        public bool Pressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                // Setting Pressed repaints and resets drawState but raises neither
                // OnPressedChanged nor PropertyChange.
                isPressed=value;
                if (Enabled)
                    drawState = isPressed ? PressedStates.NormalPressed : PressedStates.NormalUnpressed;
                else
                    drawState = PressedStates.Disable;
                Invalidate();
            }
        }

    }
}
