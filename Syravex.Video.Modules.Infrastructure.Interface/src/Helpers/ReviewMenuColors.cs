/*
 * Builds a fixed palette of colours for the tree view, search and site panels, tabs, query area,
 * context menus and divider lines. The constructor first gives each colour a built-in RGB default.
 * It then calls ReadAppConfigColor with the matching appSettings key, and that method hands any
 * value found to GetColor, which replaces the default when the value is a valid "r,g,b" string.
 * Missing keys, malformed strings and read errors are logged through
 * ReviewHelper.Instance.WriteToLog and leave the default in place. After construction nothing
 * writes the fields again, and the read-only properties return the values fixed at that moment.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Diagnostics;
using System.Configuration;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Configuration is read once, in the constructor, so settings changed afterwards are seen only
    /// by a new instance.
    /// </summary>
    public class ReviewMenuColors
    {
        // Shell Colors
        private Color _TreeviewBackColor;
        private Color _TreeviewForeColor;
        private Color _TreeviewSelectedColor;

        private Color _SearchBackColor;
        private Color _SearchForeColor;

        private Color _SitesBackColor;
        private Color _SitesForeColor;

        private Color _OutlookBarBackColor;
        private Color _OutlookBarForeColor;

        // Loaded Video & Query Tab
        private Color _TabsAreaBackColor;
        private Color _TabSelectedGradientStart;
        private Color _TabSelectedGradientEnd;
        private Color _TabUnfocusedGradientStart;
        private Color _TabUnfocusedGradientEnd;

        private Color _CategoryBackColor;
        private Color _CategoryForeColor;

        // Query Colors
        private Color _QueryBackGround;
        private Color _QueryForeGround;

        private Color _QueryTabPageBackGround;
        private Color _QueryTabPageForeGround;

        private Color _QueryActiveTabGradientStart;
        private Color _QueryActiveTabGradientEnd;
        private Color _QueryActiveTabForeGround;

        private Color _QueryInactiveTabGradientStart;
        private Color _QueryInactiveTabGradientEnd;
        private Color _QueryInactiveTabForeGround;

        private Color _QueryButtonBackGround;
        private Color _QueryButtonForeGround;

        //Context Menu Colors
        private Color _ContextMenuBackGround;
        private Color _ContextMenuForeGround;
        private Color _ContextMenuFrameInnerBorderColor;
        private Color _ContextMenuFrameOuterBorderColor;

        private Color _ContextMenuSelectedItemBorderColor;
        private Color _ContextMenuSelectedItemColor;
        private Color _ContextMenuSeparatorColor;
        private Color _ContextMenuStripeColor;

        private Color _DividerLineColor;

        /// <summary>
        /// Every field follows the same two steps: assign the default, then let a config key
        /// override it. The default must come first, because ReadAppConfigColor leaves the ref
        /// argument untouched when the key is missing or invalid.
        /// </summary>
        public ReviewMenuColors()
		{
            //Shell Colors
            _TreeviewBackColor = Color.FromArgb(222, 227, 242);
            // Each key name equals the field name without the leading underscore, except for the
            // two inactive query tab gradients further down.
            ReadAppConfigColor(ref this._TreeviewBackColor, "TreeviewBackColor");
            _TreeviewForeColor = Color.Black;
            ReadAppConfigColor(ref this._TreeviewForeColor, "TreeviewForeColor");
            _TreeviewSelectedColor = Color.FromArgb(149, 196, 243);
            ReadAppConfigColor(ref this._TreeviewSelectedColor, "TreeviewSelectedColor");
            
            _SearchBackColor = Color.FromArgb(78, 99, 130);
            ReadAppConfigColor(ref this._SearchBackColor, "SearchBackColor");
            _SearchForeColor = Color.White;
            ReadAppConfigColor(ref this._SearchForeColor, "SearchForeColor");

            _SitesBackColor = Color.FromArgb(69, 90, 114);
            ReadAppConfigColor(ref this._SitesBackColor, "SitesBackColor");
            _SitesForeColor = Color.White;
            ReadAppConfigColor(ref this._SitesForeColor, "SitesForeColor");

            _OutlookBarBackColor = Color.FromArgb(182, 196, 214);
            ReadAppConfigColor(ref this._OutlookBarBackColor, "OutlookBarBackColor");
            _OutlookBarForeColor = Color.Black;
            ReadAppConfigColor(ref this._OutlookBarForeColor, "OutlookBarForeColor");

            // Loaded Video & Query Tab
            _TabsAreaBackColor = Color.FromArgb(44, 77, 148);
            ReadAppConfigColor(ref this._TabsAreaBackColor, "TabsAreaBackColor");

            _TabSelectedGradientStart = Color.FromArgb(173, 214, 255);
            ReadAppConfigColor(ref this._TabSelectedGradientStart, "TabSelectedGradientStart");
            _TabSelectedGradientEnd = Color.FromArgb(81, 168, 255);
            ReadAppConfigColor(ref this._TabSelectedGradientEnd, "TabSelectedGradientEnd");
            _TabUnfocusedGradientStart = Color.FromArgb(109, 153, 211);
            ReadAppConfigColor(ref this._TabUnfocusedGradientStart, "TabUnfocusedGradientStart");
            _TabUnfocusedGradientEnd = Color.FromArgb(66, 123, 198);
            ReadAppConfigColor(ref this._TabUnfocusedGradientEnd, "TabUnfocusedGradientEnd");

            _CategoryBackColor = Color.FromArgb(144, 155, 169);
            ReadAppConfigColor(ref this._CategoryBackColor, "CategoryBackColor");
            _CategoryForeColor = Color.White;
            ReadAppConfigColor(ref this._CategoryForeColor, "CategoryForeColor");

            // Query Colors
            _QueryBackGround = Color.FromArgb(220, 220, 221);
            ReadAppConfigColor(ref this._QueryBackGround, "QueryBackGround");

            _QueryForeGround = Color.Black;
            ReadAppConfigColor(ref this._QueryForeGround, "QueryForeGround");

            _QueryTabPageBackGround = Color.FromArgb(236, 239, 244);
            ReadAppConfigColor(ref this._QueryTabPageBackGround, "QueryTabPageBackGround");

            _QueryTabPageForeGround = Color.Black;
            ReadAppConfigColor(ref this._QueryTabPageForeGround, "QueryTabPageForeGround");

            // This default copies _QueryTabPageBackGround after that field has already been read
            // from config. A configured page background therefore also becomes the default here
            // unless this field's own key overrides it. Color is a struct, so the two fields hold
            // separate values once assigned.
            _QueryActiveTabGradientStart = _QueryTabPageBackGround;
            ReadAppConfigColor(ref this._QueryActiveTabGradientStart, "QueryActiveTabGradientStart");

            // Takes the same source as the start colour, so without overrides both ends of the
            // active tab gradient are equal.
            _QueryActiveTabGradientEnd = _QueryTabPageBackGround;
            ReadAppConfigColor(ref this._QueryActiveTabGradientEnd, "QueryActiveTabGradientEnd");

            _QueryActiveTabForeGround = Color.Black;
            ReadAppConfigColor(ref this._QueryActiveTabForeGround, "QueryActiveTabForeGround");

            _QueryInactiveTabGradientStart = Color.FromArgb(236, 239, 244);
            // The key read here is QueryTabInactiveTabGradientStart, not the field's name, so the
            // config file must use this spelling to override the colour.
            ReadAppConfigColor(ref this._QueryInactiveTabGradientStart, "QueryTabInactiveTabGradientStart");

            _QueryInactiveTabGradientEnd = Color.FromArgb(159, 174, 186);
            // The same rule applies here: the key is QueryTabInactiveTabGradientEnd.
            ReadAppConfigColor(ref this._QueryInactiveTabGradientEnd, "QueryTabInactiveTabGradientEnd");

            _QueryInactiveTabForeGround = Color.Black;
            ReadAppConfigColor(ref this._QueryInactiveTabForeGround, "QueryInactiveTabForeGround");

            _QueryButtonBackGround = Color.FromArgb(144, 156, 170);
            ReadAppConfigColor(ref this._QueryButtonBackGround, "QueryButtonBackGround");

            _QueryButtonForeGround = Color.White;
            ReadAppConfigColor(ref this._QueryButtonForeGround, "QueryButtonForeGround");

            // Context Menu Colors
            _ContextMenuBackGround = Color.FromArgb(236, 239, 244);
            ReadAppConfigColor(ref this._ContextMenuBackGround, "ContextMenuBackGround");

            _ContextMenuForeGround = Color.FromArgb(9, 51, 95);
            ReadAppConfigColor(ref this._ContextMenuForeGround, "ContextMenuForeGround");

            _ContextMenuFrameInnerBorderColor = Color.FromArgb(146, 187, 226);
            ReadAppConfigColor(ref this._ContextMenuFrameInnerBorderColor, "ContextMenuFrameInnerBorderColor");

            _ContextMenuFrameOuterBorderColor = Color.FromArgb(66, 141, 214);
            ReadAppConfigColor(ref this._ContextMenuFrameOuterBorderColor, "ContextMenuFrameOuterBorderColor");

            _ContextMenuSelectedItemBorderColor = Color.FromArgb(148, 196, 246);
            ReadAppConfigColor(ref this._ContextMenuSelectedItemBorderColor, "ContextMenuSelectedItemBorderColor");

            _ContextMenuSelectedItemColor = Color.FromArgb(148, 196, 246);
            ReadAppConfigColor(ref this._ContextMenuSelectedItemColor, "ContextMenuSelectedItemColor");

            _ContextMenuSeparatorColor = Color.FromArgb(195, 222, 230);
            ReadAppConfigColor(ref this._ContextMenuSeparatorColor, "ContextMenuSeparatorColor");

            _ContextMenuStripeColor = Color.FromArgb(236, 239, 244);
            ReadAppConfigColor(ref this._ContextMenuStripeColor, "ContextMenuStripeColor");

            _DividerLineColor = Color.FromArgb(205, 219, 231);
            ReadAppConfigColor(ref this._DividerLineColor, "DividerLineColor");
        }

        /// <summary>
        /// Looks up the key with AppSettings.Get, which returns null for an absent key; in that
        /// case targetColor is not touched. A present value goes to GetColor with the same ref, so
        /// a successful parse writes straight into the caller's field. Any exception while reading
        /// configuration is caught and logged at Verbose level, which also keeps the default.
        /// </summary>
        private void ReadAppConfigColor(ref Color targetColor, string key)
        {
            try
            {
                string colorString = ConfigurationManager.AppSettings.Get(key);
                // An empty string is not null and still reaches GetColor. There, splitting it
                // yields a single part, so it is rejected.
                if (colorString != null)
                {
                    GetColor(ref targetColor, colorString);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, ex.ToString());
            }
        }

        /// <summary>
        /// Expects exactly three comma-separated decimal parts. For example, "10,20,30" splits into
        /// "10", "20" and "30" and yields Color.FromArgb(10, 20, 30) with alpha 255. Parts are
        /// parsed with the invariant culture, so the result does not depend on the machine's
        /// regional settings.
        /// </summary>
        private void GetColor(ref Color targetColor, string colorString)
        {
            string[] rgb = colorString.Split(new char[] { ',' });
            // Input with two or four parts, such as "10,20" or "10,20,30,40", stops here with an
            // Info log entry, and targetColor keeps its prior value.
            if (rgb.Length != 3)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "RGB not represented in color string: {0}", colorString);
                return;
            }

            try
            {
                // Each part is parsed as a 16-bit integer and widened to int. A non-numeric part
                // throws FormatException, and one beyond the Int16 range throws OverflowException.
                // A number that fits Int16 but lies outside 0 to 255, such as 300, makes
                // Color.FromArgb throw ArgumentException. targetColor is assigned only after all
                // three parse and FromArgb returns, so a failure never leaves a partly changed
                // colour.
                targetColor = Color.FromArgb(
                    (int)Convert.ToInt16(rgb[0], CultureInfo.InvariantCulture),
                    (int)Convert.ToInt16(rgb[1], CultureInfo.InvariantCulture),
                    (int)Convert.ToInt16(rgb[2], CultureInfo.InvariantCulture));
                // Reached only after a successful assignment, so each Verbose entry marks a key
                // that overrode its default.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Color Changed.  Cfg Str:  {0}", colorString);
            }
            catch
            {
                // Catches every exception from the parse and FromArgb steps, so the colour stays
                // as it was.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Bad RGB values in string: {0}", colorString);
            }
        }



        // Shell Colors

        public Color TreeviewBackColor
        {
            // These are getter-only properties, so a colour changes only through the config file
            // and a new instance.
            get { return _TreeviewBackColor; }
        }

        public Color TreeviewForeColor
        {
            get { return _TreeviewForeColor; }
        }

        public Color TreeviewSelectedColor
        {
            get { return _TreeviewSelectedColor; }
        }

        public Color SearchBackColor
        {
            get { return _SearchBackColor; }
        }

        public Color SearchForeColor
        {
            get { return _SearchForeColor; }
        }

        public Color SitesBackColor
        {
            get { return _SitesBackColor; }
        }

        public Color SitesForeColor
        {
            get { return _SitesForeColor; }
        }

        public Color OutlookBarBackColor
        {
            get { return _OutlookBarBackColor; }
        }

        public Color OutlookBarForeColor
        {
            get { return _OutlookBarForeColor; }
        }

        // Loaded Video & Query Tab

        public Color TabsAreaBackColor
        {
            get { return _TabsAreaBackColor; }
        }

        public Color TabSelectedGradientStart
        {
            get { return _TabSelectedGradientStart; }
        }

        public Color TabSelectedGradientEnd
        {
            get { return _TabSelectedGradientEnd; }
        }

        public Color TabUnfocusedGradientStart
        {
            get { return _TabUnfocusedGradientStart; }
        }

        public Color TabUnfocusedGradientEnd
        {
            get { return _TabUnfocusedGradientEnd; }
        }

        public Color CategoryBackColor
        {
            get { return _CategoryBackColor; }
        }

        public Color CategoryForeColor
        {
            get { return _CategoryForeColor; }
        }

        // Query Colors
        public Color QueryBackGround
        {
            get { return _QueryBackGround; }
        }

        public Color QueryForeGround
        {
            get { return _QueryForeGround; }
        }

        public Color QueryTabPageBackGround
        {
            get { return _QueryTabPageBackGround; }
        }

        public Color QueryTabPageForeGround
        {
            get { return _QueryTabPageForeGround; }
        }

        public Color QueryActiveTabGradientStart
        {
            // Returns the QueryActiveTabGradientStart setting if one was valid; otherwise it
            // returns whatever QueryTabPageBackGround resolved to during construction.
            get { return _QueryActiveTabGradientStart; }
        }

        public Color QueryActiveTabGradientEnd
        {
            get { return _QueryActiveTabGradientEnd; }
        }

        public Color QueryActiveTabForeGround
        {
            get { return _QueryActiveTabForeGround; }
        }

        public Color QueryInactiveTabGradientStart
        {
            // Backed by the key QueryTabInactiveTabGradientStart, not a key named after this
            // property.
            get { return _QueryInactiveTabGradientStart; }
        }

        public Color QueryInactiveTabGradientEnd
        {
            get { return _QueryInactiveTabGradientEnd; }
        }

        public Color QueryInactiveTabForeGround
        {
            get { return _QueryInactiveTabForeGround; }
        }

        public Color QueryButtonBackGround
        {
            get { return _QueryButtonBackGround; }
        }

        public Color QueryButtonForeGround
        {
            get { return _QueryButtonForeGround; }
        }

        public Color ContextMenuBackGround
        {
            get { return _ContextMenuBackGround; }
        }

        public Color ContextMenuForeGround
        {
            get { return _ContextMenuForeGround; }
        }

        public Color ContextMenuFrameInnerBorderColor
        {
            get { return _ContextMenuFrameInnerBorderColor; }
        }

        public Color ContextMenuFrameOuterBorderColor
        {
            get { return _ContextMenuFrameOuterBorderColor; }
        }

        public Color ContextMenuSelectedItemBorderColor
        {
            get { return _ContextMenuSelectedItemBorderColor; }
        }

        public Color ContextMenuSelectedItemColor
        {
            get { return _ContextMenuSelectedItemColor; }
        }

        public Color ContextMenuSeparatorColor
        {
            get { return _ContextMenuSeparatorColor; }
        }

        public Color ContextMenuStripeColor
        {
            get { return _ContextMenuStripeColor; }
        }

        public Color DividerLineColor
        {
            get { return _DividerLineColor; }
        }



    }
}
