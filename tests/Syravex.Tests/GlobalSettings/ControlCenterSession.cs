using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Stubs.SiteServer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Shell;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings;

namespace Syravex.Tests.GlobalSettings
{
    /// <summary>
    /// The site stand-in (its client SDK services and, by remoting, its directory and business
    /// logic service) on free ports, over the test run's site database; the control center runs
    /// against it in domains of its own (<see cref="Start"/>), so a second start is a restart.
    /// </summary>
    public sealed class ControlCenterSite : IDisposable
    {
        private readonly SiteServerHost m_server;
        private readonly SiteRemotingHost m_remoting;
        private readonly string m_sdkEndpoint, m_directoryEndpoint;

        public ControlCenterSite()
        {
            SiteData data = SiteData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteServerData.xml"));
            m_sdkEndpoint = "net.tcp://127.0.0.1:" + FreePort() + "/";
            int remotingPort = FreePort();
            m_directoryEndpoint = "tcp://127.0.0.1:" + remotingPort + "/";
            m_server = new SiteServerHost(m_sdkEndpoint, data);
            m_remoting = new SiteRemotingHost(remotingPort, data);
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>A control center started in a new domain, not yet logged in.</summary>
        public RunningControlCenter Start()
        {
            return new RunningControlCenter(m_sdkEndpoint, m_directoryEndpoint);
        }

        /// <summary>A control center started in a new domain, logged in as operator, its window open.</summary>
        public RunningControlCenter Open()
        {
            RunningControlCenter center = Start();
            try
            {
                ControlCenterSession.Box login = center.Session.LogIn("operator");
                if (login.Text != null)
                    throw new InvalidOperationException("The login was refused: " + login.Text);
                center.Session.Open();
                return center;
            }
            catch
            {
                center.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            m_remoting.Dispose();
            m_server.Dispose();
        }
    }

    /// <summary>
    /// The control center in a domain of its own; disposing it closes it. The domain stays loaded
    /// until the test run ends: Mono's domain unload now and then crashed the test process.
    /// </summary>
    public sealed class RunningControlCenter : IDisposable
    {
        private readonly AppDomain m_domain;

        public RunningControlCenter(string sdkEndpoint, string directoryEndpoint)
        {
            m_domain = AppDomain.CreateDomain("ControlCenter", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
            });
            Session = (ControlCenterSession)m_domain.CreateInstanceAndUnwrap(typeof(ControlCenterSession).Assembly.FullName, typeof(ControlCenterSession).FullName);
            Session.Start(sdkEndpoint, directoryEndpoint);
        }

        /// <summary>The control center's screens, as a user works them.</summary>
        public ControlCenterSession Session { get; private set; }

        public void Dispose()
        {
            Session.Stop();
        }
    }

    /// <summary>
    /// The control center inside its domain, as Program.Main runs it: the login dialog, then the
    /// main window with the Global Settings workspace, on one UI thread. Each member does there
    /// what a user does on the screen; the message boxes and dialogs it brings up are read and
    /// answered as a user would.
    /// </summary>
    public class ControlCenterSession : MarshalByRefObject
    {
        /// <summary>What a message box or dialog said, and what the action returned.</summary>
        [Serializable]
        public class Box
        {
            public string Text;
            public object Result;
        }

        private string m_sdkEndpoint, m_directoryEndpoint;
        private Thread m_thread;
        private Form m_host;
        private MainForm m_main;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Starts the UI thread (this domain's first WinForms thread, as the program's main thread is).</summary>
        public void Start(string sdkEndpoint, string directoryEndpoint)
        {
            m_sdkEndpoint = sdkEndpoint;
            m_directoryEndpoint = directoryEndpoint;
            ManualResetEvent ready = new ManualResetEvent(false);
            m_thread = new Thread(() =>
            {
                new WindowsFormsSynchronizationContext();
                m_host = new Form();
                IntPtr handle = m_host.Handle;
                ready.Set();
                Application.Run();
            });
            m_thread.SetApartmentState(ApartmentState.STA);
            // A control center a failed test left open does not keep the test run from ending.
            m_thread.IsBackground = true;
            m_thread.Start();
            ready.WaitOne();
        }

