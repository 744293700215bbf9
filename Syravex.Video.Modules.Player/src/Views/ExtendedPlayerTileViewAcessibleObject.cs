/*
 * Exposes an ExtendedPlayerTileView to accessibility clients. It reports playback as the Animated
 * state, takes its parent and children from the control hierarchy, and packs the player title,
 * zoom size, frame time and sync group into a JSON-style description.
 */
namespace Syravex.Video.Modules.Player.Views
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Syravex.VideoSolutions.Business.Client;

    public class ExtendedPlayerTileViewAcessibleObject : Control.ControlAccessibleObject
    {
        /// <summary>
        /// Set by the constructor and read by every override.
        /// </summary>
        private ExtendedPlayerTileView m_Control = null;
    
        public ExtendedPlayerTileViewAcessibleObject(ExtendedPlayerTileView ctrl) : base (ctrl)
        {
            m_Control = ctrl;
        }
        public override AccessibleStates State
        {
            get
            {
                // Only two values are ever returned: Animated once the presenter reports play
                // started, otherwise None.
                if (m_Control.Presenter.PlayStarted)
                {
                    return AccessibleStates.Animated;
                }
                else
                {
                    return AccessibleStates.None;
                }
            }
        }
        public override AccessibleObject Parent
        {
            get
            {
                // Expects the tile to be hosted in a parent control.
                return m_Control.Parent.AccessibilityObject;
            }
        }

        public override string Description
        {
            get
            {
                string sDescription = null;
                // This is read outside the try, so a failed cast here propagates instead of
                // yielding null.
                RectangleF zoomRect = ((INextivaVideoControlDisplay)m_Control.Player.Player).ZoomRectangle;
                try
                {                  
                    // Produces a text such as {"PlayerTitle" : "Cam 1","ZoomSizeWidth" :
                    // "640",...}. Any exception while building it leaves the result null.
                    sDescription = "{" +
                                "\"PlayerTitle\" : \"" + m_Control.Player.Player.PlaybarOverlay.Title + "\"," +
                                "\"ZoomSizeWidth\" : \"" + zoomRect.Size.Width.ToString() +  "\"," +
                                "\"ZoomSizeHeight\" : \"" + zoomRect.Size.Height.ToString() + "\"," +
                                "\"CurrentPlayTime\" : \"" + m_Control.CurrentFrameTime + "\"," +
                                "\"SyncGroupName\" : \"" + m_Control.SyncGroupName +"\"" +
                                "}";
                }
                catch (Exception)
                {
                }
                return sDescription;
            }
        }
        public override string Name
        {
            get
            {
                // The getter reports the control's type name, so a value written through the
                // setter never reads back.
                return m_Control.GetType().Name;
            }
            set
            {
                m_Control.Name = value;
            }
        }
        public override AccessibleObject GetChild(int index)
        {
            // The index range is 0 to GetChildCount() minus 1.
            return m_Control.Controls[index].AccessibilityObject;
        }
        public override int GetChildCount()
        {
            return m_Control.Controls.Count;
        }


    }
}
