using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Syravex.Tests.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree;
using Xunit;

namespace Syravex.Tests.InfrastructureUI
{
    /// <summary>
    /// Loads the client's skins once for the test run, from the Skins folder beside the tests, as
    /// the client does on its first skinned control. Under Mono the load reports the failure of
    /// the skins' XAML dictionaries (no WPF) in a message box, which is read and closed here, so
    /// every test that makes a skinned control calls this first.
    /// </summary>
    public static class SkinLoad
    {
        private static MessageBoxWatcher.Box s_Box;

        public static MessageBoxWatcher.Box Ensure()
        {
            if (s_Box == null)
            {
                string directory = Environment.CurrentDirectory;
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                try
                {
                    if (Assembly.GetEntryAssembly() == null)
                        StartProgram();
                    // ReviewHelper may report that it cannot secure a new log folder on Mono.
                    MessageBoxWatcher.Run(typeof(ReviewHelper), "get_Instance");
                    s_Box = MessageBoxWatcher.Run(typeof(SkinManager), "get_Instance");
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                }
            }
            return s_Box;
        }

        /// <summary>
        /// ReviewHelper (the controls' fonts, the skin setting) logs beside the program that runs,
        /// which the test domain lacks: an empty program is started in it, so it has one.
        /// </summary>
        private static void StartProgram()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            AssemblyName name = new AssemblyName("Syravex.Tests.Program");
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, directory);
            ModuleBuilder module = assembly.DefineDynamicModule(name.Name, name.Name + ".exe");
            TypeBuilder program = module.DefineType("Program", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            program.CreateType();
            assembly.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
            assembly.Save(name.Name + ".exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(directory, name.Name + ".exe"));
        }
    }

    public class SkinTests
    {
        /// <summary>
        /// The skins load with the images, icons and values the screens ask for, so a tile bar
        /// (eight named images) opens; only the WPF dictionaries fail, reported by the load.
        /// </summary>
        [Fact]
        public void SkinLoadGivesTheImagesTheScreensAskFor()
        {
            MessageBoxWatcher.Box box = SkinLoad.Ensure();
            Assert.Contains("LoadSkins", box.Text);

            Assert.Equal("default", SkinManager.Instance.SelectedSkin);
            Assert.NotNull(SkinManager.Instance.GetImage("Close.png"));
            Assert.NotNull(SkinManager.Instance.GetIcon("ApplicationIcon.ico"));
            Assert.Null(SkinManager.Instance.GetImage("NoSuchImage.png"));
            Assert.Equal(18, SkinManager.Instance.GetInt("NGTree", "ItemHeight"));
            using (NGTopTileBar bar = new NGTopTileBar())
            {
                Assert.NotEmpty(bar.Controls);
            }
        }
    }

