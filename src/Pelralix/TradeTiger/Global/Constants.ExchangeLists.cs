/*
 * Holds application-wide static settings and keeps the exchange and scrip lists used for scrip
 * search and exchange selection. The properties wrap static fields; some add side effects, such as
 * raising a feed-type event or ignoring a write. Setup helpers add a browser-emulation registry
 * value and start a bundled registration executable. The exchange list is reset to the full set by
 * ClearExchangeList and then pruned by UpdateExchangeList according to each exchange's feed
 * status, while UpdateScripList refills one per-exchange scrip list from a dictionary of scrip
 * names. GetLoadScripList sends a layered, encrypted JSON request and replaces the saved
 * market-watch names with the decoded reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.PridaNia.Global.DFT;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        // Backing fields of the properties below.
        private static FeedDataTypes je;
        private static string jf;
        private static SegmentType jg;
        private static string E;
        /// <summary>
        /// ji, jj and jk hold the graphical-view graph number and the current and previous graph
        /// indexes; as static ints they start at 0 and are never range-checked by their properties.
        /// </summary>
        private static int ji, jj, jk;
        private static bool jl;
        private static NewOrderStatus jm;

        #region Propoerties

        /// <summary>
        /// True when the user's module dictionary holds either the Ignite or the XLT access-module
        /// key; only the presence of a key is tested, never its value.
        /// </summary>
        public static bool IsIgniteVisible
        {
            get
            {
                if (UserInfo.DicModule.ContainsKey(eAccessModule.Ignite) || UserInfo.DicModule.ContainsKey(eAccessModule.XLT))
                    return true;
                else
                    return false;
            }
        }

        public static string DFTManipulator
        {
            get
            {
                // The host prefix is Cdsl only when DftAddrress equals the Prod value; any other
                // address gets the Demo prefix. DftAddrress is used twice, first to choose the
                // prefix and then as the middle part of the URL.
                string addr = DFTManipDefaultUrl.Cdsl;
                if (!DftAddrress.Equals(DFTManipDefaultUrl.Prod))
                    addr = DFTManipDefaultUrl.Demo;

                // The COMM application ID gets the RestApi path with versionId 65, and every other
                // ID gets the eftapi path with versionId 259. Example: a non-Prod address under
                // COMM yields Demo + DftAddrress + "/RestApi/DFTJSON/DFTManipulator?versionId=65".
                if (AppID == AppIDs.COMM)
                    return string.Concat(addr, DftAddrress, "/RestApi/DFTJSON/DFTManipulator?versionId=65");
                else
                    return string.Concat(addr, DftAddrress, "/eftapi/efturl/EFTManipulator?versionId=259");
            }
        }


        /// <summary>
        /// Only a relative path with no host; a caller must put its own base address in front of
        /// it.
        /// </summary>
        public static string DFTManipulatorNew
        {
            get { return "/DFTJSON/DFTManipulator?versionId=265"; }
        }

        public static FeedDataTypes FeedDataType
        {
            get { return je; }
            // The field is stored before the change event is raised, so handlers that read
            // FeedDataType see the new value; the event fires on every set, even when the value
            // has not changed.
            set { je = value; GeneralEvents.Reference.OnFeedDataTypeChange(je); }
        }

        /// <summary>
        /// Application Path
        /// </summary>
        public static string AppPath
        {
            get { return jf; }
            set
            {
                // The write is kept only when the WPF resource assembly's location equals
                // DAL.ExePath() exactly (case-sensitive, culture-aware compare); on any mismatch
                // the set is silently ignored and the old value stays.
                if (string.Compare(Application.ResourceAssembly.Location, DAL.ExePath()) == 0)
                    jf = value;
            }
        }

        /// <summary>
        /// Built anew on each read from AppPath; if AppPath was never set, it is null and the
        /// result is just the relative \ChatImages\ suffix.
        /// </summary>
        public static string SmileyPath { get { return AppPath + @"\ChatImages\"; } }

        /// <summary>
        /// smily xml path
        /// </summary>
        public static string SmileyXmlPath
        {
            get { return B; }
            set { B = value; }
        }

        public SegmentType Segment
        {
            get { return jg; }
            set { jg = value; }
        }

        public static int GraphicalViewGraphNo
        {
            get { return ji; }
            set { ji = value; }
        }

        public static int GraphicalViewCurrGIdx
        {
            get { return jj; }
            set { jj = value; }
        }

        public static int GraphicalViewPrevGIdx
        {
            get { return jk; }
            set { jk = value; }
        }

        public static string LastMktRequestId
        {
            get { return E; }
            set { E = value; }
        }

        /// <summary>
        /// Check whether the instance tried to open multiple time in system.
        /// </summary>
        public static bool IsMultiInstance
        {
            get { return jl; }
            set { jl = value; }
        }

        /// <summary>
        /// to show dialog to disclose qty exceeded by  in case of order modification
        /// </summary>
        public static NewOrderStatus NewOrStatus
        {
            get { return jm; }
            set { jm = value; }
        }

        #endregion

        /// <summary>
        /// method to get the size of the object
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>int size of object</returns>
        public static int GetSizeOfObject(object obj)
        {
            // Reads every public property through reflection and adds up Marshal.SizeOf of each
            // current value. Example: an object whose only properties are an int and a double
            // gives 4 + 8 = 12. A null property value makes Marshal.SizeOf throw; the catch logs
            // it and the method returns 0 instead of a partial sum.
            try
            {
                object o = null;
                int size = 0;
                foreach (PropertyInfo p in obj.GetType().GetProperties())
                {
                    o = p.GetValue(obj, null);
                    // The value is boxed, so the size added is the unmanaged marshalled size of
                    // its runtime type, which can differ from its managed size; a bool, for
                    // example, counts as 4.
                    size += Marshal.SizeOf(o);
                }
                return size;
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
            // Reached only after an exception, so a result of 0 means either an object with no
            // public properties or a failure.
            return 0;
        }

        /// <summary>
        /// To check whether the set for IE11 and do it if requires
        /// </summary>
        /// <param name="KeyName">browser control EXE path</param>
        public static void ChkIEVersionBindingInReg(string KeyName)
        {
            try
            {
                // Opened read-only; if the key does not exist at all, regk is null and nothing is
                // written or shown.
                RegistryKey regk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                if (regk != null)
                {
                    // A value already present for this executable is kept whatever it holds; only
                    // a missing value is created.
                    if (regk.GetValue(KeyName) == null)
                    {
                        // CreateSubKey opens the existing key for writing, which the read-only
                        // handle above cannot do; a write under LocalMachine without sufficient
                        // rights raises the UnauthorizedAccessException handled below.
                        using (RegistryKey createdKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
                        {
                            createdKey.SetValue(KeyName, 11001);
                        }
                    }
                    regk.Close();
                }
            }
            catch (UnauthorizedAccessException str)
            {
                // Without registry write access the user must choose. OK shows a notice, starts a
                // helper from the application folder through the shell with a resource-defined
                // verb, and exits. Cancel shows a notice and exits.
                MessageBoxResult messageBoxResult = MessageBox.Show(Resources.Constant_WC118, Resources.Recommended_Setting, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    MessageBoxResult result = MessageBox.Show(Resources.Constant_WC119, Resources.Recommended_Setting);
                    System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(DAL.AppPath, Resources.Constant_WC120));
                    proc.UseShellExecute = true;
                    proc.Verb = Resources.Constant_WC121;
                    System.Diagnostics.Process.Start(proc);
                    // The process exits right after Process.Start without waiting, so the started
                    // program keeps running on its own.
                    Environment.Exit(0);
                }
                else if (messageBoxResult == MessageBoxResult.Cancel)
                {
                    MessageBoxResult res = MessageBox.Show(Resources.Constant_WC122, Resources.Recommended_Setting);
                    Environment.Exit(0);
                }
                // Reached only if the dialog returns something other than OK or Cancel, because
                // both of those branches end the process first.
                GeneralEvents.Write(GeneralEvents.Reference, Resources.Constant_WC126, str.ExStackTrace());
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, Resources.Constant_WC127, str.ExStackTrace());
            }
        }

        /// <summary>
        /// Starts the bundled helper executable that matches the process bitness through a
        /// resource-defined command line. Returns true as soon as the process has been started,
        /// without waiting for it or reading its exit code. Returns false when the helper file is
        /// missing or an exception is caught.
        /// </summary>
        public static bool RegisterXceedZip()
        {
            try
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, Resources.Constant_WC128);
                string assemblyPath = DAL.ExePath() + @"/x64/XceedCommand.exe";
                // IntPtr.Size is 8 in a 64-bit process, which selects the x64 folder; any other
                // size switches to x86. The choice follows the process, not the OS, so a 32-bit
                // process on a 64-bit system picks x86.
                if (IntPtr.Size != 8)
                {
                    assemblyPath = DAL.ExePath() + @"/x86/XceedCommand.exe";
                }

                if (System.IO.File.Exists(assemblyPath))
                {
                    GeneralEvents.Write(GeneralEvents.Reference, null, Resources.Constant_WC129);
                    // The helper is not run directly: its path is placed between a resource prefix
                    // and suffix to form the argument string for the resource-named program.
                    System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo(Resources.Constant_WC130, string.Concat(Resources.Constant_WC131, assemblyPath, Resources.Constant_WC131Suffix));
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo = procStartInfo;

                    // The verb is set only when OSInfo returns Constant_WC132, which is the string
                    // OSInfo assigns for Win32NT major 5, minor 1; on every other version the
                    // process starts without a verb.
                    if (OSInfo() == Resources.Constant_WC132)
                    {
                        process.StartInfo.Verb = Resources.Constant_WC121;
                    }

                    bool returnValue = process.Start();
                    // Disposing releases only this Process object's handle; the started program
                    // keeps running.
                    process.Dispose();
                    GeneralEvents.Write(GeneralEvents.Reference, null, Resources.Constant_WC133);
                    return true;
                }
                GeneralEvents.Write(GeneralEvents.Reference, null, Resources.Constant_WC146);
                return false;
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
                return false;
            }
        }





        #region private methods
        /// <summary>
        /// Maps Environment.OSVersion to a resource string by platform and version numbers; any
        /// platform or version that matches no case keeps the Constant_WC147 default.
        /// </summary>
        private static string OSInfo()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            string OSVersion = Resources.Constant_WC147;
            switch (osInfo.Platform)
            {
                case PlatformID.Win32Windows:
                    {
                        // For Win32Windows only the minor version decides, and minors 0, 10 and 90
                        // each have their own string.
                        switch (osInfo.Version.Minor)
                        {
                            case 0:
                                OSVersion = Resources.Constant_WC148;
                                break;
                            case 10:
                                OSVersion = Resources.Constant_WC149;
                                break;
                            case 90:
                                OSVersion = Resources.Constant_WC150;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case PlatformID.Win32NT:
                    {
                        // For Win32NT the major version decides. Major 5 is split further by minor
                        // 0, 1 or 2, while major 6 maps to a single string for every minor.
                        // Example: 6.1 and 6.3 both give Constant_WC155, and 10.0 keeps the
                        // default.
                        switch (osInfo.Version.Major)
                        {
                            case 3:
                                OSVersion = Resources.Constant_WC151;
                                break;
                            case 4:
                                OSVersion = Resources.Constant_WC152;
                                break;
                            case 5:
                                if (osInfo.Version.Minor == 0)
                                    OSVersion = Resources.Constant_WC153;
                                else if (osInfo.Version.Minor == 1)
                                    OSVersion = Resources.Constant_WC132;
                                else if (osInfo.Version.Minor == 2)
                                    OSVersion = Resources.Constant_WC154;
                                break;
                            case 6:
                                OSVersion = Resources.Constant_WC155;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
            }

            return OSVersion;
        }
        /// <summary>
        /// To force garbage collection
        /// </summary>
        public static void ForceGC()
        {
            // GC.Collect with no arguments forces a blocking collection of all generations on the
            // calling thread.
            GC.Collect();
        }

        /// <summary>
        /// To //FlushMemory
        /// </summary>
        public static void FlushMemory()
        {
            // Does the same as ForceGC, a full forced collection; nothing else, such as trimming
            // the working set, happens here.
            GC.Collect();
        }
        #endregion

        #region Auto Complete List Section

        /// <summary>
        /// method to clear exchange list
        /// </summary>
        private static void ResetExchangeList()
        {
            // Clears and refills the shared list with all eight exchanges inside one lock, so
            // readers that lock lstExchange never see it half-filled. The order added here is the
            // order the list keeps, because UpdateExchangeList only removes entries.
            lock (lstExchange)
            {
                lstExchange.Clear();
                lstExchange.Add(Exchange.NSE);
                lstExchange.Add(Exchange.BSE);
                lstExchange.Add(Exchange.NSEFO);
                lstExchange.Add(Exchange.BSEFO);
                lstExchange.Add(Exchange.MCX);
                lstExchange.Add(Exchange.NCDEX);
                lstExchange.Add(Exchange.NSECURR);
                lstExchange.Add(Exchange.MCXCURR);
            }
        }

        /// <summary>
        /// method to load exchange list with respective scrip name
        /// </summary>
        /// <param name="exchange">Exchange</param>
        /// <param name="dicScrip">Exchange Scripts</param>
        public static void UpdateScripList(Exchange exchange, TradeStatus tradeStatus, Dictionary<string, string> dicScrip)
        {
            // Only the FeedTrade status does anything. Any other status, a null dictionary or an
            // empty one returns with the target list untouched, not cleared. Otherwise the
            // exchange's list is cleared and refilled from the dictionary values, which are
            // filtered and then sorted on a fixed-length prefix that differs per exchange.
            try
            {
                if (tradeStatus == TradeStatus.FeedTrade)
                {
                    switch (exchange)
                    {
                        case Exchange.NSE:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    // The lock is taken on the incoming dictionary, not on lstNSE,
                                    // so it only holds off other code that also locks this same
                                    // dictionary while its values are read.
                                    lock (dicScrip)
                                    {
                                        lstNSE.Clear();
                                        try
                                        {
                                            // Index entries are kept out of the NSE scrip names: a
                                            // value is dropped when it equals an index's IndexCode
                                            // text followed directly by its IndexName. Example: an
                                            // index with code 26000 and name ABC removes the value
                                            // "26000ABC" only; "26000 ABC" stays.
                                            List<CashIndexMaster> s = MarketData.NCIndexMaster.Values.ToList();

                                            // OrderBy is a stable sort on the first two characters
                                            // only, so names that share those characters keep the
                                            // dictionary's enumeration order. A value shorter than
                                            // two characters makes Substring throw; the inner
                                            // catch logs it, and lstNSE stays empty because it was
                                            // cleared before the query.
                                            List<string> strData = dicScrip.Values.Where(a => !(s.Select(x => x.IndexCode.ToString() + x.IndexName).ToList().Contains(a))).OrderBy(o => o.Substring(0, 2)).ToList();
                                            lstNSE.AddRange(strData);
                                        }
                                        catch (Exception lstStr)
                                        {
                                            GeneralEvents.Write(GeneralEvents.Reference, Resources.UI_SCRIPSEARCH + "1", Resources.UI_EXCAUGHEWHILEPRO + lstStr.ExStackTrace());
                                        }
                                    }
                                }
                            }
                            break;
                        case Exchange.BSE:

                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstBSE.Clear();
                                        try
                                        {
                                            List<CashIndexMaster> s = MarketData.BCIndexMaster.Values.ToList();
                                            // Same index filtering as NSE, checked against the BSE
                                            // index master, but sorted on the first character
                                            // only.
                                            List<string> strData = dicScrip.Values.Where(km => !(s.Select(m => m.IndexCode.ToString() + m.IndexName).ToList().Contains(km))).OrderBy(o => o.Substring(0, 1)).ToList();
                                            lstBSE.AddRange(strData);
                                        }
                                        catch (Exception lstStr)
                                        {
                                            GeneralEvents.Write(GeneralEvents.Reference, Resources.UI_SCRIPSEARCH + 2, Resources.UI_EXCAUGHEWHILEPRO + lstStr.ExStackTrace());
                                        }
                                    }
                                }
                            }
                            break;
                        case Exchange.NSEFO:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        try
                                        {
                                            // Here the clear is inside the try; a failing query
                                            // still leaves lstNSEFO empty and logs with the
                                            // scrip-search tag suffix 3.
                                            lstNSEFO.Clear();
                                            List<string> strData = dicScrip.Values.OrderBy(o => o.Substring(0, 3)).ToList();
                                            lstNSEFO.AddRange(strData);
                                        }
                                        catch (Exception lstStr)
                                        {
                                            GeneralEvents.Write(GeneralEvents.Reference, Resources.UI_SCRIPSEARCH + 3, Resources.UI_EXCAUGHEWHILEPRO + lstStr.ExStackTrace());
                                        }
                                    }
                                }
                            }
                            break;
                        case Exchange.BSEFO:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstBSEFO.Clear();
                                        // BSEFO, MCX, NCDEX, NSECURR and MCXCURR have no inner
                                        // catch. A value that is too short throws out to the outer
                                        // catch, which logs without a scrip-search tag, and the
                                        // list stays cleared.
                                        List<string> strData = dicScrip.Values.OrderBy(o => o.Substring(0, 1)).ToList();
                                        lstBSEFO.AddRange(strData);
                                    }
                                }
                            }
                            break;
                        case Exchange.MCX:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        // The MCX exchange fills lstMCXFO, sorted on a
                                        // three-character prefix.
                                        lstMCXFO.Clear();
                                        List<string> strData = dicScrip.Values.OrderBy(o => o.Substring(0, 3)).ToList();
                                        lstMCXFO.AddRange(strData);
                                    }
                                }
                            }
                            break;
                        case Exchange.NCDEX:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        // The NCDEX exchange fills lstNCDEXFO, sorted the same way
                                        // as MCX.
                                        lstNCDEXFO.Clear();
                                        List<string> strData = dicScrip.Values.OrderBy(o => o.Substring(0, 3)).ToList();
                                        lstNCDEXFO.AddRange(strData);
                                    }
                                }
                            }
                            break;
                        case Exchange.NSECURR:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstNSECUR.Clear();
                                        // Values that start with the Constant_WC134 resource
                                        // string are left out before the three-character sort.
                                        List<string> strData = dicScrip.Values.Where(a => !a.StartsWith(Resources.Constant_WC134)).OrderBy(o => o.Substring(0, 3)).ToList();
                                        lstNSECUR.AddRange(strData);
                                    }
                                }
                            }
                            break;
                        case Exchange.MCXCURR:
                            if (dicScrip != null)
                            {
                                if (dicScrip.Count > 0)
                                {
                                    lock (dicScrip)
                                    {
                                        lstMCXCURR.Clear();
                                        // Sorted on a seven-character prefix, so every MCXCURR
                                        // value needs at least seven characters; for example, a
                                        // five-character value makes Substring(0, 7) throw and the
                                        // list stays empty.
                                        List<string> strData = dicScrip.Values.OrderBy(o => o.Substring(0, 7)).ToList();
                                        lstMCXCURR.AddRange(strData);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }

        /// <summary>
        /// method to update exchage list for scrip selection window
        /// </summary>
        public static void UpdateExchangeList()
        {
            try
            {
                // Removes from lstExchange each listed exchange whose feed status is not
                // FeedTrade. It never adds, so a removed exchange comes back only after
                // ClearExchangeList refills the full list.
                lock (lstExchange)
                {
                    // The loop index only picks which status to test; the order of removals does
                    // not change the result, because each case removes a different exchange.
                    for (int i = 0; i < 9; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                if (NCDEXFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.NCDEX))
                                        lstExchange.Remove(Exchange.NCDEX);

                                }
                                break;
                            case 1:
                                if (MCXFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.MCX))
                                        lstExchange.Remove(Exchange.MCX);

                                }
                                break;
                            case 2:
                                if (NSEFOFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.NSEFO))
                                        lstExchange.Remove(Exchange.NSEFO);

                                }
                                break;

                            case 3:
                                if (BSEFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.BSE))
                                        lstExchange.Remove(Exchange.BSE);

                                }
                                break;
                            case 4:
                                if (NSEFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.NSE))
                                        lstExchange.Remove(Exchange.NSE);

                                }
                                break;

                            case 6:
                                if (BSEFOFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.BSEFO))
                                        lstExchange.Remove(Exchange.BSEFO);

                                }
                                break;

                            case 7:
                                if (NSECurrFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.NSECURR))
                                        lstExchange.Remove(Exchange.NSECURR);

                                }
                                break;

                            case 8:
                                if (MCXCurrFeedTradeStatus != TradeStatus.FeedTrade)
                                {
                                    if (lstExchange.Contains(Exchange.MCXCURR))
                                        lstExchange.Remove(Exchange.MCXCURR);

                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }

        /// <summary>
        /// method to add to visiblity exchange list
        /// </summary>
        /// <param name="exchange"></param>
        public static void UpdateFeedVisibilityExchangeList(Exchange exchange)
        {
            try
            {
                // The application ID limits which exchanges may join lstVExchange. COMM accepts
                // only MCX and NCDEX, Cash_FO accepts all but those two, and any other ID accepts
                // all. Example: NSE under COMM returns with no change.
                lock (lstVExchange)
                {
                    if (AppID == AppIDs.COMM)
                    {
                        if (exchange != Exchange.MCX && exchange != Exchange.NCDEX)
                            return;
                    }
                    else if (AppID == AppIDs.Cash_FO)
                    {
                        if (exchange == Exchange.MCX || exchange == Exchange.NCDEX)
                            return;
                    }
                    // The Contains test keeps the list free of duplicates, so repeated calls for
                    // one exchange add it once, in first-call order.
                    if (!lstVExchange.Contains(exchange))
                        lstVExchange.Add(exchange);
                }
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }

        /// <summary>
        /// method to clear exchange list
        /// </summary>
        public static void ClearExchangeList()
        {
            try
            {
                // Despite its name, this leaves the list holding all eight exchanges rather than
                // empty; call UpdateExchangeList afterwards to drop those without a FeedTrade
                // status.
                ResetExchangeList();
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }

        /// <summary>
        /// method to clear exchange list
        /// </summary>
        public static void ClearFeedVisibilityExchangeList()
        {
            try
            {
                // Unlike ClearExchangeList, this really empties the list;
                // UpdateFeedVisibilityExchangeList then rebuilds it one exchange at a time.
                lock (lstVExchange)
                {
                    lstVExchange.Clear();
                }
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }

        /// <summary>
        /// updates DP Sehings all client List
        /// </summary>
        public static void UpdateDPList()
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
            }));
        }

        /// <summary>
        /// updates DP Sehings normal client List
        /// </summary>
        public static void UpdateNormalDPList()
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
            {
            }));
        }

        /// <summary>
        /// updates DP Sehings pb client List
        /// </summary>
        public static void UpdatePBList(List<AdminUserInfo> clietList)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (new System.Threading.ThreadStart(delegate
            {
            })));
        }

        /// <summary>
        /// Fills the eight GTDDates slots: slot 0 from the current exchange time in the NCDEXGTD
        /// format, and slots 1 to 7 from inData[9] to inData[15]. inData needs at least 16 entries.
        /// A shorter array throws partway through, leaving the earlier slots already overwritten,
        /// and the change event is not raised. The event fires only after all eight slots are set.
        /// </summary>
        public static void UpdateNCDEXGTDDates(string[] inData)
        {
            try
            {
                // k is the offset just before the first date field, so slot n reads inData[8 + n];
                // for example, slot 3 reads inData[11].
                int k = 8;
                GTDDates[0] = ExchangeTime.ToString(Const.NCDEXGTD);
                GTDDates[1] = inData[k + 1];
                GTDDates[2] = inData[k + 2];
                GTDDates[3] = inData[k + 3];
                GTDDates[4] = inData[k + 4];
                GTDDates[5] = inData[k + 5];
                GTDDates[6] = inData[k + 6];
                GTDDates[7] = inData[k + 7];
                if (OnNCDEXGTDDatesChanged != null) OnNCDEXGTDDatesChanged();
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, null, str.ExStackTrace());
            }
        }
        #endregion

        #region GetLoadScripList


        /// <summary>
        /// Method to generate and send request to load market watch.
        /// </summary>
        public static void GetLoadScripList()
        {
            try
            {
                #region DFT

                // The request is built in three layers. The market-watch query is turned into JSON
                // and then Base64 in reqData, the AppRequest holding it is turned into JSON and
                // then AES-encrypted, and the cipher text is sent inside a DFTRequestParent JSON
                // body. The reply is unwrapped in reverse order.
                string url = RetrieveMarketWatchURL;

                // Asks for the default market-watch name of the logged-in user; the channel,
                // request and digit values are fixed for this call.
                RetMarketWatch retMarketWatch = new RetMarketWatch()
                {
                    LoginId = DAL.GetUserID(),
                    MktWatchName = Const.MWDefaultName,
                    Channelcode = 1001,
                    Req = 241,
                    Digits = 8
                };

                string transcode = mwTranscode.ToString();

                // The request ID joins the user type, a separator, the user ID, a date separator
                // and the current tick count, so two calls from one user differ only in their
                // ticks.
                string[] reqid = { DAL.GetUserType(), Const.UserSeparator, DAL.GetUserID(), Const.DateSeparater, DateTime.Now.Ticks.ToString() };
                string reqID = string.Concat(reqid);

                string reqData = ParserBase.Serialize(retMarketWatch, ParserBase.Format.Json).ConvertStringToBase64();

                var transRequest = new AppRequest()
                {
                    transCode = transcode,
                    apiKey = HttpAPIs.GenerateApiKey(),
                    reqData = reqData,
                    reqID = reqID
                };
                string TransformMessage = ParserBase.Serialize(transRequest, ParserBase.Format.Json);

                // Encryption covers the whole serialized AppRequest, including the API key and
                // request ID, not only reqData.
                string encryptedMessage = WebServiceRequest.DftAES.Encrypt(TransformMessage);

                DFTRequestParent requestParent = new DFTRequestParent()
                {
                    DFTRequest = new DFTRequest() { skReq = encryptedMessage }
                };
                string json = ParserBase.Serialize(requestParent, ParserBase.Format.Json);
                string json_response = HttpAPIs.SendWebRequest(DAL.GetHttpClient(), url, HttpMethod.POST, Const.MediaTypeJson, json);
                // A null HTTP reply, or a reply without skRes, ends the call quietly: no message
                // is shown and listForGMWData is left unchanged.
                if (json_response == null) return;
                DFTResponse dftResponse = JsonParser.ConverToObject<DFTResponse>(json_response);
                if (dftResponse == null || dftResponse.skRes == null) return;

                DFTWebResponse response = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.DftAES.Decrypt(dftResponse.skRes));

                // A null response falls through to the null branch below. An empty ResData
                // returns silently.
                if (response != null && (response.ResData == null || response.ResData.Length == 0)) return;

                if (response == null)
                {
                    MessageBoxResult msg = MessageBox.Show(Resources.UI_NULL, Resources.UI_NULL, MessageBoxButton.OK, MessageBoxImage.Information);
                    MessageBoxResult msgNoData = MessageBox.Show(Resources.UI_NORESPONSE, Resources.Warning_WC34, MessageBoxButton.OK, MessageBoxImage.Information);
                    if (response != null && response.stat == Const.Not_Ok)
                    {
                        XSKAuth = null;
                        GeneralEvents.Write(GeneralEvents.Reference, null, Resources.UI_XSKAuth + XSKAuth);
                    }
                }
                else
                {

                    int decodePtr = 0;
                    // ResData is decoded from offset 0 into an array of ResRetMarketWatch records;
                    // decodePtr carries that start offset by reference.
                    var values = BSConverter.ConvertToStruct<ResRetMarketWatch[]>(response.ResData, ref decodePtr, null, false, 4, 2, true, true);

                    if (values == null)
                    {
                        // A payload that cannot be decoded shows the reply status to the user. A
                        // Not_Ok status also clears XSKAuth and logs its value, which is now null.
                        MessageBoxResult msgg = MessageBox.Show(string.Concat(Resources.UI_ERROR, response.stat), Resources.Warning_WC34, MessageBoxButton.OK, MessageBoxImage.Information);
                        if (response.stat == Const.Not_Ok)
                        {
                            XSKAuth = null;
                            GeneralEvents.Write(GeneralEvents.Reference, null, Resources.UI_XSKAuth + XSKAuth);
                        }
                    }
                    else
                    {
                        // The old names are cleared only after a successful decode, so every
                        // failure path above keeps the previous list; an empty decoded array
                        // leaves the list empty.
                        listForGMWData.Clear();
                        for (int i = 0; i < values.Length; i++)
                        {
                            listForGMWData.Add(values[i].MktName);
                        }
                    }
                }

                #endregion
            }
            catch (TimeoutException str)
            {
                // A timeout logs only its message after a server prefix, while any other exception
                // logs the full stack trace.
                GeneralEvents.Write(GeneralEvents.Reference, null, Resources.UI_SERVER + str.Message);
            }
            catch (Exception str)
            {
                GeneralEvents.Write(GeneralEvents.Reference, "", str.ExStackTrace());
            }
        }

        #endregion
    }
}
