using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.Navigation;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Provides a navigation UI component for presenting a hierarchy of information using
    /// a tree like user experience
    /// </summary>
    public class NGTreeNavigationBar : NavigationView
    {
        #region Private Fields

        /// <summary>
        /// Maps an ImageList index to the skin image name it was loaded from, so UpdateImages can
        /// reload that slot when the skin changes. Images added with a null name are left out and
        /// never refreshed.
        /// </summary>
        private Dictionary<int, String> m_Images;
        /// <summary>
        /// Flat index of every location by key, across all levels. Keys must be unique: the root
        /// and insert paths use Dictionary.Add and throw on a duplicate key, while the child paths
        /// skip duplicates.
        /// </summary>
        private Dictionary<string, NGTreeNavigationBarLocation> m_Locations;

        #endregion

        #region Public Fields

        // Summary:
        //     Fires when the selected location is changing.
        public EventHandler<Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNavigationBarLocation>> LocationSelectionChanging;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor that initializes the control
        /// </summary>
        public NGTreeNavigationBar()
        {
            m_Images = new Dictionary<int, string>();

            // Skinning is only hooked up at runtime, so the designer never touches SkinManager.
            // The handler is removed again in Dispose.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                InitSkin();
                SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            }

            m_Locations = new Dictionary<string, NGTreeNavigationBarLocation>();

            // Subscribe to the base bar selection event and re-raise it as the typed
            // LocationSelectionChanging event for listeners.
            BarSelectionChanging += new EventHandler<BarSelectionChangingEventArgs>(NGNavigationBar_BarSelectionChanging);

            ShowBorder = false;

            Font = new Font(ReviewHelper.Instance.NGFontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// If location selection changed trigger event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NGNavigationBar_BarSelectionChanging(object sender, BarSelectionChangingEventArgs e)
        {
            // Only NGTreeNavigationBarLocation bars are forwarded; any other Bar type is ignored
            // silently.
            if (e.Bar is NGTreeNavigationBarLocation)
            {
                NGTreeNavigationBarLocation location = e.Bar as NGTreeNavigationBarLocation;
                if (LocationSelectionChanging != null)
                {
                    LocationSelectionChanging(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNavigationBarLocation>(location));
                }
            }
        }

        /// <summary>
        /// Skin has changed react!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Init Skin
        /// </summary>
        private void InitSkin()
        {
            UpdateImages();
        }

        /// <summary>
        /// Update images
        /// </summary>
        private void UpdateImages()
        {
            // At this point ImageList may still be null, but only if no image has been registered,
            // because AddImage creates it before adding the first key. With an empty map the loop
            // does nothing.
            foreach (Int32 index in m_Images.Keys)
            {
                Image img = SkinManager.Instance.GetImage(m_Images[index]);
                // When the skin has no image under that name, the previous image stays in the slot
                // and is not cleared.
                if (img != null)
                {
                    ImageList.Images[index] = SkinManager.Instance.GetImage(m_Images[index]);
                }
            }

            Invalidate();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Virtual method to add an image to a internal list
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        public virtual Int32 AddImage(string imageName, Image img)
        {
            // The list is created lazily on the first image. Every later image is scaled to 19x18
            // at 32-bit depth with alpha.
            if (ImageList == null)
            {
                ImageList = new ImageList();
                ImageList.ColorDepth = ColorDepth.Depth32Bit;
                ImageList.ImageSize = new Size(19, 18);
            }

            int index = ImageList.Images.Add(img, Color.Transparent);

            // A null name still takes a list slot and returns its index, but that slot is never
            // refreshed on a skin change.
            if (imageName != null)
            {
                if (m_Images.ContainsKey(index))
                {
                    m_Images[index] = imageName;
                }
                else
                {
                    m_Images.Add(index, imageName);
                }
            }

            return index;
        }

        #endregion Public Methods

        #region Locations

        /// <summary>
        /// Add a child node to a parent
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="child"></param>
        public void AddLocation(NGTreeNode parentNode, NGTreeNode child)
        {
            AddRangeLocations(parentNode, new NGTreeNode[] { child });
        }

        /// <summary>
        /// Add multiple child nodes to a parent
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="children"></param>
        public void AddRangeLocations(NGTreeNode parentNode, NGTreeNode[] children)
        {
            // If parent is null this is zero level locations
            if (parentNode == null)
            {
                // Setting root locations
                foreach (NGTreeNode child in children)
                {
                    NGTreeNavigationBarLocation location = new NGTreeNavigationBarLocation(child.Key, child.Text, child.FullPath);
                    // Only the first left image index is used, and a node with no indices keeps
                    // the default image.
                    if (child.LeftImageIndices.Length > 0)
                    {
                        location.ImageIndex = child.LeftImageIndices[0];
                    }

                    location.Tag = child;

                    // Root locations are stored in the key map but are not added to Bars.
                    // SetNavigationRoot has to be called to show one.
                    m_Locations.Add(location.Key, location);

                    PopulateChildGroups(child, location);
                }
            }
            else
            {
                // Find where to add child
                NGTreeNavigationBarLocation parentLocation = GetLocation(parentNode.Key);

                // If the parent was never registered, the children are dropped without logging
                // anything.
                if (parentLocation == null)
                {
                    //Error no parent location found
                    return;
                }

                //Remove DataNA Tree node from collection.
                if (children.Length > 0)
                {
                    try
                    {
                        // Placeholder "data not available" entries are removed as soon as real
                        // children arrive. After a Remove the loop index still moves forward, so
                        // two placeholders in a row leave the second one in place.
                        for (int j = 0; j < parentLocation.Bars.Count; j++)
                        {
                            if (parentLocation.Bars[j].Tag is NGDataNATreeNode)
                            {
                                parentLocation.Bars.Remove(parentLocation.Bars[j]);
                            }
                        }
                    }
                    catch (Exception ex)
                    { ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString()); }
                }

                foreach (NGTreeNode child in children)
                {
                    NGTreeNavigationBarLocation location = new NGTreeNavigationBarLocation(child.Key, child.Text, child.FullPath);

                    parentLocation.Bars.Add(location);
                    location.Parent = parentLocation;
                    if (child.LeftImageIndices.Length > 0)
                    {
                        location.ImageIndex = child.LeftImageIndices[0];
                    }

                    location.Tag = child;
                    // An empty or duplicate key still puts the bar into the parent, but it is not
                    // indexed and its subtree is not expanded.
                    if (!string.IsNullOrEmpty(location.Key) && !m_Locations.ContainsKey(location.Key))
                    {
                        m_Locations.Add(location.Key, location);
                        PopulateChildGroups(child, location);
                    }
                }
            }
        }

        /// <summary>
        /// Insert a child at a certain location
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="child"></param>
        /// <param name="index"></param>
        public virtual void InsertLocation(NGTreeNode parentNode, NGTreeNode child, Int32 index)
        {
            // If parent is null this is zero level locations
            if (parentNode == null)
            {
                // Set root locations
                NGTreeNavigationBarLocation location = new NGTreeNavigationBarLocation(child.Key, child.Text, child.FullPath);
                location.Tag = child;
                if (child.LeftImageIndices.Length > 0)
                {
                    location.ImageIndex = child.LeftImageIndices[0];
                }

                // This does not populate child groups, unlike AddRangeLocations, so only the node
                // itself is mirrored.
                m_Locations.Add(location.Key, location);
            }
            else
            {
                // Find where to add child
                NGTreeNavigationBarLocation parentLocation = GetLocation(parentNode.Key);

                NGTreeNavigationBarLocation location = new NGTreeNavigationBarLocation(child.Key, child.Text, child.FullPath);
                // GetLocation returns null for an unknown parent key, and this path has no check
                // for that case.
                parentLocation.Bars.Insert(index, location);
                location.Parent = parentLocation;
                location.Tag = child;
                if (child.LeftImageIndices.Length > 0)
                {
                    location.ImageIndex = child.LeftImageIndices[0];
                }

                // Add throws when the key already exists or is null.
                m_Locations.Add(location.Key, location);
            }
        }

        /// <summary>
        /// Set root of the navigation bar
        /// </summary>
        /// <param name="root"></param>
        public void SetNavigationRoot(NGTreeNavigationBarLocation root)
        {
            // Only one root bar is ever shown. Replacing it leaves the key map as it was.
            Bars.Clear();
            Bars.Add(root);
        }

        /// <summary>
        /// Returns the root location of the location with the given key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public NGTreeNavigationBarLocation GetLocationRoot(string key)
        {
            NGTreeNavigationBarLocation l = null;

            if (m_Locations.ContainsKey(key))
            {
                l = m_Locations[key];

                // Walks the Parent links to the top. A location that has no parent is its own
                // root.
                for (NGTreeNavigationBarLocation location = m_Locations[key]; location != null; location = location.Parent)
                {
                    l = location;
                }

            }

            return l;
        }

        /// <summary>
        /// Returns a location based on a key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public NGTreeNavigationBarLocation GetLocation(string key)
        {
            // A null or empty key is logged as a warning and gives null instead of throwing.
            if (string.IsNullOrEmpty(key))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "location key is null");
            }
            else  if (m_Locations.ContainsKey(key))
            {
                return m_Locations[key];
            }

            return null;
        }

        /// <summary>
        /// Remove a location
        /// </summary>
        /// <param name="node"></param>
        public void RemoveLocation(NGTreeNode node)
        {
            // Children are removed first, depth first, so their keys leave the map before the
            // parent does.
            foreach (NGTreeNode n in node.Nodes)
            {
                RemoveLocation(n);
            }

            // Get location
            NGTreeNavigationBarLocation location = GetLocation(node.Key);

            if (location != null)
            {
                // test if tree node is root node.

                if (node.Parent == null || node.Parent.Text == "root")
                {
                    m_Locations.Remove(location.Key);
                }
                else
                {
                    NGTreeNavigationBarLocation parentLocation = location.Parent;

                    m_Locations.Remove(location.Key);

                    location.Parent = null;

                    // Parent must not be null here. This holds for locations that were added under
                    // a parent location.
                    parentLocation.Bars.Remove(location);
                }
            }
        }

        /// <summary>
        /// Clear locations
        /// </summary>
        public void ClearLocations()
        {
            // Clears the bar tree and the key index together so they stay consistent. The image
            // map is kept.
            Bars.Clear();
            m_Locations.Clear();
        }

        #endregion

        #region Operations

        /// <summary>
        /// Navigate to a specific location
        /// </summary>
        /// <param name="key"></param>
        public void NavigateTo(string key)
        {
            NGTreeNavigationBarLocation location = GetLocation(key);

            if (location != null)
            {
                // Setting SelectedBar raises BarSelectionChanging, which in turn fires
                // LocationSelectionChanging.
                SelectedBar = location;
            }
        }

        #endregion

        #region Private Methods

        private void PopulateChildGroups(NGTreeNode node, NGTreeNavigationBarLocation location)
        {
            if (!node.HasNodes)
            {
                return;
            }
            foreach (NGTreeNode child in node.Nodes)
            {
                // Loading placeholder nodes never become locations.
                if (child is NGLoadingTreeNode) { continue; }
                NGTreeNavigationBarLocation childLocation = new NGTreeNavigationBarLocation(child.Key, child.Text, child.FullPath);
                location.Bars.Add(childLocation);
                childLocation.Parent = location;
                childLocation.Tag = child;
                if (child.LeftImageIndices.Length > 0)
                {
                    childLocation.ImageIndex = child.LeftImageIndices[0];
                }

                // Children are still attached even when their key is empty or duplicate. Only
                // keyed children are recursed into, and a duplicate key keeps the first entry in
                // the map while its subtree is still expanded.
                if (!string.IsNullOrEmpty(childLocation.Key))
                {
                    if (!m_Locations.ContainsKey(childLocation.Key))
                    {
                        m_Locations.Add(childLocation.Key, childLocation);
                    }
                    PopulateChildGroups(child, childLocation);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property that returns the currently selected location
        /// </summary>
        public NGTreeNavigationBarLocation SelectedLocation
        {
            get { return SelectedBar as NGTreeNavigationBarLocation; }
        }

        /// <summary>
        /// Property that returns the root location
        /// </summary>
        public NGTreeNavigationBarLocation Root
        {
            get
            {
                if (this.Bars.Count > 0)
                {
                    // The root is taken to be the first top-level bar, which SetNavigationRoot
                    // places there.
                    return this.Bars[0] as NGTreeNavigationBarLocation;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Update location image from the node
        /// </summary>
        /// <param name="node"></param>
        public void UpdateLocationImage(NGTreeNode node)
        {
            NGTreeNavigationBarLocation location = GetLocation(node.Key);
            if (location != null && node.LeftImageIndices.Length > 0)
            {
                location.ImageIndex = node.LeftImageIndices[0];
            }
        }

        /// <summary>
        /// Update location text from the node
        /// </summary>
        /// <param name="node"></param>
        public void UpdateLocationText(NGTreeNode node)
        {
            NGTreeNavigationBarLocation location = GetLocation(node.Key);
            if (location != null)
            {
                location.Text = node.Text;
            }
        }
    }

    /// <summary>
    /// Class to represent a navigation location in the bar
    /// </summary>
    public class NGTreeNavigationBarLocation : Bar
    {
        #region Private fields

        private string m_Key;
        private string m_Path;
        private NGTreeNavigationBarLocation m_Parent;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that takes a key as parameter
        /// </summary>
        /// <param name="key"></param>
        public NGTreeNavigationBarLocation(string key, string text)
            : base(text)
        {
            m_Key = key;
        }

        /// <summary>
        /// Constructor that takes a key and path as parameters
        /// </summary>
        /// <param name="key"></param>
        public NGTreeNavigationBarLocation(string key, string text, string path)
            : base(text)
        {
            m_Key = key;
            m_Path = path;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property that returns the key
        /// </summary>
        public string Key
        {
            get { return m_Key; }
        }

        /// <summary>
        /// Property that returns the path
        /// </summary>
        public string Path
        {
            get { return m_Path; }
        }

        /// <summary>
        /// Property that returns the Parent
        /// </summary>
        public NGTreeNavigationBarLocation Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        #endregion
    }

    public class NGDataNATreeNode : NGTreeNode
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text"></param>
        public NGDataNATreeNode(string text)
        {
            this.Text = ReviewLocalizationManager.Instance.LocalizeString(text);
            // A fresh GUID gives each placeholder a key that cannot clash with a real node in the
            // key map.
            this.Key = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Used for Clone Node in Syncfusion api
        /// </summary>
        /// <param name="key"></param>
        /// <param name="items"></param>
        private NGDataNATreeNode(string key, string[] items)
            : base(key, items)
        {

        }
        #endregion 

        #region Internal Methods
        /// <summary>
        /// Draw DataNA Message.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="foreColor"></param>
        /// <param name="node"></param>
        /// <param name="bounds"></param>
        /// <param name="_indent"></param>
        internal void DrawInColumn(System.Drawing.Graphics g, System.Drawing.Color foreColor, Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdv node, System.Drawing.Rectangle bounds, int _indent)
        {
            int lx = 0;
            // Level 1 gets a fixed offset of 10 px. Deeper levels are indented by _indent per
            // level past the first, plus 5. For example, level 3 with _indent 16 gives 16*2+5 = 37
            // px.
            int indentWidth = node.Level - 1;
            if (indentWidth != 0)
            {
                lx = _indent * indentWidth + 5;
            }
            else
            {
                lx = 10;
            }
            float texWidth = g.MeasureString(this.Text, node.Font).Width;
            RectangleF rectf = new RectangleF(bounds.Left + lx, bounds.Y + 2, texWidth, bounds.Height);
            g.DrawString(this.Text, node.Font, new SolidBrush(foreColor), rectf);

        }
        /// <summary>
        /// When hover draw in column.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="node"></param>
        /// <param name="bounds"></param>
        /// <param name="_indent"></param>
        internal void DrawInColumn(System.Drawing.Graphics g, Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdv node, System.Drawing.Rectangle bounds, int _indent)
        {
            int lx = 0;
            int indentWidth = node.Level - 1;
            if (indentWidth != 0)
            {
                lx = _indent * indentWidth + 5;
            }
            else
            {
                lx = 10;
            }
            float texWidth = g.MeasureString(this.Text, node.Font).Width;
            RectangleF rectf = new RectangleF(bounds.Left + lx, bounds.Y + 2, texWidth, bounds.Height);
            g.DrawString(this.Text, node.Font, new SolidBrush(node.TextColor), rectf);
        }
        #endregion 

    }
}