        /// <summary>Closes the window, ends the UI thread and disconnects from the site.</summary>
        public void Stop()
        {
            // Changes left in an editor are dropped when the window closes (No to "save them?").
            if (m_main != null)
                Do(() => { m_main.Close(); return null; }, form => DialogResult.No);
            m_host.BeginInvoke((MethodInvoker)Application.ExitThread);
            bool ended = m_thread.Join(30000);
            NextivaSDKConnector.Disconnect();
            if (!ended)
                throw new TimeoutException("the control center did not close");
        }

        /// <summary>
        /// Runs <paramref name="job"/> on the UI thread. A message box or dialog it shows is read
        /// and answered with <paramref name="answer"/> (a message box, with the button's result; a
        /// dialog, by the click of its button of that name); the texts come back with the result.
        /// </summary>
        protected Box Do(Func<object> job, Func<Form, object> answer = null)
        {
            Box box = new Box();
            List<string> texts = new List<string>();
            Exception failure = null;
            bool done = false;
            m_host.BeginInvoke((MethodInvoker)delegate
            {
                try { box.Result = job(); }
                catch (Exception ex) { failure = ex; }
                finally { done = true; }
            });
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!done && DateTime.Now < until)
            {
                Thread.Sleep(100);
                // A form is visible before its window is made, and Invoke runs on this thread until then.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != m_main && f != m_host && f.Visible && f.InvokeRequired);
                if (form == null)
                    continue;
                form.Invoke((MethodInvoker)delegate
                {
                    texts.Add(TextOf(form));
                    object reply = answer == null ? DialogResult.OK : answer(form);
                    if (reply is DialogResult)
                        form.DialogResult = (DialogResult)reply;
                    else
                        Click(form.Controls.Find((string)reply, true).Single());
                });
            }
            if (!done)
                throw new TimeoutException("the screen did not answer");
            if (failure != null)
                throw new InvalidOperationException(failure.ToString());
            box.Text = texts.Count == 0 ? null : string.Join("\n", texts);
            return box;
        }

        private static string TextOf(Form form)
        {
            // Mono's message box paints its text itself and keeps it in a private field.
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(form) : form.Controls.Find("m_lblMessage", true).Select(c => c.Text).FirstOrDefault() ?? form.Text;
        }

        /// <summary>Raises the button's click, as a press of it does.</summary>
        protected static void Click(Control button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>Calls the control's own handler <paramref name="handler"/>, as the event it handles does.</summary>
        protected static void Raise(object control, string handler)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
        }

        /// <summary>Fills the login dialog with the user (operator by default) and the password and presses OK; the message shown, if any.</summary>
        public Box LogIn(string password, string user = "operator")
        {
            return Do(() =>
            {
                using (LoginForm login = new LoginForm(m_sdkEndpoint, m_directoryEndpoint))
                {
                    login.Controls.Find("m_userNameTextBox", true).Single().Text = user;
                    login.Controls.Find("m_passwordTextBox", true).Single().Text = password;
                    Click(login.Controls.Find("m_okButton", true).Single());
                    return login.DialogResult == DialogResult.OK;
                }
            });
        }

        /// <summary>
        /// Opens the main window and waits until the workspace's users are shown and its first job
        /// (the trees the pages list: devices, relays, tours...) has ended (when <paramref name="users"/>).
        /// </summary>
        public void Open(bool users = true)
        {
            Do(() =>
            {
                m_main = new MainForm();
                m_main.Show();
                return null;
            });
            for (int i = 0; users && i < 300 && !UserTree().Contains("All Users"); i++)
                Thread.Sleep(100);
            for (int i = 0; users && i < 300 && (bool)Do(() => Find<Workspace>(m_main).Single().JobsRunning).Result; i++)
                Thread.Sleep(100);
        }

