/*
 * Saves the main window's whole layout into a named folder and loads a binary custom-interval
 * array. The save handler reads the sender's string to pick a main, export or user layout and a
 * base folder. It gets and checks a layout name, then recreates a per-layout folder. Each open
 * market watch, scanner, board, chart and tool window writes its own state into a subfolder of it.
 * Chart settings go into one binary _graph.layout file, and the dock arrangement is saved beside
 * the folder and copied into it. A user save then updates the layout button and sends a UAT
 * record; DirectoryCopy recursively copies folders but skips one named after the user ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using Pelralix.TradeTiger.MarketWatch;
using System.Windows.Forms.Integration;
using System.Windows.Media.Effects;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System.Text.RegularExpressions;
using Pelralix;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Interop;
using Pelralix.TradeTiger.Order;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using System.Drawing.Imaging;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.StrategyMarketWatch;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Appends "cis" straight to filename with no dot, so "Chart1" reads "Chart1cis". Returns
        /// null both when that file is missing and when reading fails (the error is logged), so
        /// callers must handle null either way.
        /// </summary>
        public object[] LoadCustomIntervalData(string filename)
        {
            try
            {
                object[] Loader = null;
                if (File.Exists(filename + "cis"))
                {
                    using (Stream stream = File.Open(filename + "cis", FileMode.Open))
                    {
                        var bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // The cast throws if the stream holds anything but an object array; the
                        // catch below turns that into a null result.
                        Loader = (object[])bformatter.Deserialize(stream);
                        stream.Close();
                    }
                }
                return Loader;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
                return null;
            }

        }


        /// <summary>
        /// The mode comes from sender.ToString(). If it contains "Main", this is a main layout
        /// named Layout1, saved under AllWindowsLayoutSave when a user ID is set. If it contains
        /// "Export", the save goes under LayoutToEx^ named Export. Anything else is a user layout.
        /// A null sender takes the user path but never shows the dialog.
        /// </summary>
        internal void SaveLayout1_Click(object sender, RoutedEventArgs e)
        {
            bool IsMainLayout = false;
            if (sender != null)
            {
                // This is a substring test, so any sender text containing "Main" counts as a main
                // layout.
                if (sender.ToString().Contains("Main"))
                {
                    IsMainLayout = true;
                }
            }

            string LayoutName = string.Empty;

            string AppStartupPath = string.Empty;

            AppStartupPath = Path.Combine(FoldersPath.Reference.LayoutUserDefinedFolderPath);

            if (IsMainLayout)
            {
                // With an empty user ID the main layout is written straight into the user-defined
                // layout folder.
                if (Constants.UserID.Length > 0)
                {
                    AppStartupPath = Path.Combine(AppStartupPath, "AllWindowsLayoutSave");
                }
            }

            if (!IsMainLayout && sender != null)
            {
                if (sender.ToString().Contains("Export"))
                {
                    AppStartupPath = Path.Combine(AppStartupPath, "LayoutToEx^");
                }
            }

            // CreateDirectory also creates any missing parent folders of the chosen base path.
            if (!Directory.Exists(AppStartupPath))
            {
                DirectoryInfo dir = Directory.CreateDirectory(AppStartupPath);
            }

            string filename = string.Empty;

            try
            {
                var sfd = new Microsoft.Win32.SaveFileDialog();

                // Repeats until the name passes the character check below or the dialog is
                // cancelled.
                while (true)
                {
                    // show dialog in configured settings folder
                    sfd.Title = "Save Current Window Layout";
                    sfd.DefaultExt = ".layout";
                    sfd.Filter = "Dock Layout Files|*.layout";

                    var Path1 = FoldersPath.Reference.LayoutUserDefinedFolderPath;
                    var Path2 = FoldersPath.Reference.LayoutUserDefinedFolderPath;

                    if (!Directory.Exists(Path1))
                    {
                        DirectoryInfo sr = Directory.CreateDirectory(Path1);
                        if (!Directory.Exists(Path2))
                        {
                            DirectoryInfo dir = Directory.CreateDirectory(Path2);
                        }
                    }
                    else
                    {
                        if (!Directory.Exists(Path2))
                        {
                            DirectoryInfo ds = Directory.CreateDirectory(Path2);

                            DirectoryCopy(Path1, Path2, true);
                        }

                    }
                    sfd.InitialDirectory = Path2;

                    sfd.DefaultExt = ".layout";
                    if (!IsMainLayout && sender != null && sender.ToString().Contains("Export"))
                    {
                        sfd.FileName = "Export";
                    }

                    else if (!IsMainLayout)
                    {
                        // A label of "Save Layout" means no layout is loaded yet. Otherwise Tag
                        // holds ".\\name.layout" (set further down), and Substring(2) strips ".\\"
                        // so "name.layout" becomes the default file name.
                        if (mbtnLoadLayout.Label != "Save Layout")
                        {
                            if (mbtnLoadLayout.Label.Length > 0)
                            {
                                sfd.FileName = mbtnLoadLayout.Tag.ToString().Substring(2);
                            }
                        }
                    }
                    else
                    {
                        sfd.FileName = "Layout1";
                    }
                    // Starts as true so the main, export and null-sender flows go on without a
                    // dialog.
                    bool? filterIndex = true;

                    // The dialog is shown only for a non-null sender whose text has no "Export" in
                    // it.
                    if (!IsMainLayout && sender != null)
                    {
                        if (!sender.ToString().Contains("Export"))
                        {
                            if (sender.ToString() != "Export")
                            {
                                filterIndex = sfd.ShowDialog();
                            }
                        }
                    }
                    // A cancelled dialog returns false or null, and the method returns before any
                    // folder is deleted or written.
                    if (filterIndex != true)
                    {
                        return;
                    }

                    // The check runs on the name without folder or extension and allows only
                    // letters, digits, underscore, hyphen and space. For example "My
                    // Layout-1.layout" passes, while "a.b.layout" gives "a.b" and fails on the
                    // dot.
                    if (Regex.IsMatch(Path.GetFileNameWithoutExtension(sfd.FileName), @"^[a-zA-Z0-9_\- ]+$"))
                    {
                        LayoutName = sfd.FileName;
                        break;
                    }

                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please enter a valid Layout Name", "Failed", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    sfd.FileName = string.Empty;
                }

                // Only the chosen name is used. The layout folder always goes under
                // AppStartupPath, whatever folder was browsed to in the dialog.
                filename = Path.Combine(AppStartupPath, Path.GetFileNameWithoutExtension(LayoutName));
                // Removing the whole existing folder makes a re-save start empty, so files from
                // windows closed since the last save do not remain.
                if (Directory.Exists(filename))
                {
                    Directory.Delete(filename, true);
                }
                var dirInfo = Directory.CreateDirectory(filename);

                if (Directory.Exists(Path.Combine(filename, "Layout")))
                {
                    Directory.Delete(Path.Combine(filename, "Layout"), true);
                }
                var dirInfo1 = Directory.CreateDirectory(Path.Combine(filename, "Layout"));

                if (Directory.Exists(Path.Combine(filename, "Backup")))
                {
                    Directory.Delete(Path.Combine(filename, "Backup"), true);
                }
                var dirInfo2 = Directory.CreateDirectory(Path.Combine(filename, "Backup"));
                //Saving Market Watch

                foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection)
                {
                    // Each market watch is written as key_caption.xml, so key 3 with caption
                    // "NIFTY" becomes "3_NIFTY.xml". The flags are reset after each write.
                    var path = Path.Combine(Path.Combine(filename, "Layout"), $"{item.Value.ToolWindowKey}_{item.Value.Caption}.xml");
                    item.Value.SaveFile(path);
                    item.Value.saveflag = false;
                    item.Value.WriteToFile = true;
                }

                //Save MFMarketWatch
                foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection)
                {
                    // Mutual fund watches go to Backup under their caption alone, so two with the
                    // same caption end up in one file, the later overwriting the earlier.
                    item.Value.SaveFile(Path.Combine(Path.Combine(filename, "Backup"), $"{item.Value.Caption}.xml"));
                }

                if (Directory.Exists(Path.Combine(filename, "StrategyMarketWatch")))
                {
                    Directory.Delete(Path.Combine(filename, "StrategyMarketWatch"), true);
                }
                var dirInfo3 = Directory.CreateDirectory(Path.Combine(filename, "StrategyMarketWatch"));

                //Saving Strategy Market Watch
                foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection)
                {
                    // Strategy watches use the same key_caption naming but with a .dat extension.
                    var path = Path.Combine(Path.Combine(filename, "StrategyMarketWatch"), $"{item.Value.ToolWindowKey}_{item.Value.Caption}.dat");
                    item.Value.SaveFile(path);
                }

                //Save Advance market Watch
                if (Directory.Exists(Path.Combine(filename, "ADAdvanceMarketWatch")))
                {
                    Directory.Delete(Path.Combine(filename, "ADAdvanceMarketWatch"), true);
                }
                var dirInfo4 = Directory.CreateDirectory(Path.Combine(filename, "ADAdvanceMarketWatch"));

                foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection)
                {
                    // The file is named after the UniqueId of the tool window stored in the item's
                    // Tag. Tag must be a ToolWindow and DataContext a DOCFViewModel, or the casts
                    // throw and end the save.
                    string tempName = ((ToolWindow)item.Value.Tag).UniqueId.ToString();
                    XmlFile.Serialize(new DOCFLayoutInfo(item.Value.FileName, item.Value.Title, item.Value.SourceName, tempName, ((DOCFViewModel)item.Value.DataContext).DOCFDataObj), Path.Combine(Path.Combine(filename, "ADAdvanceMarketWatch"), $"{tempName}.dat"));

                }

                if (Directory.Exists(Path.Combine(filename, "StockView")))
                {
                    Directory.Delete(Path.Combine(filename, "StockView"), true);
                }
                var dirInfo5 = Directory.CreateDirectory(Path.Combine(filename, "StockView"));

                //Save Stock View
                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.Title != null)
                    {
                        if (item.Title.Contains("NewHitMap"))
                        {
                            // The file name is the title part after the last underscore, so
                            // "NewHitMap_2" gives "2"; a title with no underscore uses the whole
                            // title.
                            string fileName = item.Title.Split('_').LastOrDefault();
                            ((NewHitMap)item.Content).SerializeObjects(item.Name, item.Title, Path.Combine(Path.Combine(filename, "StockView"), fileName));
                        }
                    }
                }

                //Save Scanner View
                if (Directory.Exists(Path.Combine(filename, "Scanner")))
                {
                    Directory.Delete(Path.Combine(filename, "Scanner"), true);
                }
                var dirInfo6 = Directory.CreateDirectory(Path.Combine(filename, "Scanner"));
                // Scanner windows follow the same pattern, keyed by the title text after the last
                // underscore.
                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.Title != null)
                    {
                        if (item.Title.Contains("Ignite Scanner"))
                        {
                            string fileName = item.Title.Split('_').LastOrDefault();
                            ((RohitScanner)item.Content).SerializeObjects(item.Name, item.Title, Path.Combine(Path.Combine(filename, "Scanner"), fileName));
                        }
                    }
                }

                if (Directory.Exists(Path.Combine(filename, "TodaysCall")))
                {
                    Directory.Delete(Path.Combine(filename, "TodaysCall"), true);
                }
                var dirInfo7 = Directory.CreateDirectory(Path.Combine(filename, "TodaysCall"));

                // One pass dispatches on title substrings, and each branch but the last ends in
                // continue. The first match wins, so a title containing both "Research" and
                // "Commodity" is saved only as research. Each handler saves through one shared
                // control, so several matching windows rewrite the same folder.
                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.Title != null)
                    {
                        if (item.Title.Contains("Today's Call"))
                        {
                            // Today's Call gets its own top-level folder, while the following
                            // tools get subfolders inside Layout next to the market watch files.
                            TradeTigerClient.Reference.UCTodaysCall.SaveTodayCallLayout(Path.Combine(filename, "TodaysCall"));
                            continue;
                        }
                        if (item.Title.Contains("Research"))
                        {
                            // Each tool's subfolder is deleted and recreated before saving, so
                            // only its newest state remains.
                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UcResearch");
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            var dirInfo8 = Directory.CreateDirectory(path);
                            TradeTigerClient.Reference.UCResearchWatch.Save(path);
                            continue;
                        }

                        if (item.Title.Contains("Strategy Watch"))
                        {
                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UcStrategyWatch");

                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }

                            var dirInfo9 = Directory.CreateDirectory(path);

                            TradeTigerClient.Reference.UCStrategyWat.SaveStrategyWatchLayout(path);
                            continue;
                        }

                        if (item.Title.Contains("Stock Ideas"))
                        {
                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UcStockIdeas");
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            var dirInfo10 = Directory.CreateDirectory(path);
                            TradeTigerClient.Reference.UCStockIdeas.SaveLayout(path);
                            continue;
                        }

                        if (item.Title.Contains("Currency Fundamental"))
                        {

                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UcCurrFundWatch");
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            var dirInfo11 = Directory.CreateDirectory(path);
                            TradeTigerClient.Reference.UCCurrFundWatch.SaveFundWatchLayout(path);
                            continue;
                        }

                        if (item.Title.Contains("Currency Technical"))
                        {

                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UcCurrTechWatch");
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            var dirInfo12 = Directory.CreateDirectory(path);
                            TradeTigerClient.Reference.UCCurrTechWatch.Save(path);
                            continue;
                        }

                        // As the last branch, this one needs no continue.
                        if (item.Title.Contains("Commodity"))
                        {

                            var path = Path.Combine(Path.Combine(filename, $"Layout"), "UCCommWat");
                            if (Directory.Exists(path))
                            {
                                Directory.Delete(path, true);
                            }
                            var dirInfo13 = Directory.CreateDirectory(path);
                            TradeTigerClient.Reference.UCCommWat.SaveCommWatchLayout(path);
                        }
                    }
                }

                //Save Stock Board View
                if (Directory.Exists(Path.Combine(filename, "StockBoard")))
                {
                    Directory.Delete(Path.Combine(filename, "StockBoard"), true);
                }
                var dirInfo15 = Directory.CreateDirectory(Path.Combine(filename, "StockBoard"));

                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.Title != null)
                    {
                        // This is an exact title match against a fixed identifier string rather
                        // than a substring test. Each match rewrites the same StockWatch file.
                        if (item.Title == @"3aeb60ef-cca0-428c-8fd1-f1f8cd6d3333")
                        {
                            var Result = Serializer.Serialize<StockBoard.SaveStockViewLayout>(StockBoard.StockViewCoreData.Reference.SaveDetailsForLoyout(), Path.Combine(Path.Combine(filename, "StockBoard"), "StockWatch"));
                        }
                    }
                }

                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.Title != null)
                    {
                        if (item.Title == "Advanced Option Chain")
                        {
                            // The option sheet is handed the layout root folder itself, not a
                            // subfolder.
                            TradeTigerClient.Reference.UcOptionSheet.SaveLayout(filename);
                        }
                    }
                }

                // All charts are gathered into one GraphLayout keyed like the graph collection and
                // written once, instead of one file per chart.
                Logger.Logger.Info("Layout Serialization Start");
                GraphLayout graphLayout = new GraphLayout();

                foreach (var v in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // Only graphs whose key fails CommonFunctions.IsKeyContains are written to the
                    // layout.
                    if (!CommonFunctions.IsKeyContains(v.Key))
                    {
                        Logger.Logger.Info("Writing Graph : " + v.Value.GraphKey.ToString() + " layout");
                        var g = new XGraphTemplate();
                        // A null color is only logged; the template is still stored with it.
                        g.TransparencyColor = Serializer.GetColor(v.Value.BackColor);
                        if (g.TransparencyColor == null)
                        {
                            Logger.Logger.Info("color null");
                        }

                        g.XYChartDataInfo = v.Value.ChartDataInfo;
                        g.GraphKey = v.Value.GraphKey;

                        // Keys come from a dictionary, so Add cannot meet a duplicate here.
                        graphLayout.graphLayout.Add(v.Key, g);
                        (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[v.Key].oToolHolder).data = (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[v.Key]);



                    }
                }

                string final = Path.GetFileNameWithoutExtension(LayoutName);
                // FileMode.Create replaces any existing file. A layout named "Trading" gives
                // "Trading_graph.layout" inside its folder.
                using (Stream fs = File.Open(Path.Combine(filename, final + "_graph.layout"), FileMode.Create, System.IO.FileAccess.Write))
                {
                    var bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bformatter.Serialize(fs, graphLayout);
                    fs.Close();
                }
                Logger.Logger.Info("Layout Serialization Ends");

                // The dock arrangement goes into the base folder beside the layout folder, for
                // example "Trading.layout" next to the "Trading" folder.
                string finalpath = Path.Combine(AppStartupPath, final + ".layout");
               
                dockSiteLayoutSerializer.SaveToFile(finalpath, dockSiteMain);


                // File.Copy does not overwrite, which is fine here because the layout folder was
                // just recreated and cannot hold this file yet.
                File.Copy(finalpath, Path.Combine(filename, Path.GetFileName(finalpath)));


                // Only user layouts, including a null sender, update the menu and the layout
                // button; main and exact "Export" saves leave them unchanged.
                if (!IsMainLayout)
                {
                    if (sender == null || sender.ToString() != "Export")
                    {
                        UpdateMenu();
                        // Names of up to 15 characters are shown whole. Longer ones keep 12
                        // characters plus "...", so "IntradayEquityScreen" shows as
                        // "IntradayEqui...".
                        if (final.Length <= 15)
                        {
                            mbtnLoadLayout.Label = final;
                        }
                        else
                        {
                            mbtnLoadLayout.Label = final.Substring(0, 12) + "...";
                        }
                        // This ".\\name.layout" form is what the Substring(2) above strips when
                        // the next save picks its default name.
                        mbtnLoadLayout.Tag = ".\\" + final + ".layout";
                        GlobalChartSettings.saveLayout = final;
                    }
                }
                // A UAT record goes out only for a non-null sender whose text is not exactly
                // "Main" or "Export". Main detection above uses a substring, so a sender such as
                // "MainMenu" saves as main yet still sends the record.
                if (sender != null)
                {
                    if (sender.ToString() != "Main")
                    {
                        if (sender.ToString() != "Export")
                        {
                            // The record carries only the transaction code; SendUAT_SaveLayout
                            // gets the layout folder path alongside it.
                            UATFile uatFile = new UATFile { TranCode = 10813 };
                            SendUAT_SaveLayout(filename, uatFile);

                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // Every handler logs and swallows the error with no message to the user. A failure
                // partway through leaves the layout folder partly written.
                Logger.Logger.Error("Failed because: " + ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Logger.Error("Failed because: " + ex);
            }
            catch (System.IO.IOException ex)
            {
                Logger.Logger.Error("Failed because: " + ex);
            }
            catch (NotSupportedException ex)
            {
                Logger.Logger.Error("Failed because: " + ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Failed because: " + ex);
            }

        }

        /// <summary>
        /// Copies the files of sourceDirName into destDirName and, when copySubDirs is true,
        /// recurses into each subfolder. A missing source is only logged, and the GetDirectories
        /// call below then throws to the caller.
        /// </summary>
        public void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                Logger.Logger.Error(@"Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // The subfolder list is taken before the destination is created, so a destination
            // inside the source is not walked in the same call.
            List<DirectoryInfo> sourcedirs = dir.GetDirectories().ToList();
            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // With overwrite false, an existing file of the same name in the destination
                // throws an IOException and stops the copy.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in sourcedirs)
                {
                    // A subfolder named exactly like the current user ID is skipped with all its
                    // contents; with an empty user ID, no folder name matches.
                    if (subdir.Name != Constants.UserID)
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                    }
                }
            }
        }
    }

}
