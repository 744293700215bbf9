/*
 * Connects over SSH and SFTP to the machine named on the command line and runs the detector.sh
 * script there. The script is either one the remote PATH already finds or a local copy uploaded
 * into a scratch folder. Its output is saved next to the executable as current.xml, loaded into an
 * ExtractedParamsDS, stamped with the execution GUID through InsertParam and written back. Both
 * clients check host keys against a local known_hosts file through IsKnownHostKey before they
 * connect. Main turns the outcome into the process exit code: 0 on success, 9 on a caught failure,
 * 2 on anything escaping CmdLineMode.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO;
using System.Diagnostics;
using Detector.DataManagement;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.Threading;

using MivoVik;
namespace DetectorDevices
{
    class Program
    {
        private const string k_DetectorFileName = "detector.sh";

        static int Main(string[] args)
        {
            try
            {   
                // CmdLineMode catches its own errors and returns 9, so 2 is reached only by
                // exceptions thrown before its try block, such as resolving the startup path.
                int ret = CmdLineMode(args);
                Logger.Info(String.Format("Setting Exit code to: {0}",ret));
                Environment.ExitCode = ret;
                return ret;
            }
            catch (Exception ex)
            {
                Logger.Error("Error on main", ex);
                return 2;
            }
        }

        public static int CmdLineMode(string[] args)
        {
            string startupPath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string output = startupPath + @"\current.xml";
            bool rm = false;
            bool useInternalScript = false;

            // The flag is matched as a substring anywhere in any argument, so its position does
            // not matter.
            foreach (string arg in args)
            {
                if (arg.IndexOf("/rm", 0) > -1)
                {
                    rm = true;
                    Logger.Debug("clean up set to true at the end of the operation");
                }
            }
            DateTime firstTime = DateTime.Now;
            try
            {
                // Four positional values are required; with fewer, indexing throws and the outer
                // catch returns 9.
                string toMachine = args[0];
                string fromUser = args[1];
                string pwdClient = args[2];
                string commonExecLogGuid = args[3];
                Logger.Debug(String.Format ("Start running detection on machine {0} with user {1}", toMachine, fromUser));

                SshClient client = null;
                SftpClient sftp = null; 
                try
                {
                    // The folder name is fixed and is deleted just below, so each run starts from
                    // an empty folder and mkdir in CreateRemoteFolder does not fail on an existing
                    // one.
                    string randFolder = @"/tmp/detection_zone";

                    string knownHosts = Path.Combine(startupPath, "known_hosts");
                    client = new SshClient(toMachine, fromUser, pwdClient);
                    // The handler is attached before Connect so the key check runs during the
                    // handshake; a refused key makes the connection fail, which lands in the catch
                    // returning 9.
                    client.HostKeyReceived += (sender, e) => e.CanTrust = IsKnownHostKey(knownHosts, toMachine, e);
                    client.Connect();
                    sftp = new SftpClient(toMachine, fromUser, pwdClient);
                    sftp.HostKeyReceived += (sender, e) => e.CanTrust = IsKnownHostKey(knownHosts, toMachine, e);
                    sftp.Connect();

                    Logger.Debug(String.Format("Deleting folder '{0}' in {1}", randFolder, toMachine));
                    client.RunCommand(String.Format("rm -rf {0}", randFolder));

                    string ofile = string.Empty;
                    // When the script is found remotely it is run by bare name, but the folder is
                    // still created so the chmod and the optional clean-up below have a target.
                    useInternalScript = CheckIsLocalDetector(client, k_DetectorFileName);
                    Logger.Debug("UseInternalDetectorSHDevice is set to " + useInternalScript.ToString());
                    if (useInternalScript)
                    {
                        CreateRemoteFolder(client, randFolder);
                        ofile = String.Format("{0}", k_DetectorFileName);
                    }
                    else
                    {
                        string srcFile = Path.Combine(startupPath, k_DetectorFileName);
                        Logger.Debug(String.Format("Copying file '{0}' to '{1}'", srcFile, randFolder));
                        CopyFile(srcFile, randFolder, client, sftp);
                        ofile = String.Format(@"{0}/{1}", randFolder, k_DetectorFileName);
                    }

                    Logger.Debug(String.Format("Change folder mode '{0}' to 755", randFolder));
                    client.RunCommand(String.Format("chmod -R 755 '{0}'", randFolder));

                    Logger.Info(String.Format("SSH Handler: About to run sh: {0}", ofile));

                    SshCommand cmd = client.CreateCommand(String.Format("{0}", ofile));
                    // A 24-hour limit lets long detections finish instead of timing out.
                    cmd.CommandTimeout = new TimeSpan(24, 0, 0); //24 hours
                    AsyncCallback aCB = new AsyncCallback(ProcessDnsInformation);
                    object asyncState = null;
                    // The callback does nothing; completion is detected by polling once per
                    // second, logging at 10, 20, 30 seconds and so on.
                    IAsyncResult iar = cmd.BeginExecute(aCB, asyncState);
                    int secs = 0;
                    while (!iar.IsCompleted)
                    {
                        Thread.Sleep(1000);
                        secs++;
                        if (secs % 10 == 0)
                            Logger.Debug(String.Format("detector.sh is running over {0} seconds", secs));
                    }
                    // The script's standard output is taken as the detection table and must be XML
                    // that ExtractedParamsDS can read later.
                    string res = cmd.EndExecute(iar);

                    //save the state in a file locally
                    Logger.Debug(String.Format("About to save the detection table in '{0}'", output));
                    // Passing false overwrites any current.xml from an earlier run.
                    using (StreamWriter file = new StreamWriter(output, false))
                    {
                        file.WriteLine(res);
                    }
                    Logger.Debug(String.Format("After saving the detection", output));

                    // The scratch folder is left on the remote machine unless the clean-up flag
                    // was given.
                    if (rm)
                    {
                        Logger.Debug("Clean up detector library");
                        client.RunCommand(String.Format("rm -rf {0}", randFolder));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(String.Format("Failed to run detector on machine {0}", args[0]), ex);
                    return 9;
                }
                finally
                {
                    // This runs even after the return 9 above, so both connections are closed on
                    // every path.
                    if (client != null && client.IsConnected)
                        client.Disconnect();
                    if (sftp != null && sftp.IsConnected)
                        sftp.Disconnect();
                }

                ExtractedParamsDS writedataset = new ExtractedParamsDS();
                try
                {
                    // A load failure is only logged; the dataset stays empty, receives just the
                    // ExecutionGUID row, and still replaces the raw output on disk, with 0
                    // returned.
                    writedataset.ReadXml(output);
                }
                catch (Exception ex)
                {
                    Logger.Warn(String.Format("There was a problem to load the detection table from machine {0}", args[0]), ex);
                }

                // Section and parameter name are both ExecutionGUID, so repeated runs update one
                // row rather than adding another.
                InsertParam(writedataset, "ExecutionGUID", "ExecutionGUID", commonExecLogGuid);

                writedataset.WriteXml(output);

                //log the saved file
                try
                {
                    // The file is read back only for the debug log; any read error is ignored.
                    using (System.IO.TextReader fileReader = System.IO.File.OpenText(output))
                    {
                        Logger.Debug(fileReader.ReadToEnd());
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }

                DateTime lastTime = DateTime.Now;
                // Duration makes the span positive even if the clock moved backwards.
                Logger.Info("Time Running: " + lastTime.Subtract(firstTime).Duration().ToString());
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Error("Error has occurred: " + ex.Message, ex);
                return 9;
            }
        }

        /// <summary>
        /// Whether the key <paramref name="host"/> offered is one that <paramref name="knownHosts"/>
        /// (OpenSSH's "host key-type key" lines, e.g. from ssh-keyscan) holds for it. A host the
        /// file does not name yet is trusted on this first connection and its key added, so a later
        /// connection to a server with another key is refused.
        /// </summary>
        private static bool IsKnownHostKey(string knownHosts, string host, HostKeyEventArgs e)
        {
            // Base64 of the raw key is the same form OpenSSH writes as the third field of a
            // known_hosts line.
            string key = Convert.ToBase64String(e.HostKey);
            // Lines are split on single spaces; a line counts only with at least three fields and
            // a first field whose comma-separated names include the host exactly.
            string[][] entries = (File.Exists(knownHosts) ? File.ReadAllLines(knownHosts) : new string[0])
                .Select(line => line.Split(' ')).Where(f => f.Length > 2 && f[0].Split(',').Contains(host)).ToArray();
            // With no entry for the host, the offered key is appended and trusted for this
            // connection.
            if (entries.Length == 0)
                File.AppendAllText(knownHosts, String.Format("{0} {1} {2}{3}", host, e.HostKeyName, key, Environment.NewLine));
            // Only the key field is compared, not the key type, so a host with several entries is
            // accepted if any one matches.
            return entries.Length == 0 || entries.Any(f => f[2] == key);
        }

        private static bool CheckIsLocalDetector(SshClient client, string detectorFile)
        {        
            string cmdString = String.Format("which {0}", detectorFile);
            var cmd = client.CreateCommand(String.Format(cmdString));
            // blocking
            cmd.Execute();
            // Only exit status 1 means the script is absent; any other status, including other
            // errors, is treated as found.
            if (cmd.ExitStatus == 1)
                return false;
            else
                return true;
        }

        private static void CreateRemoteFolder(SshClient client, string folder)
        {
            // mkdir fails when the folder already exists, and a non-zero status becomes an
            // IOException carrying the remote error text.
            SshCommand cmd = client.RunCommand(String.Format("mkdir -m 755 '{0}'", folder));
            if (cmd.ExitStatus != 0)
                throw new IOException(String.Format("Could not create folder '{0}': {1}", folder, cmd.Error));
        }

        private static void CopyFile(string sourceFile, string destinationFolder, SshClient client, SftpClient sftp)
        {
            // The folder must not exist yet, which holds because CmdLineMode deletes it first.
            CreateRemoteFolder(client, destinationFolder);

            using (var fileStream = File.OpenRead(sourceFile))
            {
                // The upload keeps the local file name, giving a remote path such as
                // /tmp/detection_zone/detector.sh.
                sftp.UploadFile(fileStream, String.Format("{0}/{1}", destinationFolder, Path.GetFileName(sourceFile)));
            }
        }

        static void ProcessDnsInformation(IAsyncResult result)
        {
        }

        public static void InsertParam(ExtractedParamsDS ParamsDs, String section, String param, String value)
        {
            //update param if exists
            var paramsRow = ParamsDs.ParamsTable.FindBySectionNameParamName(section, param);

            // Looking up by section and parameter name makes this an upsert: one row per pair,
            // whether or not it existed.
            if (paramsRow == null)
            {
                Logger.Debug(String.Format("Inserting param to detection table {0} , {1}, {2}", section, param, value));
                ParamsDs.ParamsTable.AddParamsTableRow(section, param, value);
            }
            else
            {
                Logger.Debug(String.Format("Updating param to detection table {0} , {1}, {2}", section, param, value));
                paramsRow.Value = value;
            }
        }
    }
}
