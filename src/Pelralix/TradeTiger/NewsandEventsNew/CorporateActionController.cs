/*
 * Keeps one shared in-memory list of corporate action records, loads it from and saves it to a
 * DataContract-serialized file under the application data folder, and rebuilds a filtered, sorted
 * view of it on request. CreateCorporateActionController must run first to set Reference; LoadData
 * then fills the master list. ExecuteDynamicQuery narrows the list by symbol, purpose and an
 * ex-date range, sorts it, and copies the result into CAFilterNews.CAViewData. ResetSetCANews and
 * DynamicDataUpdates call the query and then raise OnAddPagedCollection. DynamicDataUpdates also
 * queues work on the grid's dispatcher to refocus a given row among the pages of
 * PagedCAController.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class CorporateActionController
    {

        #region Declarations

        /// <summary>
        /// Master list that every query starts from. LoadData replaces the instance instead of
        /// refilling it, so anything holding the earlier collection keeps the old one.
        /// </summary>
        private ObservableCollection<CorporateActionsModel> CAOrginalList;
        public static CorporateActionController Reference;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// Private so that instances come only from CreateCorporateActionController. Field
        /// initializers, including filePath, run as part of this constructor.
        /// </summary>
        private CorporateActionController()
        {
            CAOrginalList = new ObservableCollection<CorporateActionsModel>();
            CAFilterNews = new CANewsFilter();
            getCorpactionData = new NewsNEventsModel<CorporateActionsModel>();          
        }

        #endregion Constructor

        #region Properties

        public ObservableCollection<CorporateActionsModel> CAistBase
        {
            get { return CAOrginalList; }
            set { CAOrginalList = value; }
        }

        private CANewsFilter caFilterNews;
        public CANewsFilter CAFilterNews
        {
            get { return caFilterNews; }
            set { caFilterNews = value; }
        }

        private List<CorporateActionsModel> caViewData;
        /// <summary>
        /// ExecuteDynamicQuery fills CAFilterNews.CAViewData, not this list.
        /// </summary>
        public List<CorporateActionsModel> CAViewData
        {
            get { return caViewData; }
            set { caViewData = value; }
        }
        #endregion Properties

        #region Create Controller

        /// <summary>
        /// Creates the instance once; later calls leave Reference unchanged. If construction
        /// throws, for example because FoldersPath.Reference is not yet set when filePath is
        /// initialized, the error is logged and Reference stays null.
        /// </summary>
        public static void CreateCorporateActionController()
        {
            try
            {
                if (Reference == null)
                {
                   Reference = new CorporateActionController();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(typeof(CorporateActionController).Name, ex.ToString());
            }
        }

        #endregion Create Controller

        #region Load/Save

        /// <summary>
        /// Read once at construction, so the path in effect when the controller is created is used
        /// for every later load and save.
        /// </summary>
        string filePath = FoldersPath.Reference.ApplicationDataPath;

        /// <summary>
        /// If the Data/News folder is missing, nothing changes. If the file is missing or
        /// unreadable, File.Open or ReadObject throws and the error is logged. Because
        /// getCorpactionData is assigned only after ReadObject returns, a failed read leaves both
        /// it and the master list as they were.
        /// </summary>
        public void LoadData()
        {
            try
            {
                if (Directory.Exists(filePath + "Data/News/"))
                {
                    using (FileStream fileStream = File.Open(filePath + "Data/News/" + "CorporateActions" + ".ndc", FileMode.Open))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(NewsNEventsModel<CorporateActionsModel>));
                        getCorpactionData = (NewsNEventsModel<CorporateActionsModel>)serializer.ReadObject(fileStream);
                        CAOrginalList = getCorpactionData.NEModel;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Writes the list passed in, which shadows the field of the same name, together with
        /// location as LocationInTable. Returns false after logging on any exception.
        /// </summary>
        internal bool Save(ObservableCollection<CorporateActionsModel> CAOrginalList,string location)
        {
            try
            {
                if (!Directory.Exists(filePath))
                {
                    DirectoryInfo di = Directory.CreateDirectory(filePath);
                }
                // FileMode.Create truncates an existing file, so each save replaces the whole
                // previous content.
                using (FileStream fileStream = File.Open(filePath + "Data/News/" + "CorporateActions" + ".ndc", FileMode.Create))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(NewsNEventsModel<CorporateActionsModel>));
                    NewsNEventsModel<CorporateActionsModel> corpactionData = new NewsNEventsModel<CorporateActionsModel>();
                    corpactionData.NEModel = CAOrginalList;
                    corpactionData.LocationInTable = location;
                    serializer.WriteObject(fileStream, corpactionData);
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, "Method: " + " Save" + "Message: " + ex.Message + " Stacktrace: " + ex.StackTrace);
                return false;
            }
        }

        #endregion

        #region Add CA

        #endregion

        #region Get Data

        /// <summary>
        /// Used for dynamic updates
        /// </summary>
        public IEnumerable<CorporateActionsModel> ExecuteDynamicQuery(CANewsFilter caNewsFilter, int sortOrder, string columnHeader)
        {
            // Both bounds stay at CConstants.DefaultDate unless the filter has both a start and an
            // end date.
            DateTime startDate = CConstants.DefaultDate;
            DateTime endDate = CConstants.DefaultDate;
            IEnumerable<CorporateActionsModel> displayData = null;

            CAFilterNews.CAViewData.Clear();
            displayData = CAistBase;

            try
            {
                if (caNewsFilter.CAStartDate != CConstants.DefaultDate)
                {
                    if (caNewsFilter.CAEndDate != CConstants.DefaultDate)
                    {
                        // Widens the range to whole days: a start of 5 March at 14:20 becomes 5
                        // March 00:00:00, and an end of 7 March becomes 7 March 23:59:59, so
                        // records on either end day are included.
                        startDate = new DateTime(caNewsFilter.CAStartDate.Year, caNewsFilter.CAStartDate.Month, caNewsFilter.CAStartDate.Day, 0, 0, 0);
                        endDate = new DateTime(caNewsFilter.CAEndDate.Year, caNewsFilter.CAEndDate.Month, caNewsFilter.CAEndDate.Day, 23, 59, 59);
                    }
                }

                // An empty symbol or purpose is treated the same as the screen's "ALL" choice (CConstants.ALL).
                string symbol = string.IsNullOrEmpty(caNewsFilter.CASymbol) ? CConstants.ALL.ToString() : caNewsFilter.CASymbol.ToString();
                string purpose = string.IsNullOrEmpty(caNewsFilter.CAType) ? CConstants.ALL.ToString() : caNewsFilter.CAType.ToString();

                // With no symbol, no purpose and no dates, no filter is applied and the whole
                // master list is shown.
                if (symbol == CConstants.ALL.ToString() && purpose == CConstants.ALL.ToString() && caNewsFilter.CAStartDate == CConstants.DefaultDate && caNewsFilter.CAEndDate == CConstants.DefaultDate)
                {
                }
                else
                {
                    if (symbol == CConstants.ALL.ToString() && purpose == CConstants.ALL.ToString() && caNewsFilter.CAStartDate != CConstants.DefaultDate && caNewsFilter.CAEndDate != CConstants.DefaultDate)
                    {
                        displayData = displayData.Where(CAv => ((CAv.CAExDt >= startDate && CAv.CAExDt <= endDate)));
                    }
                    else if (symbol != CConstants.ALL.ToString() && symbol != "WatchList")
                    {
                        // A specific symbol, other than "WatchList", is compared with
                        // CACompanyName. The inner branches add a purpose match and a date range
                        // according to which of those the filter holds.
                        if (purpose != CConstants.ALL.ToString() && caNewsFilter.CAStartDate != CConstants.DefaultDate && caNewsFilter.CAEndDate != CConstants.DefaultDate)
                        {
                            displayData = displayData.Where(CAv => ((CAv.CAPurpose == caNewsFilter.CAType.ToString()) && (CAv.CACompanyName == caNewsFilter.CASymbol.ToString()) && (CAv.CAExDt >= startDate && CAv.CAExDt <= endDate)));
                        }
                        else if (purpose != CConstants.ALL.ToString() && (caNewsFilter.CAStartDate == CConstants.DefaultDate || caNewsFilter.CAEndDate == CConstants.DefaultDate))
                        {
                            displayData = displayData.Where(CAv => ((CAv.CAPurpose == caNewsFilter.CAType.ToString()) && (CAv.CACompanyName == caNewsFilter.CASymbol.ToString())));
                        }
                        else if (caNewsFilter.CAStartDate != CConstants.DefaultDate || caNewsFilter.CAEndDate != CConstants.DefaultDate)
                        {
                            displayData = displayData.Where(CAv => ((CAv.CACompanyName == caNewsFilter.CASymbol.ToString()) && (CAv.CAExDt >= startDate && CAv.CAExDt <= endDate)));
                        }
                        else
                        {
                            displayData = displayData.Where(CAv => ((CAv.CACompanyName == caNewsFilter.CASymbol.ToString())));
                        }
                    }
                    else if (caNewsFilter.CAType.ToString() != CConstants.ALL.ToString())
                    {
                        // Reached when the symbol is ALL or "WatchList" and a purpose is given.
                        // The purpose is matched against CAPurpose, with the date range added when
                        // a date is set.
                        if (caNewsFilter.CAStartDate != CConstants.DefaultDate || caNewsFilter.CAEndDate != CConstants.DefaultDate)
                        {
                            displayData = displayData.Where(CAv => ((CAv.CAPurpose == caNewsFilter.CAType.ToString()) && (CAv.CAExDt >= startDate && CAv.CAExDt <= endDate)));
                        }
                        else
                        {
                            displayData = displayData.Where(CAv => (CAv.CAPurpose == caNewsFilter.CAType.ToString()));
                        }
                    }
                }

                // For "WatchList", rows are further limited to companies whose name appears among
                // the distinct Symbol values of the items in DpCorpaction. This is applied on top
                // of any purpose filter chosen above.
                if (caNewsFilter.CASymbol == "WatchList" && CorporateActions.refernce.DpCorpaction != null)
                {
                    if (caNewsFilter.CAStartDate != CConstants.DefaultDate || caNewsFilter.CAEndDate != CConstants.DefaultDate)
                    {
                        displayData = displayData.Where(CAv => (CAv.CAExDt >= startDate && CAv.CAExDt <= endDate));
                    }
                    var watchlistSymbol = ((IEnumerable<MarketWatchItem>)CorporateActions.refernce.DpCorpaction).AsEnumerable().Select(o => o.Symbol).Distinct().ToList();
                    // ToList runs the query chain built so far at this point, so later Contains
                    // checks use the symbol list captured here.
                    displayData = displayData.Where(newsData => watchlistSymbol.Contains(newsData.CACompanyName)).ToList();
                }

                if (displayData != null)
                {
                    if (!string.IsNullOrEmpty(columnHeader))
                    {
                        if (columnHeader.Contains(CConstants.Underscore))
                        {
                            // Drops only the last underscore so that the header matches a property
                            // name: "A_B" becomes "AB". An unmatched name makes GetProperty return
                            // null, and the sort then throws while the items are enumerated.
                            columnHeader = columnHeader.Remove(columnHeader.LastIndexOf(CConstants.Underscore), 1);
                        }
                    }

                    // 0 orders by the StrCaExDt text, not by date value. 1 and 2 sort by the
                    // named property through reflection. Any other value keeps the filtered order.
                    switch (sortOrder)
                    {
                        //Descending No Sort
                        case 0:
                            displayData = displayData.OrderByDescending(o => o.StrCaExDt);
                            break;
                        //Ascending
                        case 1:
                            displayData = displayData.OrderBy(o => o.GetType().GetProperty(columnHeader).GetValue(o, null));
                            break;
                        //Descending
                        case 2:
                            displayData = displayData.OrderByDescending(o => o.GetType().GetProperty(columnHeader).GetValue(o, null));
                            break;
                    }

                    // Where and OrderBy are deferred, so filtering and reflection-based sorting
                    // actually run in this loop, inside the try block. Their errors are therefore
                    // logged here, leaving CAViewData partly filled.
                    foreach (var ca in displayData)
                    {
                        CAFilterNews.CAViewData.Add(ca);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ex.ToString());
            }

            // Returns the deferred sequence, not the filled CAViewData. Enumerating it again
            // reruns the filters and the sort against the master list as it is at that time.
            return displayData;
        }

        #endregion

        #region SetNewsManual


         /// <summary>
         /// Only CANewsDate and CASymbol are copied into the stored filter. The query itself runs on nf
         /// as passed.
         /// </summary>
         public void ResetSetCANews(CANewsFilter nf, int order = 0, string header = null)
         {
             try
             {
                 CAFilterNews.CANewsDate = nf.CANewsDate;
                 CAFilterNews.CASymbol = nf.CASymbol;
                 IEnumerable<CorporateActionsModel> displayData = ExecuteDynamicQuery(nf, order, header);
                 // Raised only after CAViewData has been rebuilt; the null check covers the case
                 // where nothing has subscribed.
                 if (OnAddPagedCollection != null)
                 {
                     OnAddPagedCollection();
                 }
             }
             catch (Exception ex)
             {
                 GeneralEvents.Reference.LogMessage(this, ex.ToString());
             }
         }
        #endregion


        /// <summary>
        /// Static, so subscribers are shared across the process and receive a call from both
        /// ResetSetCANews and DynamicDataUpdates.
        /// </summary>
        public static Action OnAddPagedCollection;

        /// <summary>
        /// Unlike ResetSetCANews, this does not copy anything into the stored filter; it only
        /// reruns the query with nf and then tries to restore the focused row.
        /// </summary>
        public void DynamicDataUpdates(CANewsFilter nf, CorporateActionsModel selectedRow, int order = 0, string header = null)
        {
            try
            {               
                IEnumerable<CorporateActionsModel> displayData = ExecuteDynamicQuery(nf, order, header);

                if (OnAddPagedCollection != null)
                {
                    OnAddPagedCollection();
                }

                // BeginInvoke queues the search to run later on the grid's thread. Exceptions
                // thrown inside it are therefore not caught by the handler below.
                CorporateActions.refernce.gridControlCA.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (PagedCAController.Reference.PagedCollection.Count > 0)
                    {
                        if (selectedRow != null)
                        {
                            // Scans every page in order and stops at the first match according to
                            // the model's Equals. PageIndex becomes that page, and
                            // FocusedRowHandle becomes the row's position within the page. If
                            // nothing matches, both are left unchanged.
                            for (int i = 0; i < PagedCAController.Reference.PagedCollection.Count; i++)
                            {
                                for (int j = 0; j < PagedCAController.Reference.PagedCollection[i].Count; j++)
                                {
                                    if (PagedCAController.Reference.PagedCollection[i][j].Equals(selectedRow))
                                    {
                                        PagedCAController.Reference.PageIndex = i;
                                        CorporateActions.refernce.gridControlCA.View.FocusedRowHandle = j;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }));
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ex.ToString());
            }            
        } 

        #region Formula

        /// <summary>
        /// Last object read by LoadData, or the empty one created in the constructor. Save builds
        /// its own object and does not update this field.
        /// </summary>
        public NewsNEventsModel<CorporateActionsModel> getCorpactionData;
        public DateTime caNewsdate;

        #endregion
       
    }
}
