/*
 * Keeps the in-memory list of FNA news items, saves it to and loads it from a binary file, and
 * turns it into the rows shown in the FNA grid. Items enter through LoadData or AddFNANews, and
 * UpdateFNANews fills in their descriptions; the Add and Update changes run on the FNA view's
 * dispatcher. Display is a two-step pass over shared state: resetFNANews calls FilterFNANews,
 * which appends the filtered and sorted items to fnafilter.fnaViewData, then showFNANewsInPages
 * copies that buffer into PagedFNAController.Reference.PagedCollection and empties it. Sorting by
 * saved settings needs ApplyFNAUserSettings to have run first, because it sets usersettings and
 * FNASettingsHeaderfield.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Collections;
using mwGlobal = Pelralix.TradeTiger.Global.MarketWatchItem;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class FNAController
    {
        /// <summary>
        /// Signature for initDescriptionFNA handlers; GetFNADescription passes the model and
        /// ignores the returned bool.
        /// </summary>
        public delegate bool onDescriptionHandlerFNA(FNAModel n);

        public event onDescriptionHandlerFNA initDescriptionFNA;
        /// <summary>
        /// Single shared instance; the methods here reach the FNA view and PagedFNAController
        /// through their own static references too.
        /// </summary>
        static public FNAController Reference = new FNAController();
        /// <summary>
        /// The file names "FNAData.txt" are appended to this folder string directly, with no
        /// separator added.
        /// </summary>
        string FNAPath = Tools.FoldersPath.Reference.FNK();
        /// <summary>
        /// Starts as a default settings object and is replaced by ApplyFNAUserSettings;
        /// FilterFNANews reads FNA_Sortorder from it when sortby is 0.
        /// </summary>
        Global.NewsNEventsSettings usersettings = new Global.NewsNEventsSettings();
        public ObservableCollection<FNAModel> NewsListFNA;
        /// <summary>
        /// Holds the buffer shared by FilterFNANews and showFNANewsInPages.
        /// </summary>
        public FNANewsFilter fnafilter;
        bool _EnableTopFNANews;
        DateTime _FNANewsDate;
        public FNAController()
        {
            NewsListFNA = new ObservableCollection<FNAModel>();
            fnafilter = new FNANewsFilter();
        }

        #region properties
        /// <summary>
        /// When true, showFNANewsInPages collapses the view to one row per symbol instead of
        /// listing every item.
        /// </summary>
        public bool EnableTopFNANews
        {
            get { return _EnableTopFNANews; }
            set { _EnableTopFNANews = value; }
        }

        /// <summary>
        /// Cut-off used by the parameterless FilterFNANews, which keeps items strictly later than
        /// this.
        /// </summary>
        public DateTime FNANewsDate
        {
            get { return _FNANewsDate; }
            set { _FNANewsDate = value; }
        }
        #endregion
        #region public data members
        /// <summary>
        /// Last model read by LoadData; its NEModel list becomes NewsListFNA.
        /// </summary>
        public NewsNEventsModel<FNAModel> getFnaData = new NewsNEventsModel<FNAModel>();//for read
        /// <summary>
        /// Null until ApplyFNAUserSettings finds a settings file.
        /// </summary>
        public string FNASettingsHeaderfield;
        #endregion

        #region public functions
        public void LoadData()
        {
            try
            {
                // A missing file leaves the current list untouched.
                if (File.Exists(FNAPath + "FNAData.txt"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using (FileStream fs = File.Open(FNAPath + "FNAData.txt", FileMode.Open))
                    {
                        // Despite the .txt name, the file holds BinaryFormatter output written by
                        // SaveData. If deserializing or the cast fails, the exception is logged
                        // and both fields keep their old values.
                        getFnaData = (NewsNEventsModel<FNAModel>)bf.Deserialize(fs);
                        // Replaces the collection object itself rather than copying items into the
                        // existing one.
                        this.NewsListFNA = getFnaData.NEModel;
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
        }

        internal bool SaveData(ObservableCollection<FNAModel> lModel, string saveDate)
        {
            try
            {
                if (!Directory.Exists(FNAPath)) Directory.CreateDirectory(FNAPath);
                // FileMode.Create truncates any earlier file, so each save fully replaces the
                // stored list and date.
                using (FileStream fs = File.Open(FNAPath + "FNAData.txt", FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    NewsNEventsModel<FNAModel> FNAModel = new NewsNEventsModel<FNAModel>();
                    FNAModel.NEModel = lModel;
                    FNAModel.dateModified = saveDate;
                    bf.Serialize(fs, FNAModel);
                }
                return true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, "FNAController.SaveData" + ex.Message + " - " + ex.StackTrace);
                // A false result means the write failed and has been logged.
                return false;
            }
        }
        #endregion

        public void ApplyFNAUserSettings()
        {
            string PathLogic_File = Tools.FoldersPath.Reference.FNASettingslogic1();

            // No try/catch here, so a failure to read or deserialize the settings file reaches the
            // caller through Dispatcher.Invoke. Without the file, usersettings and
            // FNASettingsHeaderfield keep their previous values.
            FNA.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                if (File.Exists(PathLogic_File + "\\Settings.xml"))
                {
                    using (System.IO.FileStream fs = System.IO.File.Open(PathLogic_File + "\\Settings.xml", System.IO.FileMode.Open))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        this.usersettings = ((Global.NewsNEventsSettings)bf.Deserialize(fs));
                        // FNASettingsHeaderfield names the property used for the default sort:
                        // "Time" when viewing by time, otherwise "EntryDateTime".
                        this.FNASettingsHeaderfield = usersettings.FNA_ViewbyTime ? "Time" : "EntryDateTime";
                    }
                }
            }));
        }

        public void AddFNANews(FNAModel fnanews = null)
        {
            try
            {
                // The list and the detail pane are changed on the FNA view's dispatcher thread. A
                // null argument does nothing.
                FNA.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    FNAModel nLine = fnanews;
                    if (nLine != null)
                    {
                        // An item counts as a duplicate when both Customdatetime and Symbol match.
                        // A duplicate only has its description refreshed and is not added a second
                        // time.
                        var getResults = NewsListFNA.Where(x => x.Customdatetime == nLine.Customdatetime && x.Symbol == nLine.Symbol);
                        if (getResults != null)
                        {
                            if (getResults.Count() > 0)
                            {
                                foreach (var fna in getResults)
                                {
                                    fna.Description = nLine.Description;
                                    // The displayed description is overwritten on every match,
                                    // whichever item is selected.
                                    FNA.Refernce.fnanews.Description = nLine.Description;
                                }

                            }
                            else
                            {
                                NewsListFNA.Add(nLine);
                            }
                        }
                        else
                        {
                            NewsListFNA.Add(nLine);
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
        }



        #region UpdateFnaNews
        public void UpdateFNANews(string symbol, string version, string description)
        {

            FNA.Refernce.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
            {
                // Items with no matching symbol and version are left alone; this method never
                // adds.
                var getResults = NewsListFNA.Where(x => x.Customdatetime == version && x.Symbol == symbol );
                if (getResults != null)
                {
                    if (getResults.Count() > 0)
                    {
                        foreach (var fna in getResults)
                        {
                            fna.Description = description;

                            // The detail pane takes the new text only when nothing is selected or
                            // the selected item has this symbol and version.
                            if (PagedFNAController.Reference.SelectedFNANews == null || (symbol == PagedFNAController.Reference.SelectedFNANews.Symbol &&
                                version == PagedFNAController.Reference.SelectedFNANews.Customdatetime))
                            {
                                FNA.Refernce.fnanews.Description = description; // to display in description
                            }
                        }
                    }

                }
            }));
        }
        #endregion
        #region GetFNADescription
        public void GetFNADescription(string symbol, FNAModel nm)
        {
            try
            {
                // The description request goes out only when no stored item has this symbol.
                var getResults = NewsListFNA.Where(x => x.Symbol == symbol);
                if (getResults == null || getResults.Count() == 0)
                {
                    if (initDescriptionFNA != null)
                    {
                        // Subscribers receive nm, not the symbol; the returned flag is not used.
                        bool bln = initDescriptionFNA(nm);
                    }

                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
        }
        #endregion

        #region GetLastKeyWords
        public void GetLastFiveNews(ObservableCollection<FNAModel> lModel, string Symbol, DateTime dt)
        {
            try
            {
                // Newest first, limited to items at or before dt.
                var filteredNews = NewsListFNA.Where(x => x.Symbol == Symbol && x.Time <= dt).OrderByDescending(x => x.Time);
                if (filteredNews != null)
                {
                    if (filteredNews.Count() > 0)
                    {
                        // Index 0, the newest match, is skipped, so up to five items are added.
                        // For example, with eight matches Take(6) yields the newest six and
                        // positions 1 to 5 are appended to lModel.
                        var last6 = filteredNews.Take(6);
                        for (int i = 1; i < last6.Count(); i++)
                            lModel.Add(last6.ElementAt(i));
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
        }
        #endregion

        #region SetFNANews
        #endregion
        public void resetFNANews(FNANewsFilter fn, int sortby = 0, string headerColumn = null)
        {
            // FilterFNANews works by side effect: it fills fnafilter.fnaViewData, which
            // showFNANewsInPages then reads and clears, so this call order is required.
            var filternews = FilterFNANews(fn, sortby, headerColumn);
            showFNANewsInPages();
        }
        #region filteritems

        IEnumerable<FNAModel> FilterFNANews(FNANewsFilter fnaFilters, int sortby = 0, string headerColumn = null)
        {
            IEnumerable<FNAModel> newnow = null;
            // Strips the time of day, so a NewsDate of 14:30 on a given day becomes midnight of
            // that day.
            DateTime nowConvert = new DateTime(fnaFilters.NewsDate.Year, fnaFilters.NewsDate.Month, fnaFilters.NewsDate.Day, 0, 0, 0);
            try
            {
                newnow = NewsListFNA.Select(x => x);
                // The Time lower bound applies only when the day equals CConstants.DefaultDate;
                // any other day drops the date test and filters by symbol alone.
                if (nowConvert == CConstants.DefaultDate)
                {

                    // A null or empty Symbol is treated as CConstants.ALL, so only the Time bound
                    // applies.
                    if (((string.IsNullOrEmpty(fnaFilters.Symbol)) ? CConstants.ALL : fnaFilters.Symbol) != CConstants.ALL)
                    {
                        if (string.Compare(fnaFilters.Symbol, "CustomSearch", true) != 0)
                        {
                            newnow = newnow.Where(x => x.Time >= nowConvert && x.Symbol.ToLower() == fnaFilters.Symbol.ToLower());
                        }
                        else
                        {
                            newnow = newnow.Where(x => x.Time >= nowConvert);
                        }


                    }
                    else
                    {
                        newnow = newnow.Where(x => x.Time >= nowConvert);
                    }
                }
                else if (fnaFilters.Symbol != CConstants.ALL)
                {
                    newnow = newnow.Where(x => x.Symbol.ToLower() == fnaFilters.Symbol.ToLower());
                }

                if (!string.IsNullOrEmpty(fnaFilters.KeywordSearch))
                {
                    // The keyword matches case-insensitively on symbol and company name, but CMP
                    // and PerChange are compared as their default ToString text, case as
                    // typed.
                    newnow = newnow.Where(x => x.Symbol.ToLower().Contains(fnaFilters.KeywordSearch.ToLower())
                        || x.CompanyName.ToLower().Contains(fnaFilters.KeywordSearch.ToLower())
                        || x.CMP.ToString().Contains(fnaFilters.KeywordSearch)
                        || x.PerChange.ToString().Contains(fnaFilters.KeywordSearch));
                }

                if (fnaFilters.Symbol == "CustomSearch")
                {
                    if (FNA.Refernce.dpfna != null)
                    {
                        // Unlike the symbol filter above, this match is exact and case-sensitive
                        // on InstrumentIdentifier text. ToList fixes the result at this point.
                        List<string> watchSymbols = FNA.Refernce.dpfna.AsEnumerable().Select(x => x.InstrumentIdentifier.ToString()).Distinct().ToList();

                        newnow = newnow.Where(x => watchSymbols.Contains(x.Symbol)).ToList();
                    }
                }

                // 0 sorts by the saved header field, in the direction set by FNA_Sortorder; 1 and
                // 2 sort ascending and descending by headerColumn. Any other value keeps list
                // order. Both sorts read the property by reflection, so the name must match an
                // FNAModel property.
                switch (sortby)
                {

                    case 0:
                        // If FNASettingsHeaderfield is still null, the sort throws once Count
                        // enumerates it; the exception is logged and nothing is added to
                        // fnaViewData.
                        if (usersettings.FNA_Sortorder == true)
                        { newnow = newnow.OrderBy(p => p.GetType().GetProperty(FNASettingsHeaderfield).GetValue(p, null)); }
                        else
                        { newnow = newnow.OrderByDescending(p => p.GetType().GetProperty(FNASettingsHeaderfield).GetValue(p, null)); }
                        break;

                    case 1:
                        newnow = newnow.OrderBy(p => p.GetType().GetProperty(headerColumn).GetValue(p, null));
                        break;
                    case 2:
                        newnow = newnow.OrderByDescending(p => p.GetType().GetProperty(headerColumn).GetValue(p, null));
                        break;
                }
                // The query is lazy, so Count and the foreach each run the whole filter and sort
                // again.
                if (newnow.Count() > 0)
                {
                    foreach (FNAModel nm in newnow)
                    {
                        // Appends without clearing; it relies on showFNANewsInPages emptying the
                        // buffer after the previous pass.
                        fnafilter.fnaViewData.Add(nm);

                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
            return newnow;
        }

        IEnumerable<FNAModel> FilterFNANews()
        {
            IEnumerable<FNAModel> lFnaData = null;
            try
            {
                // Appends the newer items to the same buffer the other overload fills.
                lFnaData = NewsListFNA.Where(x => x.Time > FNANewsDate);

                if (lFnaData.Count() > 0)
                {
                    foreach (FNAModel nm in lFnaData)
                    {
                        fnafilter.fnaViewData.Add(nm);

                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
            return lFnaData;
        }
        #endregion
        #region ShowNewsinPages
        void showFNANewsInPages()
        {
            try
            {
                if (EnableTopFNANews)
                {
                    // TotalStoryCount receives the full filtered count even when rows are
                    // collapsed. For example, three AAA items and one BBB item show two rows, AAA
                    // with FilterCount "3" and BBB with "1", and a story count of 4.
                    var oldFNAView = fnafilter.fnaViewData.Count();
                    // This clear runs on the calling thread, so an empty filter result still
                    // empties the grid.
                    PagedFNAController.Reference.PagedCollection.Clear();
                    FNA.Refernce.TotalStoryCount = Convert.ToInt32(fnafilter.fnaViewData.Count());
                    if (oldFNAView > 0)
                    {
                        IEnumerable<IGrouping<string, FNAModel>> CollapseGroupedByUniqueID = fnafilter.fnaViewData.GroupBy(x => x.Symbol);
                        List<FNAModel> lteGroups = new List<FNAModel>();
                        foreach (var group in CollapseGroupedByUniqueID)
                        {
                            IEnumerable<FNAModel> groupitems = group;
                            // The first item of each group comes from the filtered and sorted
                            // order. Its FilterCount is set on the shared model object, which also
                            // lives in NewsListFNA.
                            FNAModel firstitem = groupitems.First();
                            var st = firstitem;
                            int count = groupitems.Count();
                            st.FilterCount = count.ToString();
                            lteGroups.Add(firstitem);
                        }
                        var noref = FNA.Refernce.grdFNA.Dispatcher.Invoke(DispatcherPriority.Normal, ((Action)delegate
                         {

                             PagedFNAController.Reference.PagedCollection.Clear();
                             foreach (var Item in lteGroups)
                             {

                                 PagedFNAController.Reference.Add(Item);

                             }
                             fnafilter.fnaViewData.Clear();
                         }));
                    }
                }
                else
                {
                    var noref = FNA.Refernce.grdFNA.Dispatcher.Invoke(DispatcherPriority.Normal, ((Action)delegate
                    {
                        PagedFNAController.Reference.PagedCollection.Clear();
                        FNA.Refernce.TotalStoryCount = Convert.ToInt32(fnafilter.fnaViewData.Count());
                        // ToList iterates over a snapshot of the buffer.
                        foreach (FNAModel Fnv in fnafilter.fnaViewData.ToList())
                        {
                            if (Fnv.CSTabColor == "Red")
                            {
                                // FilterCount is reused as a marker here: items tabbed red carry
                                // "Red" in place of a count.
                                Fnv.FilterCount = "Red";
                            }
                            PagedFNAController.Reference.Add(Fnv);
                        }
                        if (fnafilter.fnaViewData.Count > 0)
                        {
                            if (FNA.Refernce.grdFNA.ItemsSource != null)
                            {
                                FNA.Refernce.RefreshFNAGrid((IList<FNAModel>)FNA.Refernce.grdFNA.ItemsSource);
                            }
                        }
                        fnafilter.fnaViewData.Clear();
                    }));
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Log(this, ex.GetFullException());
            }
            finally
            {
                // Runs on every path, including failures, so each filter pass starts from an empty
                // buffer.
                fnafilter.fnaViewData.Clear();
            }
        }
        #endregion
    }
}
