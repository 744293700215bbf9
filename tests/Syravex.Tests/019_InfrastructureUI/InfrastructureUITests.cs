using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using SharpLibrary.WinControls;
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
        /// focus leaves the window open. Collapsing a header hides its three rows. (The grid keeps
        /// its items in static fields: one window a run.)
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
                object items = typeof(ExtendedListView).GetField("m_SortedPropertyItemsList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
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
    }
}
