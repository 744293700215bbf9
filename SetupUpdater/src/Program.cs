namespace SetupUpdater {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Net;
    using System.Diagnostics;
    using System.Windows.Forms;

    static class Program {

        /// Information about the setup file.
        static FileInfo m_FInfo;

        /// Information about the setup_xp file.
        static FileInfo m_FInfoXP;

        /// Stream writer for the log.
        static StreamWriter m_SW;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main() {
            bool succeeded = true;
            try {
                // The log is opened relative to the working directory and replaces any earlier
                // log. Every other step writes through m_SW, so it must be opened first.
                m_SW = new StreamWriter("SetupUpdater.log", false);

                WriteToLog("Opening setup.exe file");
                m_FInfo = new FileInfo("setup.exe");
                m_FInfoXP = new FileInfo("setup_xp.exe");
                Update();
            }
            catch( Exception ex ) {
                succeeded = false;
                WriteToLog(ex.ToString());
                MessageBox.Show("Setup updater error occurred. Please contact your administrator for further details."
                            + Environment.NewLine + ex.ToString());
            }
            finally {
                if( m_SW != null )
                    m_SW.Close();
            }
            // The exit code is 0 on success and -1 after any exception that reaches Main.
            return succeeded ? 0 : -1;
        }

        /// <summary>
        /// Copies the setup and setup_xp file.
        /// </summary>
        static void Copy() {
            // The copies are made only when absent, so an existing setup1.exe or setup2.exe from
            // an earlier run is reused rather than refreshed from setup.exe.
            if (!File.Exists ("setup1.exe"))
                m_FInfo.CopyTo ("setup1.exe");
            if (!File.Exists("setup2.exe"))
                m_FInfoXP.CopyTo ("setup2.exe");
        }

        /// <summary>
        /// Updates the setup files.
        /// </summary>
        static void Update() {
            try {
                // The read-only flag is cleared first so the installers can overwrite setup.exe
                // and setup_xp.exe through -dest.
                if (isReadOnly (m_FInfo))
                    RemoveReadOnly (m_FInfo);
                if (isReadOnly (m_FInfoXP))
                    RemoveReadOnly (m_FInfoXP);
                // The working copies are run instead of setup.exe and setup_xp.exe themselves,
                // because each run writes its result to those two names through -dest.
                Copy ();
                List<string> ipaddr = GetIPAddress(); // Get Ip Address
                              
                foreach(string ip in ipaddr){ // Update both setup.exe and setup_xp.exe for all ip addresses
                    // Both -url and -componentsurl get the same address, so the installer and its
                    // components are fetched from one review site. The host name is the first
                    // entry and is used here as-is.
                    String urlString = String.Format ("-url=http://{0}/Dranenor/Review/ -componentsurl=http://{1}/Dranenor/Review/ -homesite=false -dest=setup.exe", ip, ip);
                    String urlStringXP = String.Format ("-url=http://{0}/Dranenor/Review/ -componentsurl=http://{1}/Dranenor/Review/ -homesite=false -dest=setup_xp.exe", ip, ip);
                    //Update for Win7
                    Process setup = new Process();
                    ProcessStartInfo info = new ProcessStartInfo("setup1.exe", urlString);
                    setup.StartInfo = info;
                    setup.Start();
                    setup.WaitForExit();
                    //Update for XP
                    Process setup_xp = new Process();
                    ProcessStartInfo infoXP = new ProcessStartInfo("setup2.exe", urlStringXP);
                    setup_xp.StartInfo = infoXP;
                    setup_xp.Start();
                    setup_xp.WaitForExit();
                    if (setup.ExitCode != 0 || setup_xp.ExitCode != 0) {
                        WriteToLog("Setup failed for ip: " + ip + " exit codes: " + setup.ExitCode + ", " + setup_xp.ExitCode);
                        continue;
                    }
                    //Copy the file to the directory
                    CopyFile(ip);
                    WriteToLog("File is updated for ip: " + ip);
                }
            }
            catch (Exception ex) {
                WriteToLog ("Failed to Update " + ex.ToString());
                throw;
                }
        }

        /// <summary>
        /// Copies the updated file to the corresponding ip directory for the project
        /// </summary>
        private static void CopyFile(String ip) {
            String fileName = @".\setup.exe";
            String fileNameXP = @".\setup_xp.exe";
            IPAddress newIp;
            Boolean isIpAddress = IPAddress.TryParse (ip, out newIp);

            String newString = ip;
            if (isIpAddress==true) {
                newString = ip.Replace(".", "");
            }
                       
            if (!Directory.Exists (newString))
                        Directory.CreateDirectory (newString);
            String path = String.Format (@".\{0}\setup.exe", newString);
            String pathXP = String.Format (@".\{0}\setup_xp.exe", newString);
            File.Copy (fileName, path, true);
            File.Copy (fileNameXP, pathXP, true);         
        }

        /// <summary>
        /// Determines whether the given file is readonly or not.
        /// </summary>
        /// <param name="info">The file to be checked.</param>
        static Boolean isReadOnly(FileInfo info){
            try {
                WriteToLog ("Checking if the file is readonly: " + info.IsReadOnly.ToString());
                return (info.IsReadOnly);// Determine whether the file is readonly 
            } 
            catch (Exception ex) {
                WriteToLog ("Failed to check if the file is readonly " + ex.ToString());
                 // When the flag cannot be read the file is treated as read-only, so the caller
                 // still tries to clear it.
                 return true;// Returns true if couldn't determine readonly.
            }
        }

        /// <summary>
        /// Removes the readonly of the file.
        /// </summary>
        /// <param name="info">The file whose readonly attribute is to be removed.</param>
        static void RemoveReadOnly(FileInfo info) {
            try {
                WriteToLog ("Removing Readonly");
                // Setting Normal clears every other attribute on the file as well as read-only. A
                // failure is only logged, and the run continues.
                info.Attributes = FileAttributes.Normal;  
            } 
            catch (Exception ex) {
                WriteToLog ("Failed to remove readonly" + ex.ToString());
            }
        }

        /// <summary>
        /// Gets the host name and the IPv4 addresses of the system.
        /// </summary>
        /// <returns>The host name followed by the IPv4 addresses as strings.</returns>
        private static List<string> GetIPAddress() {
            try {
                List<String> ipList = new List<string>(); // List to store IP Address
                WriteToLog("Geting IP adress");
                String hostName = Dns.GetHostName (); // Retrive the Name of HOST
                WriteToLog("Recieved hostname: " + hostName);
                // Get the IP
                IPHostEntry hostEntry = Dns.GetHostEntry (hostName);
                // The host name goes first in the list, so its folder is written before any
                // address folder.
                ipList.Add(hostName);
                foreach (IPAddress ip in hostEntry.AddressList)
                {
                    WriteToLog("The IP is: " + ip.ToString());
                    if (IsIPv4Address(ip))
                        {
                        WriteToLog("Adding the IPv4 address to the list of addresses to update: " + ip.ToString());
                        ipList.Add(ip.ToString());
                        }


                }
                return (ipList);
            }
            catch (Exception ex) {
                WriteToLog ("Failed to Get IP Adress " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Determines whether the specified address is IPv4 address.
        /// </summary>
        /// <param name="addr">The adrress to be checked.</param>
        /// <returns>
        /// <c>true</c> if the specified address is IPv4 address otherwise, <c>false</c>.
        /// </returns>
        static bool IsIPv4Address(IPAddress addr){
            return (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Writes to log.
        /// </summary>
        /// <param name="msg">The string msg to be written.</param>
         static void WriteToLog(string msg){
            try {
                m_SW.WriteLine(msg);
            } 
            catch (Exception ex) {
                MessageBox.Show("Failed to write to log. " + ex.ToString());
                // Rethrowing sends a log failure up to Main's handler. That handler logs again,
                // which can fail a second time inside the catch, before the finally closes the
                // writer.
                throw;
            }
        }

     }
}
