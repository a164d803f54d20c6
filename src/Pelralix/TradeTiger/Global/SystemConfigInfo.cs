/*
 * Collects a Windows machine's hardware, network and .NET runtime details through WMI, the
 * registry and System.Net. It reports them, with a key/value map of usage entries, to a remoting
 * feed server at most once per exchange date. A single instance lives in Reference. SendSystemInfo
 * starts a background thread running SendSysAsync, which reads the last saved copy from
 * SystemConfigInfo.info under the all-users path and merges its stored usage entries. When the
 * saved date is older than the exchange date, it fills the hardware map, sends both maps, resets
 * the usage map and rewrites the file. SetUsabilityReport adds usage entries between sends,
 * SerializeUsabilityReport saves them for the next merge, and the static Get methods feed
 * GetUniqueKey, which hashes them into a TFT- prefixed key.
 */
using System;
using System.Net;
using System.Text;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
using Microsoft.Win32;
using System.Security.Cryptography;


namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class SystemConfigInfo
    {
        /// <summary>
        /// Single shared instance created at type load; the private constructor also assigns it,
        /// and both assignments point at the same object.
        /// </summary>
        public static SystemConfigInfo Reference = new SystemConfigInfo();
        /// <summary>
        /// Remoting proxy to the feed server, created inside SendSysAsync just before the two
        /// SetClientData calls; marked NonSerialized so it never reaches the saved file.
        /// </summary>
        [NonSerialized]
        global::FeedServer.RemoteServer feedServer;
        /// <summary>
        /// Background thread started by SendSystemInfo and targeted by AbortSysInfoThread; it stays
        /// null until the first send.
        /// </summary>
        [NonSerialized]
        Thread systemThread = null;
        /// <summary>
        /// Hardware and version details keyed by fixed names, filled by FillSystemConfigInfo and
        /// sent under the SendSystemInfo method name. It is not saved, so a copy read back from the
        /// file has this field null.
        /// </summary>
        [NonSerialized]
        Dictionary<string, string> systemConfigInfo = new Dictionary<string, string>();
        /// <summary>
        /// Usage entries sent under SendUsabilityReport; together with updatedDate this is the only
        /// instance data written to SystemConfigInfo.info, so it carries unsent entries across
        /// runs.
        /// </summary>
        private Dictionary<string, string> usabilityReport = new Dictionary<string, string>();
        /// <summary>
        /// Accumulates across calls to FillDotNetVersions; each version appears once because
        /// GetHighestVersion checks Contains before adding.
        /// </summary>
        [NonSerialized]
        List<Version> dotNetVersions = new List<Version>();
        /// <summary>
        /// Date of the last send as saved in the file; a new instance starts with its creation
        /// time. SendSysAsync compares its date part with the exchange date to decide whether to
        /// send.
        /// </summary>
        DateTime updatedDate = DateTime.Now;

        /// <summary>
        /// Runs once from the static initializer of Reference while Reference is still null, so the
        /// check passes. DataContractSerializer does not call constructors for [Serializable]
        /// types, so copies read from the file leave Reference alone.
        /// </summary>
        private SystemConfigInfo()
        {
            if (Reference == null)
            {
                Reference = this;
            }
        }

        /// <summary>
        /// Adds each detail with Dictionary.Add, which throws on a key already present, so the map
        /// must be empty before a fill. Any exception, from a duplicate key or a WMI query, is
        /// logged and stops the fill, leaving the later keys missing.
        /// </summary>
        void FillSystemConfigInfo()
        {
            try
            {
                string client_version = Constants.tradetigerVersion.ToString();

                systemConfigInfo.Add("FeedVersion", Constants.Feed_Version);

                systemConfigInfo.Add("ClientVersion", client_version);

                systemConfigInfo.Add("PluginVersion", Constants.Plugin_Version);

                string dns = "";
                string macAddress = "";
                string sysvers = "";
                string dtnVersion = "";
                // The three loops below join items with commas: the counter i keeps the separator
                // empty for the first item and sets it to a comma from the second on, so items A,
                // B, C give A,B,C and an empty list gives an empty string.
                int i = 0;
                foreach (IPAddress address in UseDNS())
                {
                    i++;
                    if (i > 1) sysvers = ",";
                    else sysvers = "";
                    dns = string.Concat(dns, sysvers, address.ToString());
                }

                systemConfigInfo.Add(@"IPAdress", dns);
                i = 0;
                foreach (string address in SystemConfigInfo.MacAddress())
                {
                    i++;
                    if (i > 1) sysvers = ",";
                    else sysvers = "";
                    macAddress = string.Concat(macAddress, sysvers, address);
                }

                systemConfigInfo.Add(@"MacAddress", macAddress);

                i = 0;
                foreach (Version v in FillDotNetVersions())
                {
                    i++;
                    if (i > 1) sysvers = ",";
                    else sysvers = "";
                    dtnVersion = string.Concat(dtnVersion, sysvers, v.ToString());
                }

                systemConfigInfo.Add(@"DotNetVersion", dtnVersion.ToString());

                // Each GetSystemInfo call runs one WMI class query and returns one formatted
                // string; how several instances are combined depends on the class.
                systemConfigInfo.Add(@"OSVersion", this.GetSystemInfo(SysParameter.Win32_OperatingSystem));

                systemConfigInfo.Add(@"RAMInfo", this.GetSystemInfo(SysParameter.Win32_PhysicalMemory));
                systemConfigInfo.Add(@"ProcessorInfo", this.GetSystemInfo(SysParameter.Win32_Processor));
                systemConfigInfo.Add(@"DiskInfo", this.GetSystemInfo(SysParameter.Win32_LogicalDisk));
                systemConfigInfo.Add(@"GraphicsCardInfo", this.GetSystemInfo(SysParameter.Win32_VideoController));
                systemConfigInfo.Add(@"BIOSInfo", SystemConfigInfo.GetBIOS());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Returns the Installed Dot NET Version
        /// </summary>
        /// <returns></returns>
        public List<Version> FillDotNetVersions()
        {
            // Scans each subkey under the NDP registry key and checks the subkey itself plus its
            // Client and Full children, since any of the three can carry the Install and Version
            // values. A missing NDP key leaves the list as it was.
            using (RegistryKey regkeyVersion = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\NET Framework Setup\NDP"))
            {
                if (regkeyVersion != null)
                {
                    foreach (string strVersion in regkeyVersion.GetSubKeyNames())
                    {
                        using (RegistryKey versionKey = regkeyVersion.OpenSubKey(strVersion))
                        using (RegistryKey clientKey = versionKey.OpenSubKey(@"Client"))
                        using (RegistryKey fullKey = versionKey.OpenSubKey(@"Full"))
                        {
                            GetHighestVersion(versionKey, strVersion, dotNetVersions);
                            GetHighestVersion(clientKey, strVersion, dotNetVersions);
                            GetHighestVersion(fullKey, strVersion, dotNetVersions);
                        }
                    }
                }
            }
            // Returns the shared field rather than a new list, so repeated calls return the same
            // list holding every version found so far.
            return dotNetVersions;
        }
        /// <summary>
        /// Fills and gets the Highest Version For the Particular Sub Key
        /// </summary>
        /// <param name="regKey"></param>
        private static void GetHighestVersion(RegistryKey regKey, string regKeyName, List<Version> versions)
        {
            // Adds each installed version it finds rather than picking one: a key counts only when
            // its Install value reads 1. Its Version value is used, with the key name as a
            // fallback. For a key named v4.0.30319 without a Version value, the leading v is
            // stripped and 4.0.30319 is parsed. A version already in the list is not added again.
            if (regKey != null)
            {
                //Will execute if the Install value is set to 1 i.e Installed/active version
                if (regKey.GetValue(@"Install") != null)
                {
                    if (Convert.ToString(regKey.GetValue(@"Install")) == @"1")
                    {
                        string Version = Convert.ToString(regKey.GetValue(@"Version"));
                        if (string.IsNullOrEmpty(Version)) //Except for few versions (v4.0.20526,v4.0,v4.0.30319) all other versions have a Version Value in Regisrty
                        {
                            //If version value is not present then assign the version number present in Key name(Exception Case)
                            if (regKeyName.Contains(@"v4.0")) //To Seperate 4.0 and 4.5,Version values for 4.0 are 	
                                Version = regKeyName.Substring(1); //Srtip'v' infront of version
                            else
                                Version = regKeyName;
                        }
                        // The Version constructor throws FormatException on text it cannot parse;
                        // nothing here catches it, so it goes back to the caller.
                        Version ver = new Version(Version);
                        if (!versions.Contains(ver))
                            versions.Add(ver);
                    }
                }
            }
        }


        /// <summary>
        /// Resolves the local host name through DNS and returns every address it maps to, in the
        /// order returned; resolution errors propagate to the caller.
        /// </summary>
        public static List<IPAddress> UseDNS()
        {
            List<IPAddress> addresses = new List<IPAddress>();
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                addresses.Add(address);
            }
            return addresses;
        }

        /// <summary>
        /// Returns the physical address of each network interface as twelve hex digits without
        /// separators, skipping those that read as twelve zeros. Errors are logged, and whatever
        /// was gathered before the failure is returned.
        /// </summary>
        public static List<string> MacAddress()
        {
            List<string> addresses = new List<string>();
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                if (nics == null || nics.Length < 1)
                {
                    return addresses;
                }
                foreach (NetworkInterface adapter in nics)
                {
                    System.Net.NetworkInformation.PhysicalAddress address = adapter.GetPhysicalAddress();
                    if (address.ToString() != "000000000000")
                    {
                        addresses.Add(address.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("MacAddress Function Exception - ", ex);
            }
            return addresses;
        }



        /// <summary>
        /// Returns immediately; the work runs in SendSysAsync on a background thread, which does
        /// not keep the process alive at exit. Calling again replaces the stored thread reference
        /// with the new thread.
        /// </summary>
        public void SendSystemInfo()
        {
            systemThread = new Thread(new ThreadStart(SendSysAsync));
            systemThread.IsBackground = true;
            systemThread.Start();
        }

        /// <summary>
        /// Indexer assignment overwrites an existing key rather than throwing. Entries are sent and
        /// then cleared on the next due send.
        /// </summary>
        public void SetUsabilityReport(string key, string value)
        {
            usabilityReport[key] = value;
        }
        /// <summary>
        /// Aborts the last thread started by SendSystemInfo, if any; exceptions from the abort are
        /// logged with message and stack trace.
        /// </summary>
        public void AbortSysInfoThread()
        {
            if (systemThread != null)
            {
                try
                {
                    systemThread.Abort();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteError(null, string.Concat("AbortSysInfoThread : ", ex.Message, "\r", ex.StackTrace));

                }
            }

        }
        /// <summary>
        /// Writes this whole instance to the file, truncating any previous content, so usage
        /// entries set since the last send survive a restart and are merged by the next
        /// SendSysAsync. Failures are only logged.
        /// </summary>
        public void SerializeUsabilityReport()
        {
            string path = Path.Combine(Constants.AllUsersPath, "SystemConfigInfo.info");
            try
            {
                using (FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write))
                {
                    new DataContractSerializer(typeof(SystemConfigInfo)).WriteObject(fs, this);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, string.Concat("SystemConfigInfo - SerializeUsabilityReport Exception of Systeminfo ", ex == null ? "" : ex.ToString()));
            }
        }
        /// <summary>
        /// Runs on the background thread and holds one read-write handle for the read, the send and
        /// the rewrite. An empty file, which OpenOrCreate produces on the first run, or content
        /// that fails to deserialize leaves sysInfo null, and that forces a send.
        /// </summary>
        void SendSysAsync()
        {
            string path = Path.Combine(Constants.AllUsersPath, "SystemConfigInfo.info");
            try
            {
                using (FileStream fs = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(SystemConfigInfo));
                    SystemConfigInfo sysInfo = null;
                    //Cond for Empty file for 1st Time
                    if (fs.Length > 0)
                    {
                        try
                        {
                            sysInfo = serializer.ReadObject(fs) as SystemConfigInfo;
                        }
                        catch (SerializationException)
                        {
                            sysInfo = null;
                        }
                    }
                    // Stored entries fill only keys the in-memory map lacks, so values set in this
                    // session win over saved ones.
                    if (sysInfo != null && sysInfo != this && sysInfo.usabilityReport != null)
                    {
                        foreach (KeyValuePair<string, string> entry in sysInfo.usabilityReport)
                        {
                            if (!usabilityReport.ContainsKey(entry.Key))
                                usabilityReport[entry.Key] = entry.Value;
                        }
                    }

                    // Nothing is sent or written while the plugin version is empty. Otherwise a
                    // send happens when there is no saved data or the saved date falls before the
                    // exchange date: a file saved one day with an exchange time on the next day
                    // sends, while both on the same day skips.
                    if (!string.IsNullOrEmpty(Constants.Plugin_Version))
                    {
                        if (sysInfo == null || sysInfo.updatedDate.Date < Constants.ExchangeTime.Date)
                        {
                            string methodName = "SendSystemInfo";
                            string serverIP = GlobalVariables.FCMFeedServerIP;
                            // Activator.GetObject only builds a remoting proxy for the tcp URL on
                            // port 8085; the connection is made by the first SetClientData call,
                            // so network failures surface at that call.
                            feedServer = (global::FeedServer.RemoteServer)Activator.GetObject(typeof(global::FeedServer.RemoteServer), string.Concat("tcp://", serverIP, ":8085/FeedServer"));
                            // With no saved data this instance becomes the record to save, so the
                            // later resets act on its own fields.
                            if (sysInfo == null)
                                sysInfo = this;
                            FillSystemConfigInfo();
                            GeneralEvents.Reference.Log(this, "SystemConfigInfo.info:SystemConfig info sent to Server is ");
                            feedServer.SetClientData(methodName, systemConfigInfo);
                            methodName = "SendUsabilityReport";
                            // LastUpdatedDate reports when the previous send was saved; with no
                            // saved file it is this instance's creation time.
                            usabilityReport["LastUpdatedDate"] = sysInfo.updatedDate.ToString();
                            feedServer.SetClientData(methodName, usabilityReport);
                            GeneralEvents.Reference.Log(this, "SystemConfigInfo.info:SystemConfig info sent to Server is completed ");
                            // Clearing before the refill is required because FillSystemConfigInfo
                            // uses Add, which would throw on the first key already present.
                            systemConfigInfo.Clear();
                            FillSystemConfigInfo();
                            // Marks the send as done for this exchange date and shrinks the usage
                            // map to the three version entries; sysInfo then shares this map, so
                            // what is saved matches what remains in memory.
                            sysInfo.updatedDate = Constants.ExchangeTime;
                            sysInfo.usabilityReport.Clear();
                            usabilityReport.Clear();
                            usabilityReport["FeedVersion"] = Constants.Feed_Version;
                            usabilityReport["ClientVersion"] = Constants.tradetigerVersion.ToString();
                            usabilityReport["PluginVersion"] = Constants.Plugin_Version;
                            sysInfo.usabilityReport = usabilityReport;
                            // Truncating first matters because the read left the position after
                            // the old content and the new XML can be shorter; SetLength(0) also
                            // moves the position back to the start, so the write replaces the
                            // file.
                            fs.SetLength(0);
                            serializer.WriteObject(fs, sysInfo);
                        }
                    }
                    fs.Flush();
                }
            }
            catch (SocketException Socex)
            {
                GeneralEvents.Reference.WriteError(this, string.Concat("SendSysAsync : SocketException:", Socex == null ? "" : Socex.ToString()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError(this, string.Concat("SystemConfigInfo - SerializeUsabilityReport Exception of Systeminfo ", ex == null ? "" : ex.ToString()));
            }
        }

        /// <summary>
        /// Runs one WMI query for the class named by the enum value and formats the result per
        /// class. Only the operating system and video branches catch per-instance errors; an error
        /// elsewhere, such as a null Capacity, goes to the caller.
        /// </summary>
        public string GetSystemInfo(SysParameter sysParam)
        {
            ManagementObjectCollection moc = (new ManagementClass(sysParam.ToString())).GetInstances();
            string info = string.Empty;
            double totalRam = 0, ram = 0;
            bool isTaken = false;
            double totalGraphicsCardRam = 0, graphicsCardRam = 0;
            switch (sysParam)
            {
                // Each instance overwrites info, so with several instances only the last is
                // returned; the CSDVersion text follows the caption with no separator.
                case SysParameter.Win32_OperatingSystem:
                    foreach (ManagementObject mo in moc)
                    {
                        try
                        {
                            info = "Caption : " + mo["Caption"];
                            if (mo["CSDVersion"] != null)
                            {
                                if (mo["CSDVersion"].ToString() != null)
                                    info = info + mo["CSDVersion"].ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.WriteError(this, ex.ToString());
                        }
                    }
                    break;
                case SysParameter.Win32_Processor:
                    // Overwritten per processor, so when several are reported only the last one is
                    // described.
                    foreach (ManagementObject mo in moc)
                    {
                        info = "Name : " + mo["Name"];
                        info = info + ",Manufacturer : " + mo["Manufacturer"];
                        info = info + ",NoOfCores : " + mo["Caption"];
                    }
                    break;
                case SysParameter.Win32_PhysicalMemory:
                    // Capacity is in bytes and is summed across modules: two modules of 8589934592
                    // bytes give 8192 + 8192 = 16384 MB.
                    totalRam = 0;
                    double capacity = 0;
                    foreach (ManagementObject mo in moc)
                    {
                        capacity = Convert.ToDouble(mo["Capacity"].ToString());
                        totalRam = totalRam + (capacity / 1024 / 1024);
                    }
                    info = "TotalRAM : " + totalRam.ToString() + " MB";
                    break;
                // The descriptive fields come from the first controller that does not throw,
                // tracked by isTaken, while adapter RAM is summed over all controllers. A missing
                // AdapterRAM counts as 0.1 bytes, adding about 0.0000001 MB, and a failing
                // controller only appends a carriage return.
                case SysParameter.Win32_VideoController:
                    foreach (ManagementObject mo in moc)
                    {
                        try
                        {
                            if (isTaken == false)
                            {
                                info = "AdapterDACType : " + mo["AdapterDACType"];
                                info = info + ",Name : " + mo["Name"];
                                info = info + ",DriverVersion : " + mo["DriverVersion"] + ",DriverDate : " + mo["DriverDate"] + ",DriversOnDisk : " + mo["InstalledDisplayDrivers"] + ",VideoProcessor : " + mo["VideoProcessor"] + " ";
                                info = info + ",CurrentHorizontalResolution : " + mo["CurrentHorizontalResolution"];
                            }
                            if (mo["AdapterRAM"] != null)
                                graphicsCardRam = Convert.ToDouble(mo["AdapterRAM"].ToString());
                            else
                            {
                                GeneralEvents.Reference.Log(this, "System.Management query : mo[\"AdapterRAM\"] is null");
                                graphicsCardRam = 0.1;
                            }
                            totalGraphicsCardRam = totalGraphicsCardRam + (graphicsCardRam / 1024 / 1024);
                            isTaken = true;
                        }
                        catch (Exception)
                        {
                            info = info + "\r";
                        }
                    }
                    info = info + ",TotalGraphicsCardRAM : " + totalGraphicsCardRam.ToString() + " MB";
                    break;
                case SysParameter.Win32_LogicalDisk:
                    // Appends every drive in turn. Size and free space are shown in whole GB using
                    // integer division, so 500107862016 bytes becomes 465 and the fraction is
                    // dropped; the two numbers appear in that order, each followed only by GB.
                    foreach (ManagementObject mo in moc)
                    {
                        info = info + "DriveName : " + mo["Caption"] + " ";
                        if (mo["VolumeName"] != null) info = info + "VolumeName : " + mo["VolumeName"] + " ";
                        if (mo["Size"] != null) info = info + (Convert.ToUInt64(mo["Size"].ToString()) / 1024 / 1024 / 1024).ToString() + " GB ";
                        if (mo["FreeSpace"] != null) info = info + (Convert.ToUInt64(mo["FreeSpace"].ToString()) / 1024 / 1024 / 1024).ToString() + " GB ";
                    }
                    break;
                // Reached for any enum value without a branch, after the WMI query has already
                // run.
                default:
                    info = "Parameter Not Found";
                    break;
            }
            return info;
        }

        /// <summary>
        /// Takes only the first processor and joins its name and core count with no separator.
        /// Errors are logged as two entries, and whatever was read is returned.
        /// </summary>
        public static String GetCPUInfo()
        {
            string cpuname = string.Empty;
            try
            {
                foreach (ManagementObject obj in (new ManagementObjectSearcher("Select * from Win32_Processor")).Get())
                {
                    cpuname = Convert.ToString(obj.Properties["Name"].Value);
                    cpuname = cpuname + Convert.ToString(obj.Properties["NumberOfCores"].Value);
                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "GetCPUInfo");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            return cpuname; ;
        }
        /// <summary>
        /// First BIOS entry only, with release date, manufacturer and version run together without
        /// separators; the result is empty on error.
        /// </summary>
        public static String GetBIOS()
        {
            string bios = string.Empty;
            try
            {
                foreach (ManagementObject obj in (new ManagementObjectSearcher("Select * from Win32_BIOS")).Get())
                {
                    bios = Convert.ToString(obj.Properties["ReleaseDate"].Value);
                    bios = bios + Convert.ToString(obj.Properties["Manufacturer"].Value);
                    bios = bios + Convert.ToString(obj.Properties["Version"].Value);
                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "GetBIOS");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            return bios;
        }
        /// <summary>
        /// First disk device only; its model is followed directly by the text of the Partitions and
        /// Status property entries.
        /// </summary>
        public static String GetDiskInfo()
        {
            string diskInfo = string.Empty;
            try
            {
                foreach (ManagementObject obj in (new ManagementObjectSearcher("Select * from Win32_DiskDevice")).Get())
                {
                    diskInfo = Convert.ToString(obj.Properties["Model"].Value);
                    diskInfo = diskInfo + Convert.ToString(obj.Properties["Partitions"]);
                    diskInfo = diskInfo + Convert.ToString(obj.Properties["Status"]);
                    break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "GetDiskInfo");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            return diskInfo;
        }
        /// <summary>
        /// Concatenates the MAC address of each adapter whose AdapterTypeID reads 0, with no
        /// separator. A null property value throws inside the loop, which ends the scan and returns
        /// the addresses gathered so far.
        /// </summary>
        public static String GetMacID()
        {
            string macID = string.Empty;
            try
            {
                foreach (ManagementObject obj in (new ManagementObjectSearcher("Select * from Win32_NetworkAdapter")).Get())
                {
                    if (obj.Properties["AdapterTypeID"].Value.ToString() == "0")
                    {
                        macID = macID + obj.Properties["MACAddress"].Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "GetMacID");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            return macID;
        }
        /// <summary>
        /// Appends manufacturer, version and release date for each board whose Hosting Board
        /// property reads 0; any exception ends the loop and returns what was built.
        /// </summary>
        public static string GetBase()
        {
            string MotherBoard = "";
            try
            {
                foreach (ManagementObject obj in (new ManagementObjectSearcher("Select * from Win32_BaseBoard")).Get())
                {
                    if (obj.Properties["Hosting Board"].Value.ToString() == "0")
                    {
                        MotherBoard = MotherBoard + Convert.ToString(obj.Properties["Manufacturer"].Value);
                        MotherBoard = MotherBoard + Convert.ToString(obj.Properties["Version"].Value);
                        MotherBoard = MotherBoard + Convert.ToString(obj.Properties["ReleaseDate"].Value);

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "GetBase");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            return MotherBoard;
        }
        /// <summary>
        /// Joins the CPU, disk, MAC and board strings with colons and hashes the UTF-8 text with
        /// MD5. The 16 bytes are formatted as uppercase hex, giving TFT- followed by eight groups
        /// of four hex digits separated by dashes. Identical hardware readings give the same key.
        /// </summary>
        public static String GetUniqueKey()
        {
            StringBuilder serialKey = new StringBuilder();

            try
            {
                serialKey.Append(SystemConfigInfo.GetCPUInfo()).Append(":");
                serialKey.Append(SystemConfigInfo.GetDiskInfo()).Append(":");
                serialKey.Append(SystemConfigInfo.GetMacID()).Append(":");
                serialKey.Append(SystemConfigInfo.GetBase());
                MD5 md5Hash = MD5.Create();
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes((serialKey.ToString())));

                serialKey = new StringBuilder();
                int i = 0;

                // A dash goes before each even index after zero: bytes 0 and 1 form the first
                // group, a dash precedes byte 2, and so on up to byte 14, giving seven dashes.
                foreach (byte b in data)
                {
                    if (i > 0)
                    {
                        if (i % 2 == 0)
                            serialKey.Append("-");
                    }
                    serialKey.Append(b.ToString("X2"));
                    i++;

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", "SendAsync");
                GeneralEvents.Reference.WriteError("SystemConfigInfo.cs", ex);
            }
            // If anything after the four readings throws, serialKey still holds the unhashed
            // colon-joined text, which is then returned after the prefix.
            return "TFT-" + serialKey.ToString();
        }
    }
}
