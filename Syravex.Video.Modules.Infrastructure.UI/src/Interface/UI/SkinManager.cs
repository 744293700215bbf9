/*
 * Singleton that loads UI skins from DLLs in a Skins folder and serves the selected skin's values
 * to controls. Each skin DLL carries three things: an embedded XML document of per-control
 * properties, embedded images and icons, and a XAML resource dictionary. Common.dll is registered
 * without XML; it is the image and icon fallback and the base merged dictionary. Selecting a skin,
 * by property, menu item or toggle, clears the image cache, saves the name in settings, moves the
 * menu check, swaps the active XML and merged dictionary, then raises SkinChanged. Skin names are
 * keyed in lowercase throughout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using System.IO;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Resources;
using Syravex.Video.Modules.Infrastructure.UI.Properties;
using System.Globalization;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Video.Modules.Infrastructure.Interface;
using SharpLibrary;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class SkinManager
    {
        #region Fields and Properties

        /// <summary>
        /// Lowercased to "common", this is the key under which Common.dll's assembly and XAML
        /// dictionary are stored; GetImage and GetIcon reach the same key from COMMON_DLL's file
        /// name.
        /// </summary>
        const string COMMON_SKIN_NAME = "Common";
        const string COMMON_DLL = "Common.dll";
        const string RESOURCES = "Resources";
        /// <summary>
        /// XML document of the selected skin, the one GetInt, GetBool, GetColor and GetColorBlend
        /// query; it is replaced together with m_SelectedSkinName.
        /// </summary>
        private XmlDocument m_SelectedSkin;
        /// <summary>
        /// Menu item currently checked, so the setter can uncheck it before checking the new one.
        /// </summary>
        private NGToolStripMenuItem m_PrevSkin;
        /// <summary>
        /// Lowercase key of the selected skin into m_Skins, m_Assemblies, m_SkinMenuItems and
        /// SkinsResources.
        /// </summary>
        private string m_SelectedSkinName;
        /// <summary>
        /// This collection contains all skin's name and Xml Document 
        /// </summary>
        private Dictionary<string, XmlDocument> m_Skins = new Dictionary<string, XmlDocument>();
        /// <summary>
        /// This collection contains the skin assemblies that hold the images
        /// </summary>
        private Dictionary<string, Assembly> m_Assemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Filled by AddMenuItems with the same keys as m_Skins; SelectMenuItem indexes it, so the
        /// SelectedSkin setter needs AddMenuItems to have run first.
        /// </summary>
        private Dictionary<string, NGToolStripMenuItem> m_SkinMenuItems = new Dictionary<string, NGToolStripMenuItem>();
        /// <summary>
        /// Lowercase skin names in the order their DLLs were found; ToggleSkin cycles through this
        /// order. The common assembly has no entry here.
        /// </summary>
        private List<string> m_ToggleSkinsCollection = new List<string>();
        /// <summary>
        /// Images by resource name for the selected skin only; the SelectedSkin setter clears it so
        /// a skin change reloads every image.
        /// </summary>
        private Dictionary<string, Image> m_CachedImages = new Dictionary<string, Image>();
        private Dictionary<string, ResourceDictionary> SkinsResources { get { return XamlResources.Skins; } }
        public event EventHandler SkinChanged;
        private Collection<ResourceDictionary> m_MergedDictionaries { get { return XamlResources.Merged; } }

        /// <summary>
        /// The skins' WPF resource dictionaries. They are kept out of SkinManager's own fields, so
        /// that SkinManager and the WinForms part of the skins (colours, images, icons) load where
        /// WPF's assemblies are missing (Mono); there only the XAML steps fail.
        /// </summary>
        private static class XamlResources
        {
            public static readonly Dictionary<string, ResourceDictionary> Skins = new Dictionary<string, ResourceDictionary>();
            public static readonly Collection<ResourceDictionary> Merged = new Collection<ResourceDictionary>();
        }

        /// <summary>
        /// Created on the first read of Instance, which also runs the whole skin load.
        /// </summary>
        private static SkinManager m_Instance;

        #endregion

        #region Constructor

        private SkinManager()
        {
            // An empty saved value stays empty and a null one becomes "default"; either way
            // LoadSkins replaces a name that is not a loaded skin with "default", so "" ends up as
            // "default".
            m_SelectedSkinName = ReviewHelper.Instance.Settings.GetString("DefaultSkinName");
            if (!string.IsNullOrEmpty(m_SelectedSkinName))
                m_SelectedSkinName = m_SelectedSkinName.ToLower();
            if (m_SelectedSkinName == null)
                m_SelectedSkinName = "Default".ToLower();

            LoadSkins();
        }

        #endregion

        #region Methods

        public void ToggleSkin()
        {
            // Steps to the next skin in load order, wrapping around: with three skins and the
            // current one at index 2, j = (2 + 1) % 3 = 0. A current name not in the list selects
            // the first; with no skins loaded the indexing throws ArgumentOutOfRangeException.
            var i = m_ToggleSkinsCollection.IndexOf(m_SelectedSkinName);
            // not such a skin
            if (i == -1)
            {
                SelectedSkin = m_ToggleSkinsCollection[0];
                return;
            }

            int j = (i + 1) % m_ToggleSkinsCollection.Count;
            SelectedSkin = m_ToggleSkinsCollection[j];
        }

        public void AddMenuItems()
        {
            // Builds a "Skins" menu (F6) with one checkable item per loaded skin, a separator and
            // a Ctrl+S "Toggle Skin" item, then adds it under "ViewMenuHeader" in the ToolBarStrip
            // UI extension site. It fills m_SkinMenuItems with Add, so a second call would throw
            // on duplicate keys.
            NGToolStripMenuItem menuSkinsItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Skins"), null, Shortcut.F6, null);

            NGToolStripMenuItemCollection wrapper = new NGToolStripMenuItemCollection();

            NGToolStripMenuItem item;
            foreach (string skinName in m_Skins.Keys)
            {
                item = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString(skinName), null, Shortcut.None, null);
                item.Click += item_Click;
                // The tag carries the lowercase dictionary key, which item_Click passes to
                // SelectedSkin.
                item.Tag = skinName;
                // The initial check is found by comparing the lowercased localized caption with
                // the localized selected name, so it depends on the localization returning
                // matching text.
                if (item.Text.ToLower() == ReviewLocalizationManager.Instance.LocalizeString(m_SelectedSkinName.ToLower()))
                {
                    m_PrevSkin = item;
                    item.Checked = true;
                }
                menuSkinsItem.DropDownItems.Add(item);
                m_SkinMenuItems.Add(skinName, item);
            }
            
            menuSkinsItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            NGToolStripMenuItem menuToggleSkin = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Toggle Skin"), null, Shortcut.CtrlS, new System.EventHandler(OnToggleSkin));
            menuSkinsItem.DropDownItems.Add(menuToggleSkin);
            
            wrapper.Add(menuSkinsItem);
            
            var menu = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(wrapper, "ViewMenuHeader");
            ReviewHelper.Instance.WorkItem.UIExtensionSites["ToolBarStrip"].Add<ExtendedToolBarMenuItemWrapper>(menu);
        }

        private void OnToggleSkin(Object sender, EventArgs e)
        {
            this.ToggleSkin();
        }

        private void item_Click(object sender, EventArgs e)
        {
            NGToolStripMenuItem item = sender as NGToolStripMenuItem;
            // change the skin
            SelectedSkin = item.Tag as string;
        }

        public string SelectedSkin
        {
            get { return m_SelectedSkinName; }
            // value may be in any case; it is lowercased for every lookup. The cache is cleared
            // before anything can reload images, the name and XML are swapped before the merged
            // dictionary changes, and SkinChanged comes last so handlers read the new skin through
            // the getters. A name missing from m_SkinMenuItems or m_Skins throws
            // KeyNotFoundException after the setting has been saved.
            set
            {
                // clear all the cached images
                m_CachedImages.Clear();
                // setting default skin application
                ReviewHelper.Instance.Settings.SetString("DefaultSkinName", value);

                // remove the check from old skin
                if (m_PrevSkin != null)
                    m_PrevSkin.Checked = false;
                // give the check to the new skin
                SelectMenuItem(value.ToLower());
                m_SelectedSkinName = value.ToLower();
                // use selected skin
                m_SelectedSkin = m_Skins[value.ToLower()];

                // A failure here is shown in a message box and does not stop SkinChanged from
                // being raised.
                UpdateCurruntSkinResourceDictionary(m_SelectedSkinName);

                // notify view to apply changes on each registered control
                if (this.SkinChanged != null)
                {
                    // Raised with null event args.
                    this.SkinChanged(this, null);
                }

            }
        }

        private void SelectMenuItem(string name)
        {
            // Throws KeyNotFoundException when the name has no menu item, for example before
            // AddMenuItems has run.
            NGToolStripMenuItem item = m_SkinMenuItems[name.ToLower()];
            item.Checked = true;
            m_PrevSkin = item;
        }

        public static SkinManager Instance
        {
            get
            {
                // First access runs the constructor and so LoadSkins, including any message boxes
                // it shows on failure.
                if (m_Instance == null)
                    m_Instance = new SkinManager();
                return m_Instance;
            }
        }

        /// <summary>
        /// This function is for  special call to get WPF Image
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage GetWPFBitmapImage(string imageName)
        {
            // Converts the selected skin's image through an in-memory PNG; OnLoad makes EndInit
            // read the whole stream, so it can be disposed when the using block ends. An unknown
            // name gives null from GetImage, and Save then throws NullReferenceException; the cast
            // needs the resource to decode to a Bitmap.
            System.Drawing.Bitmap wpfElement = (System.Drawing.Bitmap)GetImage(imageName);
            System.Windows.Media.Imaging.BitmapImage wpfBitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                wpfElement.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                memoryStream.Position = 0;
                wpfBitmapImage.BeginInit();
                wpfBitmapImage.StreamSource = memoryStream;
                wpfBitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                wpfBitmapImage.EndInit();
            }
            return wpfBitmapImage;
        }
        /// <summary>
        /// This function is for getting the image from each assembly
        /// </summary>
        public Image GetImage(string imageName)
        {
            // Null or empty names return null without touching the cache.
            if (string.IsNullOrEmpty(imageName))
                return null;

            // first look into the cache images
            if (m_CachedImages.ContainsKey(imageName))
                return m_CachedImages[imageName];

            // Resource names are the assembly's file name without extension, a dot, then
            // imageName; for example "play.png" in Blue.dll is looked up as "Blue.play.png".
            Stream stream = m_Assemblies[m_SelectedSkinName].GetManifestResourceStream(Path.GetFileNameWithoutExtension(m_Assemblies[m_SelectedSkinName].Location) + "." + imageName);
            //lazy, if not found try to get from common
            if (stream == null)
            {
                // Fallback to the common assembly under its lowercase key, e.g. "Common.play.png";
                // if Common.dll was not loaded, the key "common" is missing and this throws.
                stream = m_Assemblies[Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL).ToLower()].GetManifestResourceStream(Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL) + "." + imageName);
                m_Assemblies[Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL).ToLower()].GetManifestResourceNames();
            }
                

            if (stream == null)
                return null;

            // The stream is left open because a GDI+ image created from a stream needs that stream
            // for the image's lifetime.
            Image image = Image.FromStream(stream);

            if (m_CachedImages.ContainsKey(imageName))
                m_CachedImages[imageName] = image;
            else
                m_CachedImages.Add(imageName, image);

            return image;
        }

        public Icon GetIcon(string iconName)
        {
            if (string.IsNullOrEmpty(iconName))
                return null;
            // Same lookup order as GetImage but without caching, so each call builds a new Icon.
            // The finally closes the stream on every path, including when the Icon constructor
            // throws.
            Stream stream = null;
            try
            {
                stream = m_Assemblies[m_SelectedSkinName].GetManifestResourceStream(Path.GetFileNameWithoutExtension(m_Assemblies[m_SelectedSkinName].Location) + "." + iconName);
                //lazy, if not found try to get from common
                if (stream == null)
                {
                    stream = m_Assemblies[Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL).ToLower()].GetManifestResourceStream(Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL) + "." + iconName);
                    m_Assemblies[Path.GetFileNameWithoutExtension(SkinManager.COMMON_DLL).ToLower()].GetManifestResourceNames();
                }

                if (stream == null)
                    return null;

                Icon icon = new Icon(stream);

                return icon;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Once LoadSkinsResources has run, index 0 holds the common dictionary and index 1 the
        /// selected skin's.
        /// </summary>
        public Collection<ResourceDictionary> MergedDictionaries
        {
            get { return m_MergedDictionaries; }
        }


        /// <summary>
        /// This function is for updating current skin resource dictionaries
        /// </summary>
        private void UpdateCurruntSkinResourceDictionary(string skinName)
        {
            // Any exception, including SkinsResources having no entry for the skin or WPF failing
            // to load, is shown in a message box and swallowed.
            try
            {
                MergeSkinResourceDictionary(skinName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The WPF steps of UpdateCurruntSkinResourceDictionary, in their own method so that its
        /// catch also takes a failure to load WPF itself.
        /// </summary>
        private void MergeSkinResourceDictionary(string skinName)
        {
            //clear first
            for (int i = m_MergedDictionaries.Count - 1; i > 0; i--)
                m_MergedDictionaries.RemoveAt(i);
            // The loop above stops at index 1, so index 0, the common dictionary added by
            // LoadSkinsResources, stays and the skin's dictionary becomes index 1. A skin with no
            // XAML dictionary throws KeyNotFoundException.
            m_MergedDictionaries.Add(SkinsResources[skinName]);
        }

        private void LoadReource(Assembly assembly, string fileName, string skinName)
        {
            // The XAML resource is named with the assembly file name twice, e.g. "Blue.Blue.xaml".
            // A missing resource gives a null stream, XmlReader.Create then throws, and LoadSkins'
            // catch reports it, which also stops the remaining skins' dictionaries from loading.
            using (Stream themeFile = assembly.GetManifestResourceStream(string.Format("{0}.{0}.xaml", fileName)))
            {
                // Stored under skinName, the lowercase key from m_Assemblies; Add throws
                // ArgumentException on a duplicate key.
                ResourceDictionary xamlResources = (ResourceDictionary)XamlReader.Load(XmlReader.Create(themeFile));
                if (SkinsResources.ContainsKey(fileName.ToLower()))
                    SkinsResources.Add(skinName, xamlResources);
                else
                    SkinsResources.Add(skinName, xamlResources);
            }
        }

        /// <summary>
        /// This function is for loading all skin assemblies from the Skins folder
        /// </summary>
        private void LoadSkins()
        {
            try
            {
                string layoutexistspath = null;
                var dirinfo = new DirectoryInfo(Directory.GetCurrentDirectory());
                // Uses the Skins subfolder of the current directory when it exists, otherwise
                // bin\Debug under the current directory.
                if (dirinfo.GetDirectories("Skins") != null && dirinfo.GetDirectories("Skins").Length > 0)
                {
                    layoutexistspath = Directory.GetCurrentDirectory();
                }
                else
                {
                    layoutexistspath = Directory.GetCurrentDirectory() + @"\bin\Debug";
                }

                // Only DLLs directly inside Skins are scanned, and the order GetFiles returns sets
                // the toggle order.
                foreach (string dllname in Directory.GetFiles(layoutexistspath + "\\Skins", "*.dll"))
                {
                    Assembly assembly = Assembly.LoadFrom(dllname);
                    string fileName = Path.GetFileNameWithoutExtension(dllname);
                    string currentSkinName = null;
                    // it is the common file
                    if (Path.GetFileName(dllname).ToLower() == SkinManager.COMMON_DLL.ToLower())
                    {
                        // Common.dll, matched case-insensitively, is kept for images, icons and
                        // XAML only; it gets no XML document, menu item or toggle slot.
                        currentSkinName = COMMON_SKIN_NAME;
                    }

                    else
                    {
                        // first load all manifest names
                        string[] names = assembly.GetManifestResourceNames();

                        // The skin description is the embedded XML named with the file name twice,
                        // e.g. "Blue.Blue.xml"; a DLL without it is skipped and its assembly is
                        // not kept.
                        Stream stream = assembly.GetManifestResourceStream(fileName + "." + Path.GetFileNameWithoutExtension(dllname) + ".xml");
                        if (stream != null)
                        {
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.Load(stream);
                            // The skin's name comes from the "name" attribute of the document's
                            // second child node, not from the file name. Two skins with the same
                            // name make Add throw, which ends loading through the catch below.
                            currentSkinName = xmlDocument.ChildNodes[1].Attributes["name"].Value;
                            m_Skins.Add(currentSkinName.ToLower(), xmlDocument);
                            m_ToggleSkinsCollection.Add(currentSkinName.ToLower());
                        }
                    }

                    if (currentSkinName != null)
                        m_Assemblies.Add(currentSkinName.ToLower(), assembly);
                }
                // An unknown or empty saved name falls back to "default"; if no skin has that name
                // either, the lookup throws and the catch reports it with m_SelectedSkin left
                // null.
                if (!m_Skins.ContainsKey(m_SelectedSkinName))
                    m_SelectedSkinName = "Default".ToLower();

                m_SelectedSkin = m_Skins[m_SelectedSkinName];

                // The XAML dictionaries come last, once the colours, images and icons are in place:
                // where WPF cannot load (Mono) this throws, and the catch below reports it.
                LoadSkinsResources();
            }
            catch (Exception ex)
            {
                // Errors are shown, not rethrown, so construction still completes with whatever
                // was loaded before the failure.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Reads each loaded skin's XAML resource dictionary, merges the common one and then the
        /// selected skin's. The WPF types are used only here and below, so a failure to load WPF
        /// is thrown at the call, inside LoadSkins' try.
        /// </summary>
        private void LoadSkinsResources()
        {
            // Each registered assembly, the common one included, must carry its XAML resource; the
            // first one missing stops the loop.
            foreach (KeyValuePair<string, Assembly> skin in m_Assemblies)
                LoadReource(skin.Value, Path.GetFileNameWithoutExtension(skin.Value.Location), skin.Key);

            //add general dictionary
            m_MergedDictionaries.Add(SkinsResources[COMMON_SKIN_NAME.ToLower()]);

            // The common dictionary was just added at index 0; this call adds the selected skin's
            // at index 1, the only slot later skin changes replace.
            UpdateCurruntSkinResourceDictionary(m_SelectedSkinName);
        }

        public int GetInt(string controlName, string propertyName)
        {
            try
            {
                // Reads the "value" attribute of /Skin/controlName/propertyName in the selected
                // skin's XML; a missing node or attribute, or a non-integer value, yields 0.
                XmlNode node = m_SelectedSkin.SelectSingleNode("/Skin/" + controlName);
                if (node == null)
                    return 0;

                XmlNode property = node.SelectSingleNode(propertyName);
                if (property == null)
                    return 0;

                // An empty property with a linkedValue such as "Panel.Height" is redirected to
                // /Skin/Panel/Height. Only one hop is taken: the target's own linkedValue is not
                // followed, and a missing target throws into the catch.
                if (property.ChildNodes.Count == 0 && property.Attributes["linkedValue"] != null)
                {
                    var val = property.Attributes["linkedValue"].Value;
                    var props = val.Split('.');
                    node = m_SelectedSkin.SelectSingleNode("/Skin/" + props[0]);
                    property = node.SelectSingleNode(props[1]);
                }
                return Convert.ToInt32(property.Attributes["value"].Value);
            }
            catch (Exception ex)
            {

                return 0;
            }
        }

        public bool GetBool(string controlName, string propertyName)
        {
            try
            {
                // Same lookup and one-hop linkedValue redirect as GetInt, but parsed with
                // Convert.ToBoolean, so only "true" or "false" in any letter case parse; anything
                // else yields false.
                XmlNode node = m_SelectedSkin.SelectSingleNode("/Skin/" + controlName);
                if (node == null)
                    return false;

                XmlNode property = node.SelectSingleNode(propertyName);
                if (property == null)
                    return false;

                if (property.ChildNodes.Count == 0 && property.Attributes["linkedValue"] != null)
                {
                    var val = property.Attributes["linkedValue"].Value;
                    var props = val.Split('.');
                    node = m_SelectedSkin.SelectSingleNode("/Skin/" + props[0]);
                    property = node.SelectSingleNode(props[1]);
                }
                return Convert.ToBoolean(property.Attributes["value"].Value);
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        public Color GetColor(string controlName, string propertyName)
        {
            try
            {
                // Color.Empty stands for an absent or unreadable colour, whether the node is
                // missing or parsing fails.
                XmlNode node = m_SelectedSkin.SelectSingleNode("/Skin/" + controlName);
                if (node == null)
                    return Color.Empty;

                XmlNode property = node.SelectSingleNode(propertyName);
                if (property == null)
                    return Color.Empty;

                if (property.ChildNodes.Count == 0 && property.Attributes["linkedValue"] != null)
                {
                    var val = property.Attributes["linkedValue"].Value;
                    var props = val.Split('.');
                    node = m_SelectedSkin.SelectSingleNode("/Skin/" + props[0]);
                    property = node.SelectSingleNode(props[1]);
                }
                // A is optional and defaults to 255 (opaque); R, G and B are required. For example
                // R=10, G=20, B=30 gives FromArgb(255, 10, 20, 30); a missing or out-of-range
                // component throws and yields Color.Empty.
                int a = property.Attributes["A"] == null ? 255 : int.Parse(property.Attributes["A"].Value);
                int r = int.Parse(property.Attributes["R"].Value);
                int g = int.Parse(property.Attributes["G"].Value);
                int b = int.Parse(property.Attributes["B"].Value);
                return Color.FromArgb(a, r, g, b);
            }
            catch (Exception ex)
            {
                return Color.Empty;
            }
        }

        public System.Drawing.Drawing2D.ColorBlend GetColorBlend(string controlName, string propertyName)
        {
            try
            {
                // A missing control or property gives a white-to-black blend, while any failure
                // while reading gives red-to-green; the two defaults differ.
                XmlNode node = m_SelectedSkin.SelectSingleNode("/Skin/" + controlName);
                if (node == null)
                    return new System.Drawing.Drawing2D.ColorBlend() { Colors = new Color[] { Color.White, Color.Black }, Positions = new float[] { 0f, 1f } };

                XmlNode property = node.SelectSingleNode(propertyName);

                System.Globalization.NumberFormatInfo nif = new System.Globalization.NumberFormatInfo();
                // Positions are parsed with "." as the decimal separator whatever the current
                // culture, so "0.5" reads as 0.5 even where the culture uses a comma.
                nif.NumberDecimalSeparator = ".";

                if (property == null)
                    return new System.Drawing.Drawing2D.ColorBlend() { Colors = new Color[] { Color.White, Color.Black }, Positions = new float[] { 0f, 1f } };

                if (property.ChildNodes.Count == 0 && property.Attributes["linkedValue"] != null)
                {
                    var val = property.Attributes["linkedValue"].Value;
                    var props = val.Split('.');
                    node = m_SelectedSkin.SelectSingleNode("/Skin/" + props[0]);
                    property = node.SelectSingleNode(props[1]);
                }

                // The property's first child lists colour nodes (A optional, as in GetColor) and
                // its second lists position nodes, e.g. white and black at 0 and 1. Both arrays
                // are sized by the colour count, so extra positions throw into the catch and
                // missing ones stay 0.
                Color[] colors = new Color[property.FirstChild.ChildNodes.Count];
                float[] palettes = new float[property.FirstChild.ChildNodes.Count];

                int i = 0;
                foreach (XmlNode colorNode in property.FirstChild.ChildNodes)
                {
                    int a = colorNode.Attributes["A"] == null ? 255 : int.Parse(colorNode.Attributes["A"].Value);
                    int r = int.Parse(colorNode.Attributes["R"].Value);
                    int g = int.Parse(colorNode.Attributes["G"].Value);
                    int b = int.Parse(colorNode.Attributes["B"].Value);
                    colors[i] = Color.FromArgb(a, r, g, b);
                    i++;
                }
                i = 0;
                foreach (XmlNode palettesNode in property.ChildNodes[1].ChildNodes)
                {
                    palettes[i] = float.Parse(palettesNode.InnerText, nif);
                    i++;
                }

                return new System.Drawing.Drawing2D.ColorBlend() { Colors = colors, Positions = palettes };
            }
            catch (Exception)
            {
                return new System.Drawing.Drawing2D.ColorBlend() { Colors = new Color[] { Color.Red, Color.Green }, Positions = new float[] { 0f, 1f } };
            }
        }
        #endregion
    }
}
