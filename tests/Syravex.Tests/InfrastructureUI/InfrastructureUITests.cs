using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using SharpLibrary.WinControls;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.UIExtensions;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Xunit;

namespace Syravex.Tests.InfrastructureUI
{
    /// <summary>
    /// 019's test window and the workspace and UI adapter the client modules rest on.
    /// </summary>
    public class InfrastructureUITests
    {
        /// <summary>
        /// The test window opens and its property grid shows the two headers and six items its
        /// Load adds, one 16 pixel row each. Clicking item 4 leaves item 6 (selected when the grid
        /// first paints) its value; clicking item 5 shows its drop-down button, whose losing the
        /// focus leaves the window open. Collapsing a header hides its three rows.
        /// </summary>
        [Fact]
        public void TestWindowShowsItsPropertyGrid()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Application.DoEvents();
                ExtendedListView grid = (ExtendedListView)form.Controls.Find("customPropertyGrid1", true).Single();
                Assert.True(grid.Visible);
                Assert.Equal(8 * 16 + 1, grid.Height);

                grid.Refresh();
                MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                mouseDown.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 40, 3 * 16 + 8, 0) });
                object items = typeof(ExtendedListView).GetField("m_SortedPropertyItemsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                Assert.Equal("None", ((SortedDictionary<string, PropertyItem>)items)["item 6"].SelectedValue);

                mouseDown.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 40, 2 * 16 + 8, 0) });
                Control button = grid.Controls.OfType<ExtendedDropwDownButton>().Single();
                Assert.True(button.Visible);
                typeof(Control).GetMethod("OnLostFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                Assert.False(form.IsDisposed);

                form.Controls.OfType<Button>().Single(b => b.Text == "button1").PerformClick();
                Assert.Equal(5 * 16 + 1, grid.Height);
            }
        }

        /// <summary>
        /// Two lists on one screen each keep their own headers and items and are sized by their
        /// own rows (header and item: two 16 pixel rows).
        /// </summary>
        [Fact]
        public void TwoListsKeepTheirOwnRows()
        {
            using (ExtendedListView first = new ExtendedListView())
            using (ExtendedListView second = new ExtendedListView())
            {
                first.AddHeaderItem("Video", "Video", null);
                first.AddItem("Video", "Quality", null, "High", "", null);
                second.AddHeaderItem("Video", "Video", null);
                second.AddItem("Video", "Quality", null, "Low", "", null);

                Assert.Equal(2 * 16 + 1, first.Height);
                Assert.Equal(2 * 16 + 1, second.Height);
            }
        }

        /// <summary>
        /// An edit cancelled because the user clicked another node gives the edited node its text
        /// back and leaves the newly selected node as it was.
        /// </summary>
        [Fact]
        public void CancelledEditRestoresTheEditedNode()
        {
            SkinLoad.Ensure();
            using (NGCustomTreeList tree = new NGCustomTreeList())
            {
                TreeNodeAdv north = new TreeNodeAdv("North");
                TreeNodeAdv south = new TreeNodeAdv("South");
                tree.Nodes.Add(north);
                tree.Nodes.Add(south);
                tree.LabelEdit = true;
                tree.SelectedNode = north;
                tree.BeginEdit();

                tree.SelectedNode = south;
                tree.EndEdit(true);

                Assert.Equal("North", north.Text);
                Assert.Equal("South", south.Text);
            }
        }

        /// <summary>
        /// A SmartPartClosing handler that cancels keeps the smart part in the tab workspace;
        /// without it Close removes the part and its page.
        /// </summary>
        [Fact]
        public void TabWorkspaceCloseCanBeCancelled()
        {
            using (ExtendedTabWorkSpace workspace = new ExtendedTabWorkSpace())
            {
                UserControl part = new UserControl();
                workspace.Show(part);
                Assert.Contains(part, workspace.SmartParts);
                Assert.Single(workspace.Pages);

                bool cancel = true;
                workspace.SmartPartClosing += (s, e) => e.Cancel = cancel;
                workspace.Close(part);
                Assert.Contains(part, workspace.SmartParts);

                cancel = false;
                workspace.Close(part);
                Assert.DoesNotContain(part, workspace.SmartParts);
                Assert.Empty(workspace.Pages);
            }
        }

        /// <summary>
        /// A file name box that excludes the characters of a character class loses only those:
        /// the brackets and digits of "clip[1]" stay, the typed '<' goes.
        /// </summary>
        [Fact]
        public void ExcludedCharactersRemoveOnlyTheMatchedOnes()
        {
            using (Form form = new Form())
            using (BalloonErrorProvider provider = new BalloonErrorProvider())
            {
                TextBox fileName = new TextBox();
                form.Controls.Add(fileName);
                form.Show();
                provider.SetError(fileName, "A file name cannot contain any of: # @ / \\ : * ? < > | \"");
                provider.SetExcludedCharacters(fileName, "[#@/\\\\:*?<>|\"]");

                fileName.Text = "clip[1]<";

                Assert.Equal("clip[1]", fileName.Text);
            }
        }

        /// <summary>
        /// A combo box registered as a UI extension site gets its items through the combo adapter,
        /// and removing the extension takes the item out again.
        /// </summary>
        [Fact]
        public void ComboBoxSiteTakesItemsThroughItsAdapter()
        {
            WorkItem root = new WorkItem();
            UIElementAdapterFactoryCatalog catalog = new UIElementAdapterFactoryCatalog();
            catalog.RegisterFactory(new ExtendedComboBoxUIAdapterFactory());
            root.Services.Add<IUIElementAdapterFactoryCatalog>(catalog);

            TextComboBox combo = new TextComboBox();
            root.UIExtensionSites.RegisterSite("Layouts", combo);
            ExtendedComboBoxItem item = new ExtendedComboBoxItem("2x2");
            root.UIExtensionSites["Layouts"].Add(item);
            Assert.Equal(new object[] { "2x2" }, combo.Items.Cast<object>().ToArray());

            root.UIExtensionSites["Layouts"].Remove(item);
            Assert.Empty(combo.Items);
        }

        /// <summary>
        /// A header's order registered again once its menu holds a separator (put there by the
        /// first order) reorders the items.
        /// </summary>
        [Fact]
        public void MenuOrderRegisteredAgainReordersAMenuWithASeparator()
        {
            SkinLoad.Ensure();
            using (ExtendedToolBarStrip strip = new ExtendedToolBarStrip())
            {
                ExtendedToolStripBarItemCollection site = new ExtendedToolStripBarItemCollection(strip);
                IUIElementAdapter adapter = site;
                ExtendedToolBarMenuItemWrapper header = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(new Button(), "View");
                adapter.Add(header);
                site.OrderMenuItems("View", "Open", "-", "Save");
                NGToolStripMenuItemCollection items = new NGToolStripMenuItemCollection();
                items.Add(new NGToolStripMenuItem("Open"));
                items.Add(new NGToolStripMenuItem("Save"));
                adapter.Add(ExtendedToolBarMenuItemWrapper.CreateNewChildItem(items, "View"));
                Assert.Equal(new[] { "Open", "-", "Save" }, header.Menu.Items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Text).ToArray());

                site.OrderMenuItems("View", "Save", "Open");
                Assert.Equal(new[] { "Save", "Open" }, header.Menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            }
        }
    }
}
