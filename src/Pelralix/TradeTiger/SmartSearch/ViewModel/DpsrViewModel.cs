/*
 * Turns a smart-search input into a list of DPSR report entries that a WPF view binds to.
 * UpdateResult is the entry point. It clears the previous results, then picks one of two searches:
 * a module-directed one when the input names the DPSR or REPORTS module, or a scrip-directed one
 * built from the first scrip in the input. Either way it passes a scrip name and exchange to the
 * report lookup delegate. SearchInReports turns the returned table rows into SS_DpsrModel items,
 * and UpdateVisibility must run afterwards so the bound computed properties are read again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch.ViewModel
{
    class DpsrViewModel : INotifyPropertyChanged, Pelralix.TradeTiger.SmartSearch.IModule
    {
        /// <summary>
        /// Both fields are reset to an empty string at the start of every UpdateResult call, then
        /// filled from the input parameters or from the first scrip.
        /// </summary>
        private object exchange;
        object scripName;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters call this without an argument, so CallerMemberName supplies their own name. The
        /// computed properties have no setter and are raised by name in UpdateVisibility.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region IModules Members
        public string Header
        {
            get { return "DPSR"; }
        }

        /// <summary>
        /// Module names enumerator of Modules
        /// </summary>
        public SS_Modules ModuleName
        {
            get { return SS_Modules.DPSR; }
        }

        /// <summary>
        /// Display priority form the UI Position should be same as Modulenames enumerator
        /// </summary>
        public int Priority
        {
            get { return 2; }
        }

        /// <summary>
        ///List of result identified by module Should be based on Result Interface
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ISearchResult> result;
        public System.Collections.ObjectModel.ObservableCollection<ISearchResult> Result
        {
            get { return result; }
        }

        /// <summary>
        /// Selected result item
        /// </summary>
        private ISearchResult selectedItem;
        public ISearchResult SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Defines wpf visibility property - Module visibility based on found results or the no records found state
        /// </summary>
        public Visibility IsVisible
        {
            // Computed on each read and not raised by any setter, so the view only sees a change
            // after UpdateVisibility runs.
            get { return result.Count != 0 || IsNoRecordsFound == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        //this flag is for more link click
        private bool isMoreClick;
        /// <summary>
        /// UpdateResult sets this when the input holds a single non-REPORTS module. It is forwarded
        /// to the lookup and makes UpdateVisibility show the more text.
        /// </summary>
        public bool IsMoreClick
        { get { return isMoreClick; } set { isMoreClick = value; OnPropertyChanged(); } }

        Visibility isMoreTextVisible;
        public Visibility IsMoreTextVisible { get { return isMoreTextVisible; } set { isMoreTextVisible = value; OnPropertyChanged(); } }

        #endregion

        private SmartSearchInput inputData;
        public SmartSearchInput InputData { get { return inputData; } set { inputData = value; OnPropertyChanged(); } }

        public bool IsNoRecordsFound
        {
            get
            {
                // True only for an unlocked terminal whose input selects DPSR or REPORTS and
                // produced no rows. For example, input with the DPSR module and zero rows gives
                // true, so IsVisible becomes Visible. A scrip-only search with no rows stays
                // collapsed.
                if (Constants.IsTerminalLocked || GetSelectedModule() == null || result.Count != 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Always on Updateresult search result invokes this function to update the result matching modulewise. this function have the call back data after identify modulewise result search values
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isMore"></param>
        public void UpdateResult(SmartSearchInput data, bool isMore)
        {
            try
            {
                // Clearing first makes each call replace the list; the duplicate check in
                // SearchInReports only guards against repeats within one call.
                result.Clear();
                InputData = data;
                IsMoreTextVisible = Visibility.Collapsed;
                exchange = string.Empty;
                scripName = string.Empty;
                // With a locked terminal the result stays empty and IsNoRecordsFound is false, so
                // the module collapses.
                if (Constants.IsTerminalLocked)
                {
                    UpdateVisibility();
                    return;
                }
                var module = GetSelectedModule();
                if (module != null)
                {
                    // A missing key yields an empty string, so the ToString().Trim() calls below
                    // do not meet a missing value.
                    exchange = data.Params.ContainsKey(SS_Params.Exchange) ? data.Params[SS_Params.Exchange] : string.Empty;
                    scripName = data.Params.ContainsKey(SS_Params.ScripName) ? data.Params[SS_Params.ScripName] : string.Empty;
                    // Example: modules {DPSR} with isMore false sets IsMoreClick true, while
                    // modules {REPORTS} with isMore false clears it. When isMore is true, the flag
                    // keeps its earlier value.
                    if (data.Modules.Count() == 1 && module.ModuleName != SS_Modules.REPORTS)
                    {
                        if (!isMore && !IsMoreClick)
                            IsMoreClick = true;
                    }
                    else if (!isMore && IsMoreClick)
                        IsMoreClick = false;
                    // Passes true here and false in the scrip branch, so the lookup can tell which
                    // kind of search made the call.
                    SearchInReports(ReportsName.DPSR, true, IsMoreClick, scripName.ToString().Trim(), exchange.ToString().Trim());
                }
                else if (data.Scrips.Count() > 0)
                {
                    // When modules are present but none matched, the input is not focused, and the
                    // first module is not MARKETDEPTH, the scrip search is skipped and the result
                    // stays empty.
                    if (data.Modules.Count() > 0 && !data.IsFocusedModule && data.Modules.First().ModuleName != SS_Modules.MARKETDEPTH)
                    {
                        UpdateVisibility();
                        return;
                    }
                    ScripDetail Each = data.Scrips.First();
                    scripName = Each.ScripName;
                    // A null or empty exchange becomes an empty string. Unlike the module branch,
                    // the scrip name is passed untrimmed.
                    exchange = string.IsNullOrEmpty(Each.Exchange) ? string.Empty : exchange = Each.Exchange;
                    SearchInReports(ReportsName.DPSR, false, IsMoreClick, scripName, exchange);
                }
                UpdateVisibility();
            }
            catch (Exception er)
            {
                // The exception is logged and swallowed, so UpdateVisibility may not run and the
                // view can keep its previous visibility.
                SSUtility.Log("[" + ModuleName.ToString() + "]" + (char)34 + er.Message + (char)34 + ", " + er.StackTrace, LogType.Exception);
            }
        }

        //To Hide modulewise Errortext and No records found and changing visibility to result data found
        private void UpdateVisibility()
        {
            // This only ever turns the more text on; collapsing it happens in UpdateResult and
            // SearchInReports.
            if (IsMoreClick)
                IsMoreTextVisible = Visibility.Visible;
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsNoRecordsFound");
        }

        /// <summary>
        /// Keywordsdetail provide
        /// </summary>
        /// <param name="aliasName"></param>
        /// <returns></returns>
        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            // Returns a new empty list on every call.
            return new List<KeywordDetail>();
        }
        /// <summary>
        /// Keyword Load
        /// </summary>
        public void LoadKeywords()
        {
        }

        /// <summary>
        /// DPSR search in reports function for this module
        /// </summary>
        /// <param name="parameters"></param>
        private void SearchInReports(params object[] parameters)
        {
            try
            {
                DataTable reports = null;
                bool isMore = false;
                IsMoreTextVisible = Visibility.Collapsed;
                // If no lookup delegate is set, reports stays null and nothing is added.
                if (SSUtility.OnSearchInReports != null)
                {
                    var res = SSUtility.OnSearchInReports(parameters);
                    reports = res.Item1;
                    isMore = res.Item2;
                }
                if (reports != null)
                {
                    if (reports.Rows.Count > 0)
                    {
                        // Item2 of the lookup's tuple decides whether the more text is shown for
                        // this result set.
                        if (isMore)
                        {
                            IsMoreTextVisible = Visibility.Visible;
                        }
                        foreach (DataRow eachRow in reports.Rows)
                        {
                            // A row is skipped when an existing item has the same ShortCode and
                            // PublishedDate strings; for example, a second row with the same code
                            // and date as the first is dropped. The cast relies on this method
                            // being the only place that adds items.
                            if (!result.Any(x => ((SS_DpsrModel)x).ShortCode == eachRow["ShortCode"].ToString() && ((SS_DpsrModel)x).PublishedDate == eachRow["PublishedDate"].ToString()))
                            {
                                // Convert.ToDateTime and Convert.ToInt32 throw on values they
                                // cannot convert. The catch below then ends the loop, and rows
                                // added before the failure remain.
                                result.Add(new SS_DpsrModel
                                {
                                    ShortCode = eachRow["ShortCode"].ToString(),
                                    PublishedDate = eachRow["PublishedDate"].ToString(),
                                    Date = Convert.ToDateTime(eachRow["Date"]),
                                    NseCode = Convert.ToInt32(eachRow["NseCode"]),
                                    BseCode = Convert.ToInt32(eachRow["BseCode"]),
                                    ReportNo = Convert.ToInt32(eachRow["ReportNo"]),
                                    DpsrUrl = eachRow["DpsrUrl"].ToString(),
                                    Description = (eachRow["TextKeywords"].ToString())
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                SSUtility.Log("[" + ModuleName.ToString() + "]" + (char)34 + er.Message + (char)34 + ", " + er.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Clear all result
        /// </summary>
        public void ClearResult()
        {
            // Resetting IsMoreClick means the next UpdateResult starts without the more state.
            // IsMoreTextVisible is left as it was, because UpdateVisibility never collapses it.
            result.Clear();
            this.InputData = null;
            IsMoreClick = false;
            UpdateVisibility();
        }

        /// <summary>
        /// Default constructor
        /// initialize resultlist
        /// </summary>
        public DpsrViewModel()
        {
            // The collection is created once and never replaced, since Result has no setter, so
            // bindings to it stay attached.
            result = new System.Collections.ObjectModel.ObservableCollection<ISearchResult>();
        }
        /// <summary>
        /// To Check Module equal to which module is selected if selected permits only  selected module
        /// </summary>
        /// <returns></returns>
        private SearchModule GetSelectedModule()
        {
            try
            {
                // Returns the first DPSR or REPORTS module. It returns null when there is no
                // input, no modules or no match, and also after logging an exception.
                if (InputData != null)
                    if (InputData.Modules.Count > 0)
                        return InputData.Modules.FirstOrDefault(x => x.ModuleName == SS_Modules.DPSR || x.ModuleName == SS_Modules.REPORTS);
                return null;
            }
            catch (Exception er)
            {
                SSUtility.Log("[" + ModuleName.ToString() + "]" + (char)34 + er.Message + (char)34 + ", " + er.StackTrace, LogType.Exception);
                return null;
            }
        }
    }
}
