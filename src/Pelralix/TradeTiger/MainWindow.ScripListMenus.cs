using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.PridaNia.Global.DFT;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The scrip list menus of the market watch ribbon (load, remove, server and bull/bear lists): the start builds them
    /// through CreateLoadRemoveScripList.
    /// </summary>
    public partial class MainWindow : Window
    {
        public void CreateBullBearScripListMenu()
        {
            try
            {
                // A negative session ID leaves the menu unbuilt.
                if (Constants.SessionID < 0)
                    return;
                DirectoryInfo bullBearDirectory = new DirectoryInfo(FoldersPath.Reference.BullBearScripListPath);
                if (!bullBearDirectory.Exists)
                    bullBearDirectory.Create();
                FileInfo[] scripListFiles = bullBearDirectory.GetFiles("*.dat");
                RibbonMenuItem bullBearMenu = new RibbonMenuItem();
                bullBearMenu.Name = "RbnmnuitmBullBear";
                bullBearMenu.Header = "Bull Bear Scrip List";
                string[] bullBearNames = Enum.GetNames(typeof(Constants.BullBearNames));
                // This keeps only the preset files whose names match a BullBearNames member; other
                // .dat files in the folder are ignored here.
                string[] existingNames = scripListFiles
                    .Where(file => bullBearNames.Contains(Path.GetFileNameWithoutExtension(file.Name)))
                    .Select(file => Path.GetFileNameWithoutExtension(file.Name))
                    .ToArray();

                foreach (string fileName in bullBearNames)
                {
                    // The preset files are written or read only while the populate flag is set.
                    // Menu entries are still added on every call.
                    if (IsPopulateToList)
                    {
                        string filePath = FoldersPath.Reference.BullBearScripListPath + fileName + ".dat";
                        // A missing preset file is created holding a serialized empty list, so
                        // later loads always find a readable file.
                        if (!existingNames.Contains(fileName))
                        {
                            using (Stream stream = new FileStream(filePath, FileMode.Create))
                            {
                                List<MarketWatchItem> listMarketWatchItem = new List<MarketWatchItem>();
                                new BinaryFormatter().Serialize(stream, listMarketWatchItem);
                                stream.Close();
                            }
                        }
                        else
                        {
                            using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                            {
                                List<MarketWatchItem> listMarketWatchItem =
                                    (List<MarketWatchItem>)new BinaryFormatter().Deserialize(stream);
                                // Enum.Parse succeeds here because fileName came from
                                // Enum.GetNames. A member with no case leaves its list untouched.
                                switch ((Constants.BullBearNames)Enum.Parse(typeof(Constants.BullBearNames), fileName))
                                {
                                    case Constants.BullBearNames.ScripMasteD_Bear_CE_OTM_5_10:
                                        Constants.BearCEOTM5To10List = listMarketWatchItem;
                                        break;
                                    case Constants.BullBearNames.ScripMasteD_Bear_CE_ITM_15_20:
                                        Constants.BearCEITM15To20List = listMarketWatchItem;
                                        break;
                                    case Constants.BullBearNames.ScripMasteD_Bull_PE_OTM_10_15:
                                        Constants.BullPEOTM10To15List = listMarketWatchItem;
                                        break;
                                    case Constants.BullBearNames.ScripMasteD_Bull_PE_ITM_20:
                                        Constants.BullPEITM20List = listMarketWatchItem;
                                        break;
                                }
                            }
                        }
                    }

                    RibbonMenuItem ribbonMenuItem = new RibbonMenuItem();
                    // gm is appended so the Name stays unique across all generated items; gm is
                    // incremented once per created item.
                    ribbonMenuItem.Name = fileName + gm.ToString();
                    ribbonMenuItem.Header = fileName;
                    ribbonMenuItem.ToolTip = "Load " + fileName;
                    ribbonMenuItem.Click += BullBearScripListMenuItem_Click;
                    bullBearMenu.Items.Add(ribbonMenuItem);
                    gm++;
                }

                sbtnLoadScrip.Items.Add(bullBearMenu);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void CreateLoadRemoveScripList()
        {
            try
            {
                // Menus are WPF objects and must be built on the dispatcher thread. From another
                // thread the build is queued at Background priority and this call returns before
                // it runs.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(BuildScripListMenusCallback));
                else
                    BuildScripListMenus();
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

        private void BuildScripListMenus()
        {
            // The three menus are emptied before rebuilding so that repeated calls do not add
            // duplicate entries.
            sbtnLoadScrip.Items.Clear();
            mniRemoveAllScrip.Items.Clear();
            mniRemoveScrip.Items.Clear();
            // The limit is taken from the user's options when present and non-empty, and falls
            // back to 505 otherwise. A non-numeric value makes Convert.ToInt32 throw, and nothing
            // in this method catches that.
            if (UserInfo.dicUserOption.ContainsKey("MaxScripsInList"))
            {
                if (!string.IsNullOrEmpty(Convert.ToString(UserInfo.dicUserOption["MaxScripsInList"])))
                {
                    Constants.ScripListLimit = Convert.ToInt32(UserInfo.dicUserOption["MaxScripsInList"].ToString());
                }
                else
                {
                    Constants.ScripListLimit = 505;
                }
            }
            else
            {
                Constants.ScripListLimit = 505;
            }

            DirectoryInfo path = new DirectoryInfo(FoldersPath.Reference.ScripListPath);
            if (!path.Exists)
                path.Create();
            // The local menu is built first; the server menu and then the bull/bear menu follow,
            // each adding its own entry to pa.
            CreateLocalScripListMenu(path);
            CreateServerScripListMenu();
            CreateBullBearScripListMenu();
            // This flag is cleared only after the bull/bear menu has been built, because that
            // method reads it to decide whether to create or load the preset files.
            IsPopulateToList = false;
        }

        private void CreateLocalScripListMenu(DirectoryInfo e)
        {
            try
            {
                // Invoke blocks until the local menu is built, so the local entries exist before
                // the server and bull/bear menus are added.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => BuildLocalScripListMenu(e)));
                else
                    BuildLocalScripListMenu(e);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void CreateServerScripListMenu()
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(BuildServerScripListMenuCallback));
                else
                    BuildServerScripListMenu();
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

        private void BuildLocalScripListMenu(DirectoryInfo e)
        {
            RbnmnuitmMainLocal = new RibbonMenuItem();
            RbnmnuitmMainLocal.Name = "RbnmnuitmMainLocal";
            RbnmnuitmMainLocal.Header = "Local Scrip List";
            RbnmnuitmMainLocal.ImageSource = (ImageSource)FindResource(GetImageResourceKey("LocalScripListImage"));
            RbnmnuitmMainLocal.Items.Clear();
            LocalMktWatchList.Clear();
            if (Directory.Exists(FoldersPath.Reference.ScripListPath))
            {
                // Every list file is passed through the splitter first, so no menu entry is ever
                // created for a list larger than the limit.
                files = e.GetFiles("*.dat");
                foreach (var file in files)
                {
                    var fileNamewithoutExt = Path.GetFileNameWithoutExtension(file.Name);
                    fileNamewithoutExt = FoldersPath.Reference.ScripListPath + fileNamewithoutExt + ".dat";
                    string Dir = FoldersPath.Reference.ScripListPath;
                    var lstNextPrev = SplitScripListFile(fileNamewithoutExt, Dir);
                }

                // The directory is read again because splitting may have deleted files and created
                // part files; the first listing no longer matches the disk.
                files = e.GetFiles("*.dat");
                foreach (var file in files)
                {
                    var fileNamewithoutExt = Path.GetFileNameWithoutExtension(file.Name);
                    CreateMnuItemforScripList("Load", fileNamewithoutExt, RbnmnuitmMainLocal);
                    CreateMnuItemforScripList("Remove", fileNamewithoutExt, RbnmnuitmMainLocal);
                }
            }

            sbtnLoadScrip.Items.Add(RbnmnuitmMainLocal);
        }

        private List<string> SplitScripListFile(string fileName, string Dir)
        {
            List<string> result = new List<string>();
            try
            {
                var f = new List<MarketWatchItem>();
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // An empty file is treated as an empty list rather than handed to the
                    // formatter, which would throw at the end of the stream.
                    if (stream.Length > 0)
                    {
                        f = (List<MarketWatchItem>)new BinaryFormatter().Deserialize(stream);
                    }
                }

                // A limit of zero would make the division infinite, so splitting is skipped and
                // the file is returned unchanged.
                if (Constants.ScripListLimit != 0)
                {
                    // Ceiling of count over limit gives the number of parts; with a limit of 505,
                    // 1200 items give 1200/505 = 2.38, rounded up to 3 parts of 505, 505 and 190
                    // items. A list at or under the limit gives 1 (or 0 when empty) and is left as
                    // it is.
                    double decimalPlace = Math.Ceiling(f.Count / (double)Constants.ScripListLimit);
                    if (decimalPlace > 1)
                    {
                        var catches = 0;
                        for (int i = 0; i < decimalPlace; i++)
                        {
                            List<MarketWatchItem> list = new List<MarketWatchItem>();
                            // Part i covers items from i * limit up to but not including (i + 1) *
                            // limit; the inner check stops the last, shorter part at the end of
                            // the list.
                            catches = i * Constants.ScripListLimit;
                            while (catches < Constants.ScripListLimit * (i + 1))
                            {
                                if (catches >= f.Count)
                                    break;
                                list.Add(f[catches]);
                                catches++;
                            }

                            // Parts are written beside the source as name_1.dat, name_2.dat and so
                            // on; FileMode.Create overwrites any existing file with the same part
                            // name.
                            var partName = Dir + Path.GetFileNameWithoutExtension(fileName) + "_" + (i + 1).ToString() + ".dat";
                            result.Add(partName);
                            using (Stream stream = new FileStream(partName, FileMode.Create, FileAccess.Write))
                            {
                                new BinaryFormatter().Serialize(stream, list);
                            }
                        }

                        // The source file is deleted only after every part has been written, so a
                        // failure while writing leaves the original in place. The parts already
                        // written stay on disk, and the next scan picks them up as separate lists.
                        File.Delete(fileName);
                    }
                    else
                    {
                        result.Add(fileName);
                    }
                }
                else
                {
                    result.Add(fileName);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("SplitScripListFile error: " + ex.ToString());
            }

            return result;
        }

        private void BuildServerScripListMenu()
        {
            RbnmnuitmMain = new RibbonMenuItem();
            RbnmnuitmMain.Name = "RbnmnuitmMain";
            RbnmnuitmMain.Header = "Server Scrip List";
            RbnmnuitmMain.ImageSource = (ImageSource)FindResource(GetImageResourceKey("ServerScripListImage"));
            RbnmnuitmMain.Items.Clear();
            GetLoadScripList(RbnmnuitmMain);
            sbtnLoadScrip.Items.Add(RbnmnuitmMain);
        }

        public void GetLoadScripList(RibbonMenuItem rb)
        {
            try
            {
                var req = Constants.RetrieveMarketWatchURL;
                var requestParms = new RetMarketWatch();
                requestParms.LoginId = UserInfo.LoginId;
                requestParms.MktWatchName = "ALL";
                requestParms.Channelcode = 1001;
                requestParms.Req = 241;
                requestParms.Digits = 8;
                string trancode = Constants.mwTranscode.ToString();
                var reqMessage = new DFTRequestParent();
                var msg = DFTHelper.EncodeRequestData(DFTHelper.Serialize(requestParms, true, true, true));

                // The request ID joins the app code, the login and the current tick count, so
                // requests from the same user differ by time.
                string reqID = Constants.AppCode + "_" + UserInfo.LoginId + "-" + DateTime.Now.Ticks.ToString();
                var appRequest = new AppRequest();
                appRequest.transCode = trancode;
                appRequest.apiKey = "";
                appRequest.reqData = msg;
                appRequest.reqID = reqID;
                var skReq = DFTHelper.ToJson(appRequest);
                var skreqTrans = DFTHelper.Encrypt(WebServiceRequest.DftAES, skReq);
                reqMessage.DFTRequest = new DFTRequest
                {
                    skReq = skreqTrans
                };
                var data = DFTHelper.ToJson(reqMessage);
                // The response arrives through OnLoadScripListResponse, which is outside this
                // method's try block.
                WebServiceRequest.Instance.SendAsync(new WebServiceRequest.CallBackDelegate(OnLoadScripListResponse), req, HttpMethod.Post, "application/json", data, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void OnLoadScripListResponse(string status, object data)
        {
            try
            {
                // The response is processed synchronously on the dispatcher, because the callback
                // may run on a non-UI thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => ProcessLoadScripListResponse(status)));
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

        public void CreateMnuItemforScripList(string name, string header, RibbonMenuItem rb)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => AddScripListMenuItem(name, header, rb)));
                else
                    AddScripListMenuItem(name, header, rb);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("CreateMnuItemforScripList error: " + ex.ToString());
            }
        }

        private void AddScripListMenuItem(string name, string header, RibbonMenuItem by)
        {
            try
            {
                var MnuItemHeader = name + gm.ToString();
                var MnuItem = new RibbonMenuItem();
                MnuItem.Name = MnuItemHeader;
                MnuItem.Header = header;
                if (name == "Load")
                {
                    MnuItem.Click += LoadScripListMenuItem_Click;
                    var cnt = 0;
                    // A Load entry is added only if no existing RibbonMenuItem in the target menu
                    // has the same header. Separators and other item types are ignored in the
                    // count.
                    foreach (object current in by.Items)
                    {
                        if (current is Separator)
                            continue;
                        RibbonMenuItem item = current as RibbonMenuItem;
                        if (item == null)
                            continue;
                        var itemHeader = item.Header.ToString();
                        if (itemHeader == header)
                        {
                            cnt++;
                        }
                    }

                    if (cnt == 0)
                    {
                        by.Items.Add(MnuItem);
                    }

                    // The header is recorded in LocalMktWatchList even when the menu item was
                    // skipped as a duplicate, so this list can repeat names.
                    LocalMktWatchList.Add(header);
                }
                else if (name == "Remove")
                {
                    MnuItem.Click += RemoveScripListMenuItem_Click;
                    var cnt = 0;
                    // Duplicate checks for Remove entries always look in pc, whatever menu was
                    // passed in.
                    foreach (object current in mniRemoveScrip.Items)
                    {
                        if (current is Separator)
                            continue;
                        RibbonMenuItem item = current as RibbonMenuItem;
                        if (item == null)
                            continue;
                        var itemHeader = item.Header.ToString();
                        if (itemHeader == header)
                        {
                            cnt++;
                        }
                    }

                    if (cnt == 0)
                    {
                        mniRemoveScrip.Items.Add(MnuItem);
                    }

                    sbtnRemoveScrip.Label = "Scrip List";
                    // pc is enabled only when it holds items.
                    if (mniRemoveScrip.Items.Count > 0)
                    {
                        mniRemoveScrip.IsEnabled = true;
                    }
                    else
                    {
                        mniRemoveScrip.IsEnabled = false;
                    }
                }

                gm++;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }
    }
}
