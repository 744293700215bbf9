/*
 * Computes where to place a dialog so that it is centred on the monitor under the mouse cursor,
 * falling back to the primary screen when the cursor lies on none.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Syravex.Video.Modules.Infrastructure.UI
{
    public class MonitorHelper
    {
        static Screen GetActiveScreenByCursor()
        {
            Point point = Cursor.Position;
            Screen res = System.Windows.Forms.Screen.PrimaryScreen;
            foreach (Screen item in System.Windows.Forms.Screen.AllScreens)
            {
                if (item.Bounds.Contains(point))
                {
                    res = item;
                    break;
                }
            }
            return res;
        }

        public static Point GetDialogLocationToDisplay(Size size)
        {
            // The point is first centred within the screen's own size, then shifted by the
            // screen's origin.
            var activeScreen = GetActiveScreenByCursor();

            // The resolution of [Left/Top] have been changed

            Point res = new Point((activeScreen.Bounds.Width - size.Width) /2, (activeScreen.Bounds.Height - size.Height) /2);
            // if the screen is not primary so add its X and Y to the Point
            if (activeScreen.Bounds.X > 0)
            {
                res.X = res.X + activeScreen.Bounds.X ;
            }
            if (activeScreen.Bounds.Y > 0)
            {
                res.Y = res.Y + activeScreen.Bounds.Y;
            }
            if (activeScreen.Bounds.X < 0)
            {
                // For a negative origin the two steps amount to adding it: X = -1920, screen width
                // 1920, dialog width 400 gives 760, then -(1920 - 760) = -1160 = -1920 + 760.
                res.X = System.Math.Abs(activeScreen.Bounds.X) - res.X  ;
                res.X *= -1;
            }
            if (activeScreen.Bounds.Y < 0)
            {
                res.Y = System.Math.Abs(activeScreen.Bounds.Y) - res.Y ;
                res.Y *= -1;
            }
            return res;
        }
    }
}
