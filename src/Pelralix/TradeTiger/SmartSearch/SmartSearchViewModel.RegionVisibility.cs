/*
 * Keeps the smart search window's region visibility in step and persists it: a Region's IsVisible
 * change syncs the ALL entry with the other entries and refreshes the matching region object with
 * the selected search string. IsModuleSelected maps a region object to an SS_RegionType with
 * GetRegionType and checks it against ModuleList. On logout UpdateModuleVisibility and
 * UpdateRecentScripList write the visible region types and the recent search strings as XML lists
 * into the user-defined smart search folder, and on login they read them back. ModuleList, zq,
 * RegionCollection and the yk flag are shared by these methods, and the recent-list paths need
 * LoadWPFFreezerRegion to have put a RecentSmartObject into RegionCollection first.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Only an IsVisible change is acted on; any other property name returns without work. The
        /// region type comes from the sender's RegionType string, so the sender must be a Region
        /// for any specific case to be taken.
        /// </summary>
        private void OnRegionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                SmartSearchRegion item = null;
                // Stays NONE when the sender is not a Region or its RegionType is null or empty,
                // and then no case in the switch matches.
                SS_RegionType regionType = SS_RegionType.NONE;

                Region model = sender as Region;
                if (model != null)
                {
                    if (!string.IsNullOrEmpty(model.RegionType))
                    {
                        // Utility.GetEnumValue turns the stored string into the enum value, so
                        // RegionType must hold the name of an SS_RegionType member.
                        regionType = Utility.GetEnumValue<SS_RegionType>(model.RegionType);
                    }
                }

                string propName = e.PropertyName;
                if (propName != null)
                {
                    if (propName == "IsVisible")
                    {
                        switch (regionType)
                        {
                            case SS_RegionType.ALL:
                                {
                                    // The ALL entry's visibility is copied to every other entry of
                                    // zq only while yk is true. UpdateWpfAllRegion holds yk at
                                    // false while it writes ALL, so an ALL change made there skips
                                    // this loop if it reaches this handler.
                                    if (yk)
                                    {
                                        foreach (var region in zq)
                                        {
                                            if (region.Key != SS_RegionType.ALL)
                                            {
                                                region.Value.IsVisible = zq[SS_RegionType.ALL].IsVisible;
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Each remaining case takes the first object of the matching type in
                            // RegionCollection. The ALL case and types with no case here leave
                            // item null, so no search refresh follows for them.
                            case SS_RegionType.SCRIPLOCATOR:
                                item = RegionCollection.OfType<ScripLocatorSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.TRANSACTION:
                                item = RegionCollection.OfType<TransactionSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.NEWS:
                                item = RegionCollection.OfType<NewsSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.RESEARCH:
                                item = RegionCollection.OfType<ResearchSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.CHART:
                                item = RegionCollection.OfType<ChartSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.TOOLS:
                                item = RegionCollection.OfType<ToolsSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.FAQ:
                                item = RegionCollection.OfType<FaqSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.HINTS:
                                item = RegionCollection.OfType<HintsSmartObject>().FirstOrDefault();
                                break;
                            case SS_RegionType.INDICES:
                                item = RegionCollection.OfType<IndexSmartObject>().FirstOrDefault();
                                break;
                        }

                        // Any single region change may alter whether ALL should be ticked, so ALL
                        // is brought back in line after each one; ModuleList must hold a key for
                        // every region type that raises this event, or the indexer throws and the
                        // handler only logs.
                        if (regionType != SS_RegionType.ALL)
                        {
                            // Passes the new visibility of the region that changed, which decides
                            // whether UpdateWpfAllRegion tries to tick or untick ALL.
                            UpdateWpfAllRegion(ModuleList[regionType].IsVisible);
                        }

                        if (item != null)
                        {
                            // A refresh needs a selected search string. A region that became
                            // visible gets that string through ChangePropertyValue, and one that
                            // became hidden runs OnSearchEnterAction instead.
                            if (SelectedSearchString != null)
                            {
                                if (model != null && model.IsVisible)
                                {
                                    item.ChangePropertyValue(SelectedSearchString);
                                }
                                else
                                {
                                    item.OnSearchEnterAction();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing ModuleList key, is logged and swallowed, so the
                // code that raised PropertyChanged never sees it.
                SSUtility.Log("OnRegionPropertyChanged" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// With isVisible true, ALL is set to true only when no entry at all is false. With
        /// isVisible false, ALL is set to false when any entry is still true. Example: ALL and
        /// CHART are visible and NEWS is turned off, so Any finds true values and ALL is set to
        /// false. If every entry is already false, nothing is written.
        /// </summary>
        private void UpdateWpfAllRegion(bool isVisible)
        {
            try
            {
                if (isVisible)
                {
                    // ModuleList includes ALL itself, so while ALL is still false this test fails
                    // and ALL is never ticked from here when a region is turned on.
                    if (!ModuleList.Any(x => x.Value.IsVisible == false))
                    {
                        // yk is set back to true after the write whatever it held before the call,
                        // so this method leaves yk true on both paths that write ALL.
                        yk = false;
                        zq[SS_RegionType.ALL].IsVisible = true;
                        yk = true;
                    }
                }
                else if (ModuleList.Any(x => x.Value.IsVisible == true))
                {
                    yk = false;
                    zq[SS_RegionType.ALL].IsVisible = false;
                    yk = true;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("UpdateWpfAllRegion" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// za is replaced with a new list on each call, but RegionCollection is only appended to,
        /// never cleared. Lookups elsewhere use FirstOrDefault, so the first object of each type in
        /// RegionCollection is the one used. The order of these Add calls sets the order of
        /// RegionCollection.
        /// </summary>
        private void LoadWPFFreezerRegion()
        {
            try
            {
                za = new List<SmartSearchRegion>();

                RegionCollection.Add(new HintsSmartObject(SmartSearchRegionKeys.Hints));
                za.Add(new ScripLocatorSmartObject(SmartSearchRegionKeys.ScripLocator));
                RegionCollection.Add(new TransactionSmartObject(SmartSearchRegionKeys.Transaction));
                RegionCollection.Add(new ResearchSmartObject(SmartSearchRegionKeys.Research));
                RegionCollection.Add(new NewsSmartObject(SmartSearchRegionKeys.News));
                RegionCollection.Add(new ChartSmartObject(SmartSearchRegionKeys.Chart));
                RegionCollection.Add(new MarketWatchSmartObject(SmartSearchRegionKeys.MarketWatch));
                RegionCollection.Add(new IndicesSmartObject(SmartSearchRegionKeys.Indices));
                RegionCollection.Add(new ToolsSmartObject(SmartSearchRegionKeys.Tools));
                RegionCollection.Add(new FaqSmartObject(SmartSearchRegionKeys.Faq));
                RegionCollection.Add(new RecentSmartObject(SmartSearchRegionKeys.Recent));
            }
            catch (Exception ex)
            {
                SSUtility.Log("LoadWPFFreezerRegion" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// RECENT always counts as selected and NONE never does. Every other type is selected only
        /// when its ModuleList entry is both enabled and visible. A type that has no ModuleList key
        /// throws inside the try, which logs the error and returns false.
        /// </summary>
        public bool IsModuleSelected(object region)
        {
            try
            {
                SS_RegionType regionType = GetRegionType(region);
                switch (regionType)
                {
                    case SS_RegionType.RECENT:
                        {
                            return true;
                        }
                    case SS_RegionType.NONE:
                        {
                            break;
                        }
                    default:
                        {
                            // An empty ModuleList means module visibility has not been set up yet,
                            // so nothing but Recent is selected.
                            if (ModuleList.Count > 0)
                            {
                                if (ModuleList[regionType].IsEnabled)
                                {
                                    if (ModuleList[regionType].IsVisible == true)
                                    {
                                        return true;
                                    }
                                }
                            }
                            break;
                        }
                }

                return false;
            }
            catch (Exception ex)
            {
                SSUtility.Log("IsModuleSelected" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Checks the runtime type with 'is' in a fixed order and returns the first match. A null
        /// argument or an unlisted type gives NONE.
        /// </summary>
        private SS_RegionType GetRegionType(object o)
        {
            try
            {
                if (o is ScripLocatorSmartObject)
                {
                    return SS_RegionType.SCRIPLOCATOR;
                }
                else if (o is TransactionSmartObject)
                {
                    return SS_RegionType.TRANSACTION;
                }
                else if (o is NewsSmartObject)
                {
                    return SS_RegionType.NEWS;
                }
                else if (o is ResearchSmartObject)
                {
                    return SS_RegionType.RESEARCH;
                }
                else if (o is ChartSmartObject)
                {
                    return SS_RegionType.CHART;
                }
                else if (o is MarketWatchSmartObject)
                {
                    return SS_RegionType.MARKETWATCH;
                }
                else if (o is ToolsSmartObject)
                {
                    return SS_RegionType.TOOLS;
                }
                else if (o is FaqSmartObject)
                {
                    return SS_RegionType.FAQ;
                }
                else if (o is HintsSmartObject)
                {
                    return SS_RegionType.HINTS;
                }
                else if (o is RecentSmartObject)
                {
                    return SS_RegionType.RECENT;
                }
                else if (o is IndicesSmartObject)
                {
                    return SS_RegionType.INDICES;
                }
                else
                {
                    return SS_RegionType.NONE;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("IsModuleSelected" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                return SS_RegionType.NONE;
            }
        }

        /// <summary>
        /// Path.Combine with a single argument returns that path as given. The folder is created
        /// when missing, so both branches reach OnSavingModuleVisibility with a folder that exists.
        /// </summary>
        private void OnSaveCall(SS_ActionType actionType)
        {
            try
            {
                string userFolder = Path.Combine(FoldersPath.Reference.SmartSearchUserDefinedFolderPath);

                if (!Directory.Exists(userFolder))
                {
                    DirectoryInfo di = Directory.CreateDirectory(userFolder);
                    OnSavingModuleVisibility(actionType, userFolder);
                }
                else
                {
                    OnSavingModuleVisibility(actionType, userFolder);
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SaveModuleVisibility" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Used on login to choose between restoring the saved visibility file and falling back to
        /// showing ALL. An exception while checking counts as the folder being absent.
        /// </summary>
        private bool IsRefFolderAvaiable()
        {
            try
            {
                if (Directory.Exists(Path.Combine(FoldersPath.Reference.SmartSearchUserDefinedFolderPath)))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                SSUtility.Log("IsRefFolderAvaiable" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Only SaveModuleVisibility and SaveRecenScrips write anything; any other action type
        /// returns without work.
        /// </summary>
        private void OnSavingModuleVisibility(SS_ActionType actionType, string folderPath)
        {
            try
            {
                if (actionType == SS_ActionType.SaveModuleVisibility)
                {
                    SaveVisibility(folderPath);
                }
                else if (actionType == SS_ActionType.SaveRecenScrips)
                {
                    SaveRecentScripList(folderPath);
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnSavingModuleVisibility" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Writes the keys of the visible ModuleList entries to SearchWindow.xml as an XML list of
        /// enum names, and FileMode.Create replaces any earlier file. Example: with NEWS and CHART
        /// visible the file holds those two names, in dictionary enumeration order.
        /// </summary>
        private void SaveVisibility(string userFolder)
        {
            try
            {
                string filePath = Path.Combine(userFolder, "SearchWindow.xml");
                List<SS_RegionType> selectedRegionList = ModuleList.Where(o => o.Value.IsVisible == true).Select(o => o.Key).ToList();

                // When no entry is visible, nothing is written and an earlier SearchWindow.xml is
                // left as it was.
                if (selectedRegionList.Count > 0)
                {
                    using (Stream fileStream = new FileStream(filePath, FileMode.Create))
                    {
                        new XmlSerializer(typeof(List<SS_RegionType>)).Serialize(fileStream, selectedRegionList);
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SaveRegionList" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Reads the list that SaveVisibility wrote and sets IsVisible to true for each listed type
        /// whose entry is enabled. It never sets anything to false, so entries not in the file, and
        /// listed entries that are disabled, keep their current visibility.
        /// </summary>
        private void LoadFromFile()
        {
            try
            {
                string userFolder = Path.Combine(FoldersPath.Reference.SmartSearchUserDefinedFolderPath, "SearchWindow.xml");

                if (File.Exists(userFolder))
                {
                    using (Stream fileStream = new FileStream(userFolder, FileMode.Open))
                    {
                        // With DtdProcessing.Prohibit the reader throws on a document that
                        // contains a DTD, which ends in the catch below. A file whose content is
                        // not a list of SS_RegionType names fails in Deserialize the same way.
                        var data = (List<SS_RegionType>)new XmlSerializer(typeof(List<SS_RegionType>)).Deserialize(XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));

                        foreach (SS_RegionType region in data)
                        {
                            // A saved key that ModuleList does not contain throws here, and that
                            // failure is reported instead of logged.
                            if (ModuleList[region].IsEnabled)
                            {
                                ModuleList[region].IsVisible = true;
                            }
                        }

                        fileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The file name is passed with the message, so a failure here is reported to
                // GeneralEvents and is not shown to the user as a thrown exception.
                GeneralEvents.Reference.AddException("SearchWindow.xml", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads the strings that SaveRecentScripList wrote and passes them to PopulateList on the
        /// first item of the first RecentSmartObject, which must be a RecentListModel. An empty
        /// list skips PopulateList.
        /// </summary>
        private void LoadRecentScripList()
        {
            try
            {
                string userFolder = Path.Combine(FoldersPath.Reference.SmartSearchUserDefinedFolderPath, "RecentSerachBuffer.xml");

                if (File.Exists(userFolder))
                {
                    using (Stream fileStream = new FileStream(userFolder, FileMode.Open))
                    {
                        var data = (List<string>)new XmlSerializer(typeof(List<string>)).Deserialize(XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));

                        if (data.Count() > 0)
                        {
                            ((RecentListModel)((RecentSmartObject)RegionCollection.FirstOrDefault(o => o is RecentSmartObject)).Items[0]).PopulateList(data);
                        }

                        fileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException("RecentSerachBuffer.xml", ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A null parameter is ignored. Otherwise Convert.ToInt32 accepts a boxed int or a numeric
        /// string, so 3 or "3" both give 3, while text such as "abc" throws and is only logged.
        /// ValidateSelectedIndex then runs before ValidateSelectedValue.
        /// </summary>
        private void OnSelectionChanged(object parameter)
        {
            try
            {
                if (parameter == null)
                {
                    return;
                }

                yl = Convert.ToInt32(parameter);

                ValidateSelectedIndex();
                ValidateSelectedValue();
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnSelectionChanged" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        public void UpdateModuleVisibility(bool isLogin)
        {
            try
            {
                // Logout path. The save has to come before every entry is hidden below, because
                // SaveVisibility writes only visible entries and would then find none.
                if (!isLogin)
                {
                    if (ModuleList.Any(x => x.Value.IsVisible == true))
                    {
                        OnSaveCall(actionType: SS_ActionType.SaveModuleVisibility);
                    }

                    SelectedSearchContent = string.Empty;
                    // After this step, ALL is the only visible entry, and ALL and FAQ are the
                    // entries this branch enables.
                    ModuleList.Values.ToList().ForEach(x => x.IsVisible = false);

                    ModuleList[SS_RegionType.ALL].IsEnabled = true;
                    ModuleList[SS_RegionType.FAQ].IsEnabled = true;
                    ModuleList[SS_RegionType.ALL].IsVisible = true;
                }
                else
                {
                    // Login path. ALL is cleared and then set true again by the ForEach, because
                    // ModuleList.Values includes ALL, so every entry, ALL included, ends this step
                    // visible.
                    ModuleList[SS_RegionType.ALL].IsVisible = false;
                    ModuleList.Values.ToList().ForEach(x => x.IsVisible = true);

                    if (IsRefFolderAvaiable())
                    {
                        // LoadFromFile only sets entries to true. When the folder is missing, ALL
                        // is set to true directly.
                        LoadFromFile();
                    }
                    else
                    {
                        ModuleList[SS_RegionType.ALL].IsVisible = true;
                    }

                    // Disabling HINTS, RECENT and, for anyone other than the admin login state,
                    // TRANSACTION leaves their IsVisible unchanged. It only affects
                    // IsModuleSelected and what LoadFromFile will switch on later. ModuleList must
                    // hold a key for every type named in this method, or the remaining steps are
                    // skipped and only logged.
                    ModuleList[SS_RegionType.HINTS].IsEnabled = false;
                    ModuleList[SS_RegionType.RECENT].IsEnabled = false;

                    if (Utility.UserState != Constants.User.AdminLogin)
                    {
                        ModuleList[SS_RegionType.TRANSACTION].IsEnabled = false;
                    }

                    // ALL is left unselected after login, whatever its visibility ends up as.
                    if (ModuleList[SS_RegionType.ALL].IsSelected)
                    {
                        ModuleList[SS_RegionType.ALL].IsSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("UpdateModuleVisibility" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        public void UpdateRecentScripList(bool isLogin)
        {
            if (isLogin)
            {
                // Dispatcher.Invoke runs LoadRecentScrips on the dispatcher of Utility.WPFParent
                // and blocks until it has finished, so the recent list is loaded before this
                // method returns.
                var exe = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)LoadRecentScrips);
            }
            else
            {
                // On logout the recent list is saved before Clear runs. This method has no try
                // block, so a missing RecentSmartObject throws to the caller instead of being
                // logged.
                OnSaveCall(SS_ActionType.SaveRecenScrips);
                ((RecentSmartObject)RegionCollection.FirstOrDefault(o => o is RecentSmartObject)).Clear();
            }
        }

        /// <summary>
        /// Public so it can be called outside the OnSaveCall path, but the caller must pass a
        /// folder that already exists. The strings come from GetLatestSearch on the first item of
        /// the first RecentSmartObject.
        /// </summary>
        public void SaveRecentScripList(string userFolder)
        {
            try
            {
                // Save latest search
                List<string> latestSearch = ((RecentListModel)((RecentSmartObject)RegionCollection.FirstOrDefault(o => o is RecentSmartObject)).Items[0]).GetLatestSearch();
                // A null or empty result writes nothing, so an earlier RecentSerachBuffer.xml is
                // kept and is loaded again on the next login.
                if (latestSearch != null)
                {
                    if (latestSearch.Count() > 0)
                    {
                        // The inner catch logs a failure to open or write the file. The outer
                        // catch logs a failure in finding or casting the Recent objects.
                        try
                        {
                            using (Stream fileStream = new FileStream(Path.Combine(userFolder, "RecentSerachBuffer.xml"), FileMode.Create))
                            {
                                new XmlSerializer(typeof(List<string>)).Serialize(fileStream, latestSearch);
                            }
                        }
                        catch (Exception ex)
                        {
                            SSUtility.Log("SaveRecentScripList" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SaveRecentScripList" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

    }
}