        /// <summary>The texts of the group bar's visible tabs, then the title over the explorer (none for a window without the workspace).</summary>
        public string[] Explorers()
        {
            return (string[])Do(() => Find<ControlCenterGroupBar>(m_main).SelectMany(bar => bar.GroupBarItems.Cast<GroupBarItem>().Where(i => i.Visible).Select(i => i.Text)
                .Concat(new[] { bar.Parent.Controls.OfType<ControlCenterGradientTitlePanel>().Single().PanelTitle })).ToArray()).Result;
        }

        /// <summary>The texts of the window's labels.</summary>
        public string[] Labels()
        {
            return (string[])Do(() => Find<Label>(m_main).Select(l => l.Text).ToArray()).Result;
        }

        /// <summary>Presses the named button of the page <typeparamref name="TPage"/> and answers the question it asks with <paramref name="answer"/>; the question.</summary>
        public string Press<TPage>(string name, DialogResult answer) where TPage : Control
        {
            return Do(() =>
            {
                Click(Find<TPage>(m_main).Single().Controls.Find(name, true).Single());
                return null;
            }, form => answer).Text;
        }

        /// <summary>Checks the named radio button of the page <typeparamref name="TPage"/>, as a click on it does.</summary>
        public void Choose<TPage>(string name) where TPage : Control
        {
            Do(() => ((RadioButton)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Checked = true);
        }

        /// <summary>Whether the named radio button of the page <typeparamref name="TPage"/> is checked.</summary>
        public bool Chosen<TPage>(string name) where TPage : Control
        {
            return (bool)Do(() => ((RadioButton)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Checked).Result;
        }

        /// <summary>The window's title, the group bar's selected tab, the type of the explorer it shows and the types in the editor panel.</summary>
        public string[] Layout()
        {
            return (string[])Do(() =>
            {
                ControlCenterGroupBar bar = Find<ControlCenterGroupBar>(m_main).Single();
                GroupBarItem tab = bar.GroupBarItems[bar.SelectedItemIndex];
                Control center = Find<Control>(m_main).Single(c => c.Name == "panelCenter");
                return new[] { m_main.Text, tab.Text, tab.Client.GetType().Name, tab.Client.Visible.ToString() }
                    .Concat(center.Controls.Cast<Control>().Select(c => c.GetType().Name)).ToArray();
            }).Result;
        }

        /// <summary>The users explorer's nodes under the path of texts (top level for none), expanded as a click on their plus does.</summary>
        public string[] UserTree(params string[] path)
        {
            return (string[])Do(() =>
            {
                IEnumerable<TreeNodeAdv> nodes = path.Length == 0 ? Users().Nodes.Cast<TreeNodeAdv>() : UserNode(path).Nodes.Cast<TreeNodeAdv>();
                return nodes.Select(n => n.Text).ToArray();
            }).Result;
        }

        private ControlCenterTreeViewAdv Users()
        {
            return (ControlCenterTreeViewAdv)Find<UserExplorerPanel>(m_main).Single().Controls.Find("m_userTree", true).Single();
        }

        private TreeNodeAdv UserNode(string[] path)
        {
            TreeNodeAdv node = null;
            foreach (string text in path)
            {
                if (node != null)
                    node.Expand();
                node = (node == null ? Users().Nodes : node.Nodes).Cast<TreeNodeAdv>().Single(n => n.Text == text);
            }
            return node;
        }

        /// <summary>Selects the users explorer's node at the path, as a click on it does; the editor then shows it. The question asked first, if any (answered OK).</summary>
        public string SelectUser(params string[] path)
        {
            return Do(() =>
            {
                Users().SelectedNode = UserNode(path);
                return null;
            }).Text;
        }

        /// <summary>Add > New user in the users explorer.</summary>
        public void NewUser()
        {
            Do(() =>
            {
                Raise(Find<UserExplorerPanel>(m_main).Single(), "createANewUserToolStripMenuItem_Click");
                return null;
            });
        }

        /// <summary>Types the texts into the named fields of the editor's page <typeparamref name="TPage"/>.</summary>
        public void Type<TPage>(params string[] namesAndTexts) where TPage : Control
        {
            Do(() =>
            {
                Control page = Find<TPage>(m_main).Single();
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                    page.Controls.Find(namesAndTexts[i], true).Single().Text = namesAndTexts[i + 1];
                return null;
            });
        }

        /// <summary>The text of the named field of the editor's page <typeparamref name="TPage"/>.</summary>
        public string Read<TPage>(string name) where TPage : Control
        {
            return (string)Do(() => Find<TPage>(m_main).Single().Controls.Find(name, true).Single().Text).Result;
        }

        /// <summary>Presses Apply in the editor shown, answering a question with <paramref name="answer"/>; the messages it brought up (null for none).</summary>
        public string Apply(DialogResult answer = DialogResult.OK)
        {
            return Do(() =>
            {
                Control apply = Find<ControlCenterEditor>(m_main).First(e => e.Visible && e.Controls.Find("m_applyButton", true).Length > 0).Controls.Find("m_applyButton", true).Single();
                // A user cannot press it while the editor has no changes.
                if (!apply.Enabled)
                    throw new InvalidOperationException("Apply is not enabled");
                Click(apply);
                return null;
            }, form => answer).Text;
        }

        /// <summary>Clicks the named control of <typeparamref name="TPage"/> (a check box toggles).</summary>
        public void Press<TPage>(string name) where TPage : Control
        {
            Do(() => { Click(Find<TPage>(m_main).Single().Controls.Find(name, true).Single()); return null; });
        }

        /// <summary>Add in the coverages list; the new coverage window gets the name and OK.</summary>
        public void AddSchedule(string name)
        {
            Do(() => { Raise(Find<ScheduleBrowserPanel>(m_main).Single(), "btnAdd_Click"); return null; },
                form => { form.Controls.Find("m_nameTextBox", true).Single().Text = name; return DialogResult.OK; });
        }

        /// <summary>The texts of the named list of <typeparamref name="TPage"/>.</summary>
        public string[] ListItems<TPage>(string name) where TPage : Control
        {
            return (string[])Do(() => ((ListView)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()).Result;
        }

        /// <summary>Presses Delete in the users explorer and answers the delete-user dialog with its button <paramref name="button"/>; the dialog's message.</summary>
        public string DeleteSelectedUser(string button)
        {
            return Do(() =>
            {
                Raise(Find<UserExplorerPanel>(m_main).Single(), "m_deleteButton_Click");
                return null;
            }, form => button).Text;
        }

        /// <summary>In the selected group's Members page, with All shown, ticks the member <paramref name="name"/>.</summary>
        public void TickMember(string name)
        {
            Do(() =>
            {
                GroupEditorAssignmentPage page = Find<GroupEditorAssignmentPage>(m_main).Single();
                ((RadioButton)page.Controls.Find("m_allRadioButton", true).Single()).Checked = true;
                TreeViewAdv tree = (TreeViewAdv)page.Controls.Find("m_membersTreeView", true).Single();
                ToggleCheck(tree, tree.Nodes.Cast<TreeNodeAdv>().SelectMany(n => n.Nodes.Cast<TreeNodeAdv>()).Single(n => n.Text == name));
                return null;
            });
        }

        /// <summary>A click on the node's check box.</summary>
        private static void ToggleCheck(TreeViewAdv tree, TreeNodeAdv node)
        {
            Type type = tree.GetType();
            while (type.GetMethod("ToggleCheck", BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            type.GetMethod("ToggleCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { node });
        }

        /// <summary>
        /// In the selected group's Privileges page, selects the privilege <paramref name="privilege"/> and ticks its first
        /// component <paramref name="tick"/>, if given; the components listed, in tree order, a ticked one as "+name".
        /// </summary>
        public string[] Privilege(string privilege, string tick = null)
        {
            return (string[])Do(() =>
            {
                GroupEditorPrivilegesPage page = Find<GroupEditorPrivilegesPage>(m_main).Single();
                TreeView privileges = Find<TreeView>(page).Single();
                privileges.SelectedNode = privileges.Nodes.Cast<TreeNode>().Single(n => n.Text == privilege);
                TreeViewAdv tree = Find<TreeViewAdv>(page).Single();
                Func<System.Collections.IEnumerable, IEnumerable<TreeNodeAdv>> all = null;
                all = nodes => nodes.Cast<TreeNodeAdv>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
                if (tick != null)
                    ToggleCheck(tree, all(tree.Nodes).First(n => n.Text == tick));
                return all(tree.Nodes).Select(n => (n.Checked ? "+" : string.Empty) + n.Text).ToArray();
            }).Result;
        }

        /// <summary>Selects the node at the path of texts in the named tree of <typeparamref name="TPage"/>, as a click on it does.</summary>
        public void SelectNode<TPage>(string name, params string[] path) where TPage : Control
        {
            Do(() =>
            {
                TreeView tree = (TreeView)Find<TPage>(m_main).Single().Controls.Find(name, true).Single();
                TreeNodeCollection nodes = tree.Nodes;
                foreach (string text in path)
                {
                    tree.SelectedNode = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                    nodes = tree.SelectedNode.Nodes;
                }
                return null;
            });
        }

        /// <summary>
        /// Selects the nodes at the full paths together in the named tree of <typeparamref name="TPage"/>, the
        /// last one focused, as a click on the first and Ctrl+clicks on the others leave the tree.
        /// </summary>
        public void SelectNodes<TPage>(string name, params string[] paths) where TPage : Control
        {
            Do(() =>
            {
                ControlCenterTreeView tree = (ControlCenterTreeView)Find<TPage>(m_main).Single().Controls.Find(name, true).Single();
                Func<TreeNodeCollection, IEnumerable<TreeNode>> all = null;
                all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
                List<TreeNode> selection = paths.Select(p => all(tree.Nodes).Single(n => n.FullPath == p)).ToList();
                tree.SelectedNode = selection.Last();
                tree.SelectedNodes = new System.Collections.ArrayList(selection);
                return null;
            });
        }

        /// <summary>Calls the handler <paramref name="handler"/> of the page <typeparamref name="TPage"/>, as the click it handles does, answering a question with <paramref name="answer"/>.</summary>
        public void Handle<TPage>(string handler, DialogResult answer = DialogResult.OK) where TPage : Control
        {
            Do(() => { Raise(Find<TPage>(m_main).Single(), handler); return null; }, form => answer);
        }

        /// <summary>The path of the selected node of the named tree of <typeparamref name="TPage"/> (null for none, or one no longer in the tree).</summary>
        public string Selected<TPage>(string name) where TPage : Control
        {
            return (string)Do(() =>
            {
                TreeNode node = ((TreeView)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).SelectedNode;
                return node == null || node.TreeView == null ? null : node.FullPath;
            }).Result;
        }

        /// <summary>Clicks the group bar's tab <paramref name="text"/> and then the node <paramref name="node"/> of its explorer, if any.</summary>
        public void SelectTab(string text, string node = null)
        {
            Do(() =>
            {
                ControlCenterGroupBar bar = Find<ControlCenterGroupBar>(m_main).Single();
                bar.SelectedItem = bar.GroupBarItems.Cast<GroupBarItem>().Where(i => i.Visible).ToList().FindIndex(i => i.Text == text);
                if (node != null)
                {
                    TreeView tree = Find<TreeView>(bar.GroupBarItems[bar.SelectedItemIndex].Client).First();
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == node);
                }
                return null;
            });
        }

        /// <summary>The selected adaptor's setting, as its grid shows it.</summary>
        public string AdaptorSetting(string name)
        {
            return (string)Do(() => Convert.ToString(Setting(name).GetValue(Grid().SelectedObject))).Result;
        }

        /// <summary>Enters the selected adaptor's setting in its grid.</summary>
        public void SetAdaptorSetting(string name, string value)
        {
            Do(() =>
            {
                object bag = Grid().SelectedObject;
                System.ComponentModel.PropertyDescriptor setting = Setting(name);
                setting.SetValue(bag, Convert.ChangeType(value, setting.PropertyType));
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Grid(), new object[] { new PropertyValueChangedEventArgs(null, null) });
                return null;
            });
        }

        private AdaptorPropertyGrid Grid()
        {
            return Find<AdaptorPropertyGrid>(m_main).Single();
        }

        private System.ComponentModel.PropertyDescriptor Setting(string name)
        {
            return System.ComponentModel.TypeDescriptor.GetProperties(Grid().SelectedObject)[name];
        }

        /// <summary>Ticks or clears the named check box of the page <typeparamref name="TPage"/>.</summary>
        public void Tick<TPage>(string name, bool ticked) where TPage : Control
        {
            Do(() => ((CheckBox)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Checked = ticked);
        }

        /// <summary>Whether the named check box of the page <typeparamref name="TPage"/> is ticked.</summary>
        public bool Ticked<TPage>(string name) where TPage : Control
        {
            return (bool)Do(() => ((CheckBox)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Checked).Result;
        }

        /// <summary>Presses Push service on/off in the push notifications page and answers Yes; the question asked.</summary>
        public string TurnPushServiceOnOff()
        {
            return Do(() =>
            {
                Raise(Find<DeviceNotificationsPropertiesPage>(m_main).Single(), "m_turnOnOffNotifsButton_Click");
                return null;
            }, form => DialogResult.Yes).Text;
        }

        /// <summary>The push notifications page's devices and the tool tip of its on/off button.</summary>
        public string[] PushNotifications()
        {
            return (string[])Do(() =>
            {
                DeviceNotificationsPropertiesPage page = Find<DeviceNotificationsPropertiesPage>(m_main).Single();
                ListView devices = Find<ListView>(page).Single();
                object button = page.GetType().GetField("m_turnOnOffNotifsButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
                return devices.Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[1].Text)
                    .Concat(new[] { (string)button.GetType().GetProperty("Tooltip").GetValue(button, null) }).ToArray();
            }).Result;
        }

        /// <summary>
        /// The site reports a device <paramref name="user"/> subscribed, from a thread of its own, while the UI thread
        /// waits for that report to be handed over; the count of devices the page lists before and just after.
        /// </summary>
        public int[] DeviceAddedBySite(string user)
        {
            return (int[])Do(() =>
            {
                ListView devices = Find<ListView>(Find<DeviceNotificationsPropertiesPage>(m_main).Single()).Single();
                int before = devices.Items.Count;
                Thread site = new Thread(() => Syravex.VideoSolutions.Business.Services.Common.BusinessServicesSubscriber.Instance.OnNotificationSubscriberAdded("token-" + user, 9, user, 0));
                site.Start();
                site.Join();
                return new[] { before, devices.Items.Count };
            }).Result;
        }

        /// <summary>
        /// The texts of the labels, buttons, check boxes and boxes shown on the editor's page
        /// <typeparamref name="TPage"/> (or the open dialog of that type), each with its place on
        /// the page ("text@x,y").
        /// </summary>
        public string[] Texts<TPage>() where TPage : Control
        {
            return (string[])Do(() =>
            {
                Control page = typeof(Form).IsAssignableFrom(typeof(TPage))
                    ? Application.OpenForms.OfType<TPage>().Single() : Find<TPage>(m_main).Single(p => p.Visible);
                return Find<Control>(page).Where(c => c.Visible && (c is Label || c is ButtonBase || c is GroupBox))
                    .Select(c => { System.Drawing.Point at = page.PointToClient(c.PointToScreen(System.Drawing.Point.Empty)); return c.Text + "@" + at.X + "," + at.Y; })
                    .ToArray();
            }).Result;
        }

        /// <summary>Clicks the tab <paramref name="text"/> of the editor shown.</summary>
        public void SelectEditorTab(string text)
        {
            Do(() =>
            {
                TabControl tabs = Find<TabControl>(m_main).First(t => t.Visible && t.TabPages.Cast<TabPage>().Any(p => p.Text == text));
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == text);
                return null;
            });
        }

        /// <summary>Presses the named button of the page <typeparamref name="TPage"/> and answers the dialog it opens with its button <paramref name="button"/>; the dialog's title.</summary>
        public string Press<TPage>(string name, string button) where TPage : Control
        {
            return Do(() =>
            {
                Click(Find<TPage>(m_main).Single().Controls.Find(name, true).Single());
                return null;
            }, form => button).Text;
        }

        /// <summary>
        /// The text colour and the colour behind it (ARGB) of the named control of <typeparamref name="TPage"/>
        /// (behind a transparent one, its parent's); of a tree, its selected node's while the tree has no
        /// focus (the node's own text colour, else the tree's, on the control colour); of a tool bar, its
        /// first item's on the lower colour of its background.
        /// </summary>
        public int[] Colours<TPage>(string name) where TPage : Control
        {
            return (int[])Do(() =>
            {
                Control control = Find<TPage>(m_main).Single().Controls.Find(name, true).Single(), back = control;
                Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar bar = control as Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar;
                if (bar != null)
                    return new[] { Find<ToolStrip>(bar).Single().Items[0].ForeColor.ToArgb(), bar.BackgroundColor.GradientColors.Last().ToArgb() };
                TreeView tree = control as TreeView;
                if (tree != null)
                    return new[] { (tree.SelectedNode.ForeColor.IsEmpty ? tree.ForeColor : tree.SelectedNode.ForeColor).ToArgb(), System.Drawing.SystemColors.Control.ToArgb() };
                while (back.BackColor.A == 0)
                    back = back.Parent;
                return new[] { control.ForeColor.ToArgb(), back.BackColor.ToArgb() };
            }).Result;
        }

        private TimeSelector Day(string day)
        {
            return (TimeSelector)Find<ScheduleCoveragePage>(m_main).Single().Controls.Find("timeSelector" + day, true).Single();
        }

        /// <summary>Drags the mouse over the coverage page's bar of <paramref name="day"/> from one hour to another.</summary>
        public void Drag(string day, int fromHour, int toHour)
        {
            Do(() =>
            {
                TimeSelector bar = Day(day);
                foreach (object[] mouse in new[] { new object[] { "OnMouseDown", fromHour }, new object[] { "OnMouseUp", toHour } })
                    typeof(Control).GetMethod((string)mouse[0], BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (bar.Width - 1) * (int)mouse[1] / 24, 5, 0) });
                return null;
            });
        }

        /// <summary>The colour (ARGB) the coverage page's bar of <paramref name="day"/> is painted with at <paramref name="hour"/>.</summary>
        public int Painted(string day, int hour)
        {
            return (int)Do(() =>
            {
                TimeSelector bar = Day(day);
                using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(bar.Width, bar.Height))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { new PaintEventArgs(g, bar.ClientRectangle) });
                    return image.GetPixel((bar.Width - 1) * hour / 24, 4).ToArgb();
                }
            }).Result;
        }

        /// <summary>The coverage page's range of each day, Sunday first ("hh:mm-hh:mm", empty for none).</summary>
        public string[] Ranges()
        {
            return (string[])Do(() => new[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" }.Select(Day)
                .Select(d => d.Span > TimeSpan.Zero ? d.StartTime.ToString("HH:mm") + "-" + (d.StartTime + d.Span).ToString("HH:mm") : "").ToArray()).Result;
        }

        /// <summary>Selects the item <paramref name="text"/> of the named list of <typeparamref name="TPage"/>, as a click on it does.</summary>
        public void SelectItem<TPage>(string name, string text) where TPage : Control
        {
            Do(() => ((ListView)Find<TPage>(m_main).Single().Controls.Find(name, true).Single()).Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true);
        }

        /// <summary>Every control of type <typeparamref name="T"/> inside <paramref name="parent"/>.</summary>
        protected static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }
    }
}
