using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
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
    public partial class MainWindow : Window
    {
        public void LoadBullBearScripList(string caption, string toolWndKey, string extn)
        {
            try
            {
                MarketWatchControl marketWatchControl = OpenMarketWatch(caption, toolWndKey, true);
                dockSiteMain.ToolWindows[Constants.LastFocusedMarketWatch].Title = marketWatchControl.Caption;
                // The caption must be an exact BullBearNames member name, or Enum.Parse throws and
                // the error is logged after the window has already opened.
                switch ((Constants.BullBearNames)Enum.Parse(typeof(Constants.BullBearNames), caption))
                {
                    case Constants.BullBearNames.ScripMasteD_Bear_CE_OTM_5_10:
                        marketWatchControl.LoadScripList(Constants.BearCEOTM5To10List, caption);
                        break;
                    case Constants.BullBearNames.ScripMasteD_Bear_CE_ITM_15_20:
                        marketWatchControl.LoadScripList(Constants.BearCEITM15To20List, caption);
                        break;
                    case Constants.BullBearNames.ScripMasteD_Bull_PE_OTM_10_15:
                        marketWatchControl.LoadScripList(Constants.BullPEOTM10To15List, caption);
                        break;
                    case Constants.BullBearNames.ScripMasteD_Bull_PE_ITM_20:
                        marketWatchControl.LoadScripList(Constants.BullPEITM20List, caption);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex.ToString());
            }
        }

        public void FetchUserDefinedScripListForRS()
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.ScripListPath);
                if (Directory.Exists(FoldersPath.Reference.ScripListPath))
                {
                    FileInfo[] respnonsefiles = directoryInfo.GetFiles("*.dat");
                    Constants.ClearUserDefinedScripListForRS();
                    foreach (FileInfo file in respnonsefiles)
                    {
                        var itemName = Path.GetFileNameWithoutExtension(file.Name);
                        using (Stream stream = new FileStream(FoldersPath.Reference.ScripListPath + itemName + ".dat", FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter listMarketWatchItem = new BinaryFormatter();
                            // Zero-length files are skipped rather than deserialized.
                            if (stream.Length != 0)
                            {
                                List<MarketWatchItem> List = (List<MarketWatchItem>)listMarketWatchItem.Deserialize(stream);
                                if (List.Count > 0)
                                {
                                    // A list is registered for relative strength only if at least
                                    // one item matches IsRelativeStrengthScrip. The registry is
                                    // cleared first, so lists that no longer qualify drop out.
                                    if (List.Any(IsRelativeStrengthScrip))
                                    {
                                        Constants.AddUserDefinedScripListForRS(itemName, List);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void AddServerScripListMenuItem(string status, RibbonMenuItem rb)
        {
            try
            {
                RibbonMenuItem MnuItem = new RibbonMenuItem();
                MnuItem.Name = "RbnmnuitmLoadAll";
                MnuItem.Header = "Load All";
                MnuItem.ImageSource = (ImageSource)FindResource(GetImageResourceKey("LoadAllScripListImage"));
                if (status == "Load")
                {
                    // Clearing rb before adding Load All keeps this item first and prevents it
                    // from being duplicated on repeated responses.
                    rb.Items.Clear();
                    rb.Items.Add(MnuItem);
                    // The separator is added only when hg holds more than one element.
                    if (hg != null && hg.Length > 1)
                    {
                        RibbonSeparator separator = new RibbonSeparator();
                        separator.IsEnabled = false;
                        rb.Items.Add(separator);
                    }
                    MnuItem.Click += LoadServerScripListMenuItem_Click;
                }
                else if (status == "Remove")
                {
                    pd.Items.Clear();
                    pd.Items.Add(MnuItem);
                    if (hg != null && hg.Length > 1)
                    {
                        RibbonSeparator separator = new RibbonSeparator();
                        separator.IsEnabled = false;
                        pd.Items.Add(separator);
                    }
                    MnuItem.Click += RemoveServerScripListMenuItem_Click;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("AddServerScripListMenuItem error: " + (hg == null ? "no server scrip list " : "") + ex.ToString());
            }
        }

        public void CreateMnuItemforScripListCMW(string name, string header, RibbonMenuItem rb)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => AddScripListMenuItemCMW(name, header, rb)));
                else
                    AddScripListMenuItemCMW(name, header, rb);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void CreateMnuItemforScripListCMW(string name, string header, string oldname, RibbonMenuItem rb)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    var e = new ThreadStart(() => AddScripListMenuItemCMW
                        (name, header, oldname, rb));
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, e);
                }
                else
                {
                    AddScripListMenuItemCMW(name, header, oldname, rb);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void CreateMnuItemforScripListCMW(string name, string header, string oldname, MenuItem rb)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => AddScripListMenuItemCMW(name, header, oldname, rb)));
                else
                    AddScripListMenuItemCMW(name, header, oldname, rb);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void CreateMnuItemforScripListCMW(string name, string header)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    ThreadStart e = new ThreadStart(() => AddScripListMenuItemCMW
                        (name, header));
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, e);
                }
                else
                {
                    AddScripListMenuItemCMW(name, header);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("CreateMnuItemforScripListCMW error: " + ex.ToString());
            }
        }
    }
}