    public class NGDropDownTreeTests
    {
        //As the user does it: the node is made current and the space key toggles its check box
        private static void UserChecks(NGTree tree, NGTreeNode node)
        {
            tree.SelectedNode = node;
            tree.ActiveNode = node;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new KeyEventArgs(Keys.Space) });
        }

        /// <summary>
        /// Checking a group lists its leaves (not the group, nor a loading placeholder), reports
        /// the change and shows the names in the box; RemoveFromTree takes a node out of the list
        /// and reports it too.
        /// </summary>
        [Fact]
        public void UserChecksAreListedShownAndRemoved()
        {
            SkinLoad.Ensure();
            using (NGDropDownTree dropDown = new NGDropDownTree())
            {
                NGTree tree = dropDown.Tree;
                NGTreeNode group = new NGTreeNode("g", "Group");
                NGTreeNode east = new NGTreeNode("s1", "East");
                NGTreeNode west = new NGTreeNode("s2", "West");
                NGTreeNode empty = new NGTreeNode("s3", "North");
                group.Nodes.Add(east);
                group.Nodes.Add(west);
                empty.Nodes.Add(new NGLoadingTreeNode());
                tree.Nodes.Add(group);
                tree.Nodes.Add(empty);
                List<NGTreeNode> changes = new List<NGTreeNode>();
                tree.CheckedChanged += (s, e) => changes.Add(e.Data);

                UserChecks(tree, group);
                UserChecks(tree, empty);
                Assert.Equal(new[] { group, empty }, changes);
                Assert.Equal(new[] { east, west, empty }, tree.CheckedChildrenNodes);
                Assert.Equal(new[] { group, east, west, empty }, tree.CheckedNodes);
                Assert.Equal("East, West, North", dropDown.Text);

                UserChecks(tree, west);
                Assert.Equal(new[] { east, empty }, tree.CheckedChildrenNodes);
                Assert.DoesNotContain(group, tree.CheckedNodes);

                east.Checked = false;
                tree.RemoveFromTree(group);
                Assert.Equal(new[] { empty }, tree.CheckedChildrenNodes);
                Assert.Equal(new[] { empty }, tree.Nodes.Cast<NGTreeNode>());
                Assert.Equal(group, changes[changes.Count - 1]);
                Assert.Equal("North", dropDown.Text);
            }
        }

        /// <summary>
        /// A node checked before it joins the tree counts once UpdateCheckedList registers it,
        /// which reports nothing (the search views enable Search and set the text themselves);
        /// ClearCheckedNodes unchecks all and empties the list, silently too.
        /// </summary>
        [Fact]
        public void PrecheckedNodesJoinTheListOnlyWhenRegistered()
        {
            SkinLoad.Ensure();
            using (NGDropDownTree dropDown = new NGDropDownTree())
            {
                NGTree tree = dropDown.Tree;
                NGTreeNode site = new NGTreeNode("s1", "Site");
                site.Checked = true;
                int changes = 0;
                tree.CheckedChanged += (s, e) => changes++;

                tree.Nodes.Add(site);
                Assert.Empty(tree.CheckedChildrenNodes);
                tree.UpdateCheckedList(site);
                tree.UpdateCheckedList(site);
                Assert.Equal(new[] { site }, tree.CheckedChildrenNodes);

                tree.ClearCheckedNodes();
                Assert.False(site.Checked);
                Assert.Empty(tree.CheckedChildrenNodes);
                Assert.Equal(0, changes);
            }
        }
    }

    public class NGTreeTests
    {
        private static string[] Names(NGTree tree)
        {
            return tree.Nodes.Cast<NGTreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// A name the order list puts before every node already in the tree is added first, with
        /// and without the buffer.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OrderedNameThatLeadsIsAddedFirst(bool useBuffer)
        {
            SkinLoad.Ensure();
            using (NGTree tree = new NGTree())
            {
                tree.UseBuffer = useBuffer;
                tree.OrderItems(new List<string> { "East", "West", "North" });
                tree.Add(null, new NGTreeNode("s2", "West"));
                tree.Add(null, new NGTreeNode("s3", "North"));
                tree.Add(null, new NGTreeNode("s1", "East"));
                Assert.Equal(new[] { "East", "West", "North" }, Names(tree));
            }
        }

        /// <summary>
        /// Items that arrive while the loading item shows replace it, and a filter set afterwards
        /// applies to them.
        /// </summary>
        [Fact]
        public void FilterAppliesToItemsThatReplacedTheLoadingItem()
        {
            SkinLoad.Ensure();
            using (NGTree tree = new NGTree())
            {
                tree.UseBuffer = true;
                tree.ShowLoadingItem("Loading...");
                tree.Add(null, new NGTreeNode[] { new NGTreeNode("s1", "East"), new NGTreeNode("s2", "West") });
                Assert.Equal(new[] { "East", "West" }, Names(tree));

                tree.SetFilter("We");
                Assert.Equal(new[] { "West" }, Names(tree));
            }
        }
    }
}
