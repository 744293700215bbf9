using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Keyboard State
    /// </summary>
    public class USBKeyboardState : IEquatable<USBKeyboardState>
    {
        /// <summary>
        /// Constructor for a new state.
        /// </summary>
        public USBKeyboardState()
        {
            PressedKeys = new List<KeyTypes>();
        }

        /// <summary>
        /// Copy-constructor for a new state.
        /// </summary>
        /// <param name="state">State to copy values from.</param>
        public USBKeyboardState(USBKeyboardState state)
        {
            // The copy gets its own list, so changing the keys of one state never changes the
            // other.
            PressedKeys = new List<KeyTypes>();
            XCurrent = state.XCurrent;
            YCurrent = state.YCurrent;
            ZCurrent = state.ZCurrent;
            XAbsolute = state.XAbsolute;
            YAbsolute = state.YAbsolute;
            ZAbsolute = state.ZAbsolute;
            XPercent = state.XPercent;
            YPercent = state.YPercent;
            ZPercent = state.ZPercent;
            InDeadzoneX = state.InDeadzoneX;
            InDeadzoneY = state.InDeadzoneY;
            InDeadzoneZ = state.InDeadzoneZ;
            foreach (KeyTypes key in state.PressedKeys)
            {
                PressedKeys.Add(key);
            }
        }

        /// <summary>
        /// X axis pan percentage.
        /// </summary>
        public double XPercent { get; internal set; }

        /// <summary>
        /// Y axis tilt percentage
        /// </summary>
        public double YPercent { get; internal set; }

        /// <summary>
        /// Z axis zoom percentage.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public double ZPercent { get; internal set; }

        /// <summary>
        /// Zeroed X axis state.
        /// </summary>
        public int XCurrent { get; internal set; }

        /// <summary>
        /// Zeroed Y axis state.
        /// </summary>
        public int YCurrent { get; internal set; }

        /// <summary>
        /// Zeroed Z axis state
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int ZCurrent { get; internal set; }

        /// <summary>
        /// Absolute X axis state.
        /// </summary>
        public int XAbsolute { get; internal set; }

        /// <summary>
        /// Absolute Y axis state.
        /// </summary>
        public int YAbsolute { get; internal set; }

        /// <summary>
        /// Absolute Z axis state.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int ZAbsolute { get; internal set; }

        /// <summary>
        /// In dead zone.
        /// </summary>
        public Boolean InDeadzoneX { get; set; }

        /// <summary>
        /// In dead zone.
        /// </summary>
        public Boolean InDeadzoneY { get; set; }

        /// <summary>
        /// In dead zone.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public Boolean InDeadzoneZ { get; set; }

        /// <summary>
        /// Key pressed.
        /// </summary>
        public IList<KeyTypes> PressedKeys { get; internal set; }

        /// <summary>
        /// The string representation of the value for this instance.
        /// </summary>
        /// <returns>Human readable values.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The format already ends in a percent sign, so each value is printed with two percent
            // signs, for example "X=12 (45.00%%)".
            sb.Append("X=" + XCurrent + " (" + string.Format("{0:0.00}%", XPercent) + "%)");
            sb.Append("; Y=" + YCurrent + " (" + string.Format("{0:0.00}%", YPercent) + "%)");
            sb.Append("; Z=" + ZCurrent + " (" + string.Format("{0:0.00}%", ZPercent) + "%)");
            sb.Append("; PressedKeys: ");
            foreach (KeyTypes key in PressedKeys)
            {
                sb.Append(key + " ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Whether or not to states are equal.
        /// </summary>
        /// <param name="other">State to compare with.</param>
        /// <returns>True if the zero positions, or deadzone and pressed keys are equal.</returns>
        public bool Equals(USBKeyboardState other)
        {
            // A null state is never equal, so comparing to null cannot throw.
            if (other == null)
            {
                return false;
            }

            // Two states still count as equal when an axis value differs, as long as both sides
            // are inside that axis's dead zone; a small jitter around the centre is therefore not
            // reported as a change.
            if (other.XAbsolute != XAbsolute && (!other.InDeadzoneX || !InDeadzoneX))
            {
                return false;
            }
            if (other.YAbsolute != YAbsolute && (!other.InDeadzoneY || !InDeadzoneY))
            {
                return false;
            }
            if (other.ZAbsolute != ZAbsolute && (!other.InDeadzoneZ || !InDeadzoneZ))
            {
                return false;
            }

            // Matching counts first lets the later loop check containment in only one direction;
            // with equal counts, every key of this state found in the other means the sets match,
            // though duplicate keys can still make two different lists pass.
            if (other.PressedKeys.Count != PressedKeys.Count)
            {
                return false;
            }

            bool oneMissing = false;
            foreach (KeyTypes key in PressedKeys)
            {
                if (!other.PressedKeys.Contains(key))
                {
                    oneMissing = true;
                    break;
                }
            }
            return !oneMissing;
        }
    }
}
