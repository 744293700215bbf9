/*
 * Runs a repeating, randomized stress loop against multisite membership and logs each outcome as a
 * timestamped line in the results list. A WinForms timer fires Test, which reads the period box,
 * gathers the checked tests that apply to the current site, and calls one of them at random.
 * SetMultisitesManager must run before Start, because Test and the tests all go through m_manager.
 * The stored address, port and passkey are shared by SetMultisitesManager, the join/leave test and
 * the join dialog. The global groups test finishes asynchronously, so it clears m_restartTimer and
 * its data-loaded handler re-enables the timer instead of Test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Core.Tasks;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Microsoft.Win32;
using System.Security;
using Reg = Syravex.VideoSolutions.Helpers;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class MultisiteTester : ControlCenterEditorPage
    {
        /// <summary>
        /// Signature used to re-invoke m_userManager_DataLoaded on the UI thread when UserManager
        /// raises DataLoadedEvent from another thread.
        /// </summary>
        private delegate void UsersDataLoadedDelagate(bool success);
        /// <summary>
        /// Stored connection values: an empty or null string, or a port of -1, counts as unknown
        /// and makes the join test show the join dialog.
        /// </summary>
        private string m_storedAddress = string.Empty;
        private int m_storedPort = -1;
        private string m_storedPasskey = string.Empty;

        /// <summary>
        /// Countries re-keyed 0..Count-1, so a random index from Random.Next(0, Count) can be
        /// looked up directly.
        /// </summary>
        private Dictionary<int, Syravex.VideoSolutions.ControlCenter.Shared.Country> m_countries = new Dictionary<int,Syravex.VideoSolutions.ControlCenter.Shared.Country>();
        /// <summary>
        /// Cleared by the global groups test so Test leaves the timer off; Test sets it back to
        /// true when it sees it cleared.
        /// </summary>
        private bool m_restartTimer = true;

        
        public MultisiteTester()
        {
            InitializeComponent();

            // Created here rather than in InitializeComponent; every tick runs Test.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Tick += new EventHandler(Test);

            Dictionary<int, Syravex.VideoSolutions.ControlCenter.Shared.Country> temp = CountryEnumerator.GetCountries();
            // Re-keying by position: source keys 4, 17 and 33 become 0, 1 and 2, in enumeration
            // order.
            int i = 0;
            foreach (int key in temp.Keys)
            {
                m_countries.Add(i++, temp[key]);
            }

            FinalizeInitialization(true);
        }

        /// <summary>
        /// Subscribed only while a run is active; it ends the run and then reports the reason in a
        /// modal box.
        /// </summary>
        private void Instance_MultisiteSyncFailed(string reason, DateTime eventTime)
        {
            StopMultisiteTesting();
            MessageBox.Show("Stopped testing multisite because " + reason);
        }
        
        /// <summary>
        /// Seeds the stored connection values only when the current site is already a member;
        /// otherwise they stay unknown until the join dialog supplies them.
        /// </summary>
        public void SetMultisitesManager(MultiSitesManager manager)
        {
            m_manager = manager;

            SiteEntity site = m_manager.GetCurrentSite(true);
            if (site.MultiSiteMembership.IsMember)
            {
                m_storedAddress = site.MultiSiteMembership.ServerAddress;
                m_storedPort = site.MultiSiteMembership.ServerPort;
                m_storedPasskey = site.MultiSiteMembership.Passkey;
            }
        }

        #region private methods
        private MultiSitesManager m_manager;

        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// The button caption doubles as the running flag: "Start" means idle and "Stop" means
        /// running, and m_userManager_DataLoaded checks it too.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (button1.Text == "Start")
            {
                StartMultisiteTesting();
            }
            else
            {
                StopMultisiteTesting();
            }
        }
        /// <summary>
        /// The 1 ms interval makes the first test run almost at once; Test then replaces it with
        /// the user's period.
        /// </summary>
        private void StartMultisiteTesting()
        {
            BusinessServicesSubscriber.Instance.MultisiteSyncFailed += new VideoSolutions.Business.Services.Common.BusinessServicesSubscriber.MultisiteSynchronizationFailedEventHandler(Instance_MultisiteSyncFailed);
            button1.Text = "Stop";
            m_resultsListView.Items.Clear();
            m_resultsListView.Items.Add("******************************* Starting Multisite Testing *******************************");
            RenewSessionTask.Instance.AutomaticSessionRenewal = true;
            timer1.Enabled = true;
            timer1.Interval = 1;
        }

        private void StopMultisiteTesting()
        {
            // Removing a new delegate instance works because delegate equality compares target and
            // method, so this detaches the handler added at start.
            BusinessServicesSubscriber.Instance.MultisiteSyncFailed -= new VideoSolutions.Business.Services.Common.BusinessServicesSubscriber.MultisiteSynchronizationFailedEventHandler(Instance_MultisiteSyncFailed);
            button1.Text = "Start";
            m_resultsListView.Items.Add("******************************* Stopping Multisite Testing *******************************");
            RenewSessionTask.Instance.AutomaticSessionRenewal = false;
            timer1.Enabled = false;
        }

        /// <summary>
        /// Timer tick handler that runs one randomly chosen test per tick and then re-arms the
        /// timer for the next one.
        /// </summary>
        private void Test(object sender, EventArgs e)
        {
            // The timer is off while a test runs, because the join dialog's ShowDialog pumps
            // messages and could otherwise let further ticks start overlapping tests.
            timer1.Enabled = false;

            int interval = 1000;
            try
            {
                // The period is entered in seconds: "2.5" gives 2500 ms, "0" or "-1" falls back to
                // 1000, and text that float.Parse rejects also gives 1000.
                interval = (int)(float.Parse(m_intervalTextBox.Text) * 1000);
                if (interval <= 0)
                {
                    interval = 1000;
                }
            }
            catch (Exception)
            {
                interval = 1000;
            }
            timer1.Interval = interval;

            // Tests are keyed 0..numDelegates-1 in the order added. Join/leave is eligible
            // whatever the membership; the other three run only for a member site.
            Dictionary<int, Action<bool>> delegates = new Dictionary<int, Action<bool>>();
            int numDelegates = 0;
            SiteEntity site = m_manager.GetCurrentSite(true);
            if (m_syncButton.Checked && site.MultiSiteMembership.IsMember)
            {
                delegates.Add(numDelegates++, TestSynchronize);
            }
            if (m_joinLeaveButton.Checked)
            {
                delegates.Add(numDelegates++, TestJoinLeave);
            }
            if (m_changeSiteInfoButton.Checked && site.MultiSiteMembership.IsMember)
            {
                delegates.Add(numDelegates++, TestChangeSiteInformation);
            }
            if (m_globalGroupsButton.Checked && site.MultiSiteMembership.IsMember)
            {
                delegates.Add(numDelegates++, TestChangeGlobalGroupsInformation);
            }

            // Possible even with boxes checked, for example when only Sync is checked and the site
            // is not a member; the run then stops.
            if (numDelegates == 0)
            {
                m_resultsListView.Items.Add("No test to do");
                StopMultisiteTesting();
                return;
            }
            Random rnd = new Random();
            // Next(0, n) returns 0..n-1. Example: with Join and Site Info checked on a member
            // site, keys are 0 (join/leave) and 1 (site info), and either one can be chosen.
            int randomTest = rnd.Next(0, numDelegates);

            delegates[randomTest].Invoke(true);

            // The global groups test left the timer for its data-loaded handler to restart; reset
            // the flag so the next test behaves normally.
            if (m_restartTimer == false)
            {
                m_restartTimer = true;
                return;
            }
            timer1.Enabled = true;
        }

        /// <summary>
        /// Runs one synchronization through the manager. Any exception is logged as a bare Failure
        /// line with no detail.
        /// </summary>
        private void TestSynchronize(bool doTest)
        {
            try
            {
                MultiSiteError result = m_manager.Synchronize();
                ShowResultMessage(result, "Synchronize");
            }
            catch (Exception)
            {
                m_resultsListView.Items.Add("[" + DateTime.Now + "] Synchronize... Failure");
                m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
            }
        }

        /// <summary>
        /// Toggles membership of the current site: it joins when the site is not a member and
        /// leaves when it is. It fills in connection values first when any of them is unknown.
        /// </summary>
        private void TestJoinLeave(bool doTest)
        {
            string text = string.Empty;
            try
            {
                SiteEntity site = m_manager.GetCurrentSite(true);

                // An unknown passkey is first looked up in the machine registry before the dialog
                // is considered.
                if (string.IsNullOrEmpty(m_storedPasskey))
                {
                    m_storedPasskey = GetConfiguredPasskey();
                }

                if (!site.MultiSiteMembership.IsMember)
                {
                    // The dialog appears only for a join where an address, port or passkey is
                    // still unknown, and its values go both onto the site and into the stored
                    // fields.
                    if (string.IsNullOrEmpty(m_storedAddress) || m_storedPort == -1 || string.IsNullOrEmpty(m_storedPasskey))
                    {
                        MultisiteTesterJoinDialog dlg = new MultisiteTesterJoinDialog();
                        dlg.SetInitialData(site, m_storedAddress, m_storedPort, m_storedPasskey);
                        dlg.ShowDialog();
                        m_storedAddress = site.MultiSiteMembership.ServerAddress = dlg.Address;
                        m_storedPort = site.MultiSiteMembership.ServerPort = dlg.Port;
                        m_storedPasskey = site.MultiSiteMembership.Passkey = dlg.Passkey;
                    }
                }

                // The label is chosen before the membership flag is flipped below, so it names the
                // operation being attempted.
                if (site.MultiSiteMembership.IsMember)
                {
                    text = "Leave";
                }
                else
                {
                    // On a join, the stored passkey, which may have come from the registry, is
                    // placed on the site before the modify call.
                    site.MultiSiteMembership.Passkey = m_storedPasskey;
                    text = "Join";
                }

                site.MultiSiteMembership.IsMember = !site.MultiSiteMembership.IsMember;

                MultiSiteError result = m_manager.ModifyCurrentSite(site);
                // Clearing a value makes it unknown again. After a wrong passkey, the next join
                // rereads the registry passkey and shows the dialog only if that is also missing
                // or the address was cleared.
                if (result == MultiSiteError.WrongPasskey)
                {
                    m_storedPasskey = null;
                }
                if (result == MultiSiteError.MssNotFound)
                {
                    m_storedAddress = null;
                }
                

                ShowResultMessage(result, text);
            }
            catch (Exception)
            {
                m_resultsListView.Items.Add("[" + DateTime.Now + "] " + text + "... Failure");
                m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
            }
 
        }

        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE holding the multisite server passkey.
        /// </summary>
        private static string REG_MULTISITE_SERVER_PATH = @"SOFTWARE\SYRAVEX\MultiSiteServer";
        private static string REG_PASSKEY_KEY = @"Passkey";
        /// <summary>
        /// Returns null when the key or value is missing or decryption fails, and returns an empty
        /// value as is. A leading '.' marks an encrypted value; any other value is treated as plain
        /// text, returned, and written back encrypted.
        /// </summary>
        private string GetConfiguredPasskey()
        {
            string passkey = null;

            RegistryKey hKeyMultisite = Registry.LocalMachine.OpenSubKey(REG_MULTISITE_SERVER_PATH, false);
            if (hKeyMultisite != null)
            {
                // 'as string' yields null for a value stored with a non-string registry type,
                // which is then treated as missing.
                passkey = hKeyMultisite.GetValue(REG_PASSKEY_KEY) as string;
                hKeyMultisite.Close();
            }

            if (passkey == null)
            {
                Console.WriteLine("ERROR!  Could not read passkey.");
                return null;
            }

            if (passkey.Length == 0)
            {
                return passkey;
            }

            string decrypted = null;
            // Example: a stored ".XYZ" drops the dot and decrypts "XYZ" with local-machine data
            // protection.
            if (passkey[0] == '.')
            {
                try
                {
                    decrypted = Reg.DataProtection.LocalMachineDecryptData(passkey.Substring(1, passkey.Length - 1));
                }
                catch (Exception)
                {
                    Console.WriteLine("Failed to decrypt the Passkey.");
                }
            }
            else
            {
                // The plain text is returned even if writing the encrypted copy fails.
                decrypted = passkey;
                EncryptPasskeyAndSaveToRegistry(passkey);
            }

            return decrypted;
        }

        /// <summary>
        /// Writes the passkey back with a '.' prefix so the next read recognizes it as encrypted.
        /// The encryption call sits outside the try, so its exceptions reach the caller, and only
        /// SecurityException is absorbed here.
        /// </summary>
        private static void EncryptPasskeyAndSaveToRegistry(string pword)
        {
            // We have a clear text key in the registry.
            // Let's try to encrypt it and save it back so that it's not clear text anymore.
            string encryptedPasswd = Reg.DataProtection.LocalMachineEncryptData(pword);
            // Set only after SetValue and Close both succeed. A missing key or a caught exception
            // leaves it false and produces the message in finally.
            bool saved = false;
            try
            {
                RegistryKey hKeyMultisite = Registry.LocalMachine.OpenSubKey(REG_MULTISITE_SERVER_PATH, true);
                if (hKeyMultisite != null)
                {
                    Console.WriteLine("Passkey was in clear text. Trying to encrypt it.");
                    hKeyMultisite.SetValue(REG_PASSKEY_KEY, "." + encryptedPasswd);
                    hKeyMultisite.Close();
                    saved = true;
                }
            }
            catch (SecurityException)
            {
            }
            finally
            {
                if (saved == false)
                {
                    Console.WriteLine("Passkey was in clear text, but we could not store it back encrypted (permissions?).");
                }
            }
        }

        /// <summary>
        /// Changes a random non-empty subset of eight site fields and sends them in one modify
        /// call. Next(0, 8) removes 0..7 of the indices 0..7, so 1 to 8 fields change. Example:
        /// numChanges 5 leaves three indices.
        /// </summary>
        private void TestChangeSiteInformation(bool doTest)
        {
            try
            {
                SiteEntity site = m_manager.GetCurrentSite(true);

                Random r = new Random();

                int numChanges = r.Next(0, 8);
                int randCountry = 0;
                List<int> changes = new List<int>();
                for (int i = 0; i < 8; ++i)
                {
                    changes.Add(i);
                }
                for (int i = 0; i < numChanges; ++i)
                {
                    // Each pass removes a random remaining index, so the indices left keep
                    // ascending order.
                    int removeCondition = r.Next(0 ,changes.Count);
                    changes.RemoveAt(removeCondition);
                }
                for (int i = 0; i < changes.Count; ++i)
                {
                    switch (changes[i])
                    {
                        case 0:             // Name
                            site.Name = "Site " + r.Next(1000);
                            break;
                        case 1:             // Address
                            site.Premises.Address = r.Next(10000) + " Test street";
                            break;
                        case 2:             // City
                            // City and state get 4 to 24 uppercase letters, since Next's upper
                            // bound is exclusive.
                            site.Premises.City = RandomString(r.Next(4, 25), false);
                            break;
                        case 3:             // State
                            site.Premises.State = RandomString(r.Next(4, 25), false);
                            break;
                        case 4:             // Country
                            // Valid because m_countries is keyed 0..Count-1. With no countries,
                            // Next(0, 0) returns 0, the lookup throws, and the catch logs Failure.
                            randCountry = r.Next(0, m_countries.Count);
                            site.Premises.Country = m_countries[randCountry]+"";
                            break;
                        case 5:             // Zipcode
                            site.Premises.ZipCode = r.Next(10000) + "";
                            break;
                        case 6:             // Latitude and longitude
                            // Latitude ranges over -90..89 and longitude over -180..180, both
                            // whole numbers.
                            site.Premises.Latitude = r.Next(-90, 90);
                            site.Premises.Longitude = r.Next(-180, 181);
                            break;
                        case 7:             // Custom info
                            site.CustomInfo = RandomString(r.Next(1, 41), false);
                            break;
                    }
                }

                MultiSiteError result = m_manager.ModifyCurrentSite(site);

                ShowResultMessage(result, "Changing Site Information");
            }
            catch (Exception)
            {
                m_resultsListView.Items.Add("[" + DateTime.Now + "] Changing Site Information... Failure");
                m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
            }
        }

        /// <summary>
        /// Subscribes before Initialize so the data-loaded event is not missed, then clears
        /// m_restartTimer so Test leaves the timer off until the handler restarts it.
        /// </summary>
        private void TestChangeGlobalGroupsInformation(bool doTest)
        {
            try
            {
                UserManager _userManager = UserManager.Instance;
                _userManager.DataLoadedEvent += new UserManager.OnDataLoaded(m_userManager_DataLoaded);
                _userManager.Initialize();
                m_restartTimer = false;
            }
            catch (Exception)
            {
                m_resultsListView.Items.Add("[" + DateTime.Now + "] Changing Composite Permission... Failure");
                m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
            }
        }
        
        /// <summary>
        /// May be raised off the UI thread, so it re-enters through a synchronous Invoke before
        /// touching controls. It unsubscribes first, so each Initialize yields a single pass.
        /// </summary>
        private void m_userManager_DataLoaded(bool success)
        {
            if (InvokeRequired)
            {
                Invoke(new UsersDataLoadedDelagate(m_userManager_DataLoaded), new object[] { success });
                return;
            }
            try
            {
                UserManager _userManager = UserManager.Instance;
                _userManager.DataLoadedEvent -= new UserManager.OnDataLoaded(m_userManager_DataLoaded);
                Random r = new Random();
                // The permissions toggled are the children of Children[1].Children[0] in this
                // tree. A shallower tree throws here, and the catch logs Failure.
                Node<Privilege> securityPrivileges = _userManager.GetAllPrivileges(typeof(GroupSecurityEntity));
                Dictionary<string, GroupSecurityEntity> groups = _userManager.GetAllSecurityGroups();
                foreach (GroupSecurityEntity group in groups.Values)
                {
                    // Only global security groups are changed, and each one is saved and logged
                    // separately.
                    if (group.IsGlobalSecurityGroup)
                    {
                        string addedRights = string.Empty;
                        for (int i = 0; i < securityPrivileges.Children[1].Children[0].Children.Count; ++i)
                        {
                            // Coin flip per permission: 0 adds it and 1 removes it, so each group
                            // ends with a random subset.
                            int cond = r.Next(0, 2);
                            if (cond == 0)
                            {
                                group.AddPermission(securityPrivileges.Children[1].Children[0].Children[i].Data, string.Empty);
                                addedRights += securityPrivileges.Children[1].Children[0].Children[i].Data.DisplayName + "|";
                            }
                            else
                            {
                                group.RemovePermission(securityPrivileges.Children[1].Children[0].Children[i].Data, string.Empty);
                            }
                        }
                        bool succeeded = _userManager.Save(group, false);
                        if (addedRights.Length > 0)
                        {
                            // Drops the trailing separator: "View|Edit|" becomes "View|Edit".
                            addedRights = addedRights.Remove(addedRights.Length - 1);
                        }
                        if (succeeded)
                        {
                            m_resultsListView.Items.Add("[" + DateTime.Now + "] Changing Composite Permission for " + group.Name + "(" + addedRights + ")... Success");
                        }
                        else
                        {
                            m_resultsListView.Items.Add("[" + DateTime.Now + "] Changing Composite Permission for " + group.Name + "... Failure");
                        }
                        m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
                    }
                }
            }
            catch (Exception)
            {
                m_resultsListView.Items.Add("[" + DateTime.Now + "] Changing Composite Permission... Failure");
                m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
            }

            // Reached after success and after failure alike, so a run that is still going resumes
            // after this test.
            if (button1.Text == "Stop")
            {
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Maps a manager result to a log line. A code not listed here leaves the text empty, so
        /// the line ends in "... ".
        /// </summary>
        private void ShowResultMessage(MultiSiteError error, string textToShow)
        {
            string text = string.Empty;

            if (error == MultiSiteError.Success)
            {
                text = "Success";
            }
            else if (error == MultiSiteError.WrongPasskey)
            {
                text = "Failure: Wrong passkey";
            }
            else if (error == MultiSiteError.ConnectionFailed)
            {
                text = "Failure: Connection failed";
            }
            else if (error == MultiSiteError.SiteDeleted)
            {
                text = "Failure: Site deleted";
            }
            else if (error == MultiSiteError.UpdateFailed)
            {
                text = "Failure: Cannot update database";
            }
            else if (error == MultiSiteError.IncompatibleVersion)
            {
                text = "Failure: Incompatible versions";
            }
            else if (error == MultiSiteError.InvalidParameters)
            {
                text = "Failure: Invalid parameters";
            }
            else if (error == MultiSiteError.InvalidSiteId)
            {
                text = "Failure: Invalid site Id";
            }
            else if (error == MultiSiteError.MonitorIdGreaterBaseId)
            {
                text = "Failure: Monitor Id above base site Id";
            }
            else if (error == MultiSiteError.MssNotFound)
            {
                text = "Failure: MSS not found";
            }
            else if (error == MultiSiteError.NotAnMssMember)
            {
                text = "Failure: Not an MSS member";
            }
            else if (error == MultiSiteError.RefusedOperation)
            {
                text = "Failure: Refused operation";
            }
            else if (error == MultiSiteError.DuplicateSiteNameOrID)
            {
                text = "Failure: Site Id already in use";
            }

            m_resultsListView.Items.Add("[" + DateTime.Now + "] " + textToShow + "... " + text);
            // Scrolls so the newest line is in view; every result line written in this class is
            // followed by the same call.
            m_resultsListView.EnsureVisible(m_resultsListView.Items.Count - 1);
        }

        /// <summary>
        /// Each character is floor(26 * [0,1) + 65), which is 65..90, so 'A' through 'Z'. Example:
        /// size 3 could give "QXM", and lowerCase turns it into "qxm".
        /// </summary>
        private string RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            char ch;
            for (int i = 0; i < size; i++)
            {
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            if (lowerCase)
                return builder.ToString().ToLower();
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Only checks the four test boxes; it never unchecks them and does not start a run.
        /// </summary>
        private void m_allButton_Click(object sender, EventArgs e)
        {
            m_changeSiteInfoButton.Checked = true;
            m_globalGroupsButton.Checked = true;
            m_joinLeaveButton.Checked = true;
            m_syncButton.Checked = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.m_joinLeaveButton = new System.Windows.Forms.CheckBox();
            this.m_changeSiteInfoButton = new System.Windows.Forms.CheckBox();
            this.m_resultsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label1 = new System.Windows.Forms.Label();
            this.m_intervalTextBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_globalGroupsButton = new System.Windows.Forms.CheckBox();
            this.m_syncButton = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_allButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_intervalTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.tableLayoutPanel1.Controls.Add(this.m_allButton, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_joinLeaveButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_changeSiteInfoButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_resultsListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_intervalTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_globalGroupsButton, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_syncButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 529);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.Location = new System.Drawing.Point(576, 483);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 43);
            this.button1.TabIndex = 0;
            this.button1.Text = "Start";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // m_joinLeaveButton
            // 
            this.m_joinLeaveButton.Location = new System.Drawing.Point(223, 3);
            this.m_joinLeaveButton.Name = "m_joinLeaveButton";
            this.m_joinLeaveButton.Size = new System.Drawing.Size(94, 29);
            this.m_joinLeaveButton.TabIndex = 2;
            this.m_joinLeaveButton.Text = "Join";
            this.m_joinLeaveButton.UseVisualStyleBackColor = true;
            // 
            // m_changeSiteInfoButton
            // 
            this.m_changeSiteInfoButton.Location = new System.Drawing.Point(323, 3);
            this.m_changeSiteInfoButton.Name = "m_changeSiteInfoButton";
            this.m_changeSiteInfoButton.Size = new System.Drawing.Size(94, 29);
            this.m_changeSiteInfoButton.TabIndex = 3;
            this.m_changeSiteInfoButton.Text = "Site Info";
            this.m_changeSiteInfoButton.UseVisualStyleBackColor = true;
            // 
            // m_resultsListView
            // 
            this.m_resultsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.tableLayoutPanel1.SetColumnSpan(this.m_resultsListView, 6);
            this.m_resultsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_resultsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_resultsListView.Location = new System.Drawing.Point(3, 38);
            this.m_resultsListView.Name = "m_resultsListView";
            this.m_resultsListView.Size = new System.Drawing.Size(674, 439);
            this.m_resultsListView.TabIndex = 4;
            this.m_resultsListView.UseCompatibleStateImageBehavior = false;
            this.m_resultsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 1980;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 480);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 49);
            this.label1.TabIndex = 5;
            this.label1.Text = "Period:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_intervalTextBox
            // 
            this.m_intervalTextBox.AllowEmptyValue = false;
            this.m_intervalTextBox.Culture = null;
            this.m_intervalTextBox.DateOnly = false;
            this.m_intervalTextBox.DecimalOnly = true;
            this.m_intervalTextBox.DigitOnly = false;
            this.m_intervalTextBox.DnsOnly = false;
            this.m_intervalTextBox.HelpID = null;
            this.m_intervalTextBox.IPAddrOnly = false;
            this.m_intervalTextBox.IpOrDns = false;
            this.m_intervalTextBox.Location = new System.Drawing.Point(123, 495);
            this.m_intervalTextBox.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.m_intervalTextBox.Name = "m_intervalTextBox";
            this.m_intervalTextBox.OverflowIndicatorToolTipText = null;
            this.m_intervalTextBox.PropertyBag = null;
            this.m_intervalTextBox.PropertyName = "";
            this.m_intervalTextBox.RegularExpression = "";
            this.m_intervalTextBox.ShowTipOnFailedValidation = true;
            this.m_intervalTextBox.Size = new System.Drawing.Size(77, 20);
            this.m_intervalTextBox.TabIndex = 6;
            this.m_intervalTextBox.Text = "1";
            this.m_intervalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_intervalTextBox.UseLocaleDefault = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(223, 480);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 49);
            this.label2.TabIndex = 7;
            this.label2.Text = "second(s)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_globalGroupsButton
            // 
            this.m_globalGroupsButton.Location = new System.Drawing.Point(423, 3);
            this.m_globalGroupsButton.Name = "m_globalGroupsButton";
            this.m_globalGroupsButton.Size = new System.Drawing.Size(94, 29);
            this.m_globalGroupsButton.TabIndex = 8;
            this.m_globalGroupsButton.Text = "Global Groups";
            this.m_globalGroupsButton.UseVisualStyleBackColor = true;
            // 
            // m_syncButton
            // 
            this.m_syncButton.Location = new System.Drawing.Point(123, 3);
            this.m_syncButton.Name = "m_syncButton";
            this.m_syncButton.Size = new System.Drawing.Size(94, 29);
            this.m_syncButton.TabIndex = 1;
            this.m_syncButton.Text = "Sync";
            this.m_syncButton.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 35);
            this.label3.TabIndex = 9;
            this.label3.Text = "Check the tests to run:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_allButton
            // 
            this.m_allButton.Location = new System.Drawing.Point(576, 3);
            this.m_allButton.Name = "m_allButton";
            this.m_allButton.Size = new System.Drawing.Size(101, 29);
            this.m_allButton.TabIndex = 10;
            this.m_allButton.Text = "All";
            this.m_allButton.UseVisualStyleBackColor = true;
            this.m_allButton.Click += new System.EventHandler(this.m_allButton_Click);
            // 
            // MultisiteTester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MultisiteTester";
            this.Size = new System.Drawing.Size(680, 529);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_intervalTextBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Start/Stop button whose caption is read as the running state by button1_Click and
        /// m_userManager_DataLoaded.
        /// </summary>
        private Button button1;
        private CheckBox m_syncButton;
        private CheckBox m_joinLeaveButton;
        private CheckBox m_changeSiteInfoButton;
        /// <summary>
        /// Log of timestamped results, one line per test outcome, plus start and stop banners.
        /// </summary>
        private ListView m_resultsListView;
        private Label label1;
        /// <summary>
        /// Period in seconds, decimal-only with a default of "1"; Test still falls back to 1000 ms
        /// when parsing fails or the value is not positive.
        /// </summary>
        private ControlCenterTextBox m_intervalTextBox;
        private Label label2;
        private ColumnHeader columnHeader1;
        private CheckBox m_globalGroupsButton;
        private Label label3;
        private Button m_allButton;
        #endregion
    }
}
