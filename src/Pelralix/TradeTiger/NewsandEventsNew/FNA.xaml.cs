/*
 * A WPF control that shows FNA news items in a paged DevExpress grid, with a scrip and interval
 * filter, a search box and a detail pane. Filter changes go through UT, which builds an
 * FNANewsFilter from the interval combo, scrip combo and search text, passes it to
 * FNAController.Reference.resetFNANews, and then updates the no-data banner. News data lives in
 * the shared FNAController.Reference.NewsListFNA, and paging state lives in
 * PagedFNAController.Reference, which is also the DataContext. The up and down buttons move the
 * focused row across page boundaries and refresh the detail pane, and feed subscriptions leave the
 * control through the OnFeedRequest event.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Documents;
	using System.Windows.Input;
	
	public partial class FNA : UserControl, INotifyPropertyChanged
	{
        /// <summary>
        /// Raises PropertyChanged with the static _refernce as sender. SetIniFileInformation also
        /// hooks this method to FNAController's onDescriptionFNA, so the controller can raise
        /// property changes on this control under names it chooses.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null reference.
            var p = this.PropertyChanged;
            if (p != null)
                p(_refernce, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by Settings_Click, which passes on the clicked element and its event args
        /// unchanged.
        /// </summary>
        public event EventHandler MWSettings;
        

        public event OnRequestHandler OnRequest;
        public static event OnDetailRequestHandler initPrimary;
        /// <summary>
        /// Raised by SubscribeFeed with true and by UnSubscribeFeed with false. The handler
        /// receives one MarketWatchItem per news item.
        /// </summary>
        public event FeedRequest OnFeedRequest;
        /// <summary>
        /// Static, so a handler attached here serves every FNA instance. Its result is stored in
        /// dpfna by ClearFNAControls and whenever "All" is chosen in the scrip combo.
        /// </summary>
        public static event OnDPSRInFNAHandler OnDPSRInFNA;



        public delegate void OnRequestHandler(Constants.RequestTranCode sender, string e);
        public delegate void OnDetailRequestHandler(string id);
        public delegate void FeedRequest(List<MarketWatchItem> lstMktItm, bool isSuscribe);
        public delegate List<MarketWatchItem> OnDPSRInFNAHandler();

        /// <summary>
        /// Set in the constructor, so it holds the most recently constructed FNA. Refernce and
        /// OnPropertyChanged both read it.
        /// </summary>
        static FNA _refernce;
        FNAModel _fnanews;

        /// <summary>
        /// Items source of cbxScrip. addFNASymbols rebuilds it in place, so the combo keeps the
        /// same list instance. A plain List gives no change notification, which is why refreshpage
        /// calls Items.Refresh after a rebuild.
        /// </summary>
        List<string> t = new List<string>() { "All" };

        public string className = "FNA";

        public ICollectionView icv;
        /// <summary>
        /// Items source of lstFNAGrouped. setDetail fills it with the last five news items for a
        /// company, and setDetailview empties it. Hyperlink_Click uses its count to choose between
        /// the info panel and pnlNoDetails.
        /// </summary>
        public ObservableCollection<FNAModel> fnaNewsModelList = new ObservableCollection<FNAModel>();

        public int visiblerowcount;
        /// <summary>
        /// Tracks the header sort that rowClick toggles. It starts as "_id" descending.
        /// </summary>
        DevExpress.Xpf.Grid.GridSortInfo sortInfo;
        public List<MarketWatchItem> dpfna;
        TodaysEvents fnaevents ;
        /// <summary>
        /// Becomes true once OnNewsLoaded has added the TodaysEvents panel, so the panel is added
        /// only once per control.
        /// </summary>
        public bool Flashfnanews;
        DevExpress.Xpf.Grid.TableViewHitInfo rowHitInfo;

        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings resolve against the
        /// paging controller. SetIniFileInformation must run after InitializeComponent because it
        /// uses named elements such as cbxScrip and grdDetail.
        /// </summary>
        public FNA()
        {
            _refernce = this;
            // grdDetail is bound to this instance. setDetailview and lnkClick_Click copy fields
            // into it instead of replacing it, so the binding stays attached.
            this.fnanews = new FNAModel();
            this.DataContext = PagedFNAController.Reference;

            InitializeComponent();
            SetIniFileInformation();

            sortInfo = new DevExpress.Xpf.Grid.GridSortInfo("_id", ListSortDirection.Descending);
            // Numeric masks with the pattern [0-9]* restrict editing and display in the code and
            // search columns to digits.
            grdFNAColumnName_Code.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { Mask = @"[0-9]*", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
            grdFNAColumnName_txtSearch.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { Mask = @"[0-9]*", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
          
        }
      
        /// <summary>
        /// Loads the controller data and subscribes to its description event. It then sorts the
        /// default collection view of NewsListFNA by PublishedDate, newest first. The default view
        /// is shared by every control bound to that collection, so this sort applies to all of
        /// them.
        /// </summary>
        void SetIniFileInformation()
        {
            FNAController.Reference.LoadData();
            // The controller is a shared singleton, so each FNA instance that is constructed adds
            // one more handler.
            FNAController.Reference.onDescriptionFNA += new FNAController.onDescriptionChangedFNA(OnPropertyChanged);

            icv = CollectionViewSource.GetDefaultView(FNAController.Reference.NewsListFNA);
            icv.SortDescriptions.Add(new SortDescription("PublishedDate", ListSortDirection.Descending));

            // Before addFNASymbols runs, the scrip combo holds only "All", and it is selected.
            this.cbxScrip.ItemsSource = t;
            this.cbxScrip.SelectedIndex = 0;
            this.cbxFNAInterval.SelectedIndex = 0;
            this.lstFNAGrouped.ItemsSource = fnaNewsModelList;
            this.grdDetail.DataContext = this.fnanews;

            visiblerowcount = 0;

            this.Flashfnanews = false;
        }

        public static FNA Refernce
        {
            get
            {
              return  _refernce;
            }
        }

        public FNAModel fnanews
        {
            get { return _fnanews; }
            set { _fnanews = value; }
        }

       
        #region Realtime request 





    #endregion

    #region public calls from FNAController




    /// <summary>
    /// Rebuilds the scrip list as "All", "Today's Manual" and then the distinct company codes in
    /// sorted order. When dt differs from CConstants.DefaultDate, only items published at or after
    /// dt count. For example, codes B, A and B give All, Today's Manual, A, B. The selection
    /// handlers rely on indices 0 and 1 being these two fixed entries.
    /// </summary>
    public void addFNASymbols(DateTime dt = new DateTime())
    {
        IEnumerable<string> fnaSymbols = null;
        IEnumerable<FNAModel> d = FNAController.Reference.NewsListFNA;
        if (dt != CConstants.DefaultDate)
        {
            fnaSymbols = d.Where(x => x.PublishedDate >= dt).Select(x => x.CompanyCode).Distinct().OrderBy(x => x);
        }
        else
        {
            fnaSymbols = d.Select(x => x.CompanyCode).Distinct().OrderBy(x => x);
        }

        this.t.Clear();
        this.t.Insert(0, "All");
        this.t.Insert(1, "Today's Manual");
        // The query is deferred, so it runs against NewsListFNA here, both for Count and for the
        // loop.
        if (fnaSymbols != null) if (fnaSymbols.Count() > 0) { foreach (var item in fnaSymbols) { this.t.Add(item); } }
    }

    /// <summary>
    /// Reapplies the user settings through the controller, and re-runs the current filter only when
    /// the paged collection already has pages.
    /// </summary>
    public void ApplyFNASettings()
    {

        try
        {
            FNAController.Reference.ApplyFNAUserSettings();
            if (PagedFNAController.Reference.PagedCollection.Count > 0)
            {
                UT(null, 0);
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// For p = 12 the header becomes "FNA Count#(12)". setDetailview builds the detail title by
    /// replacing "FNA Count", so that prefix must stay unchanged.
    /// </summary>
    public void setHeaderCount(int p)
    {
        this.grdFNAColumnTagName.Header = "FNA Count" + ("#(" + p + ")");
    }
    void refreshpage()
    {
        this.cbxScrip.Items.Refresh();
    }



    public void UnSubscribeFeed(IList<FNAModel> items)
    {
        // Symbol is filled from ScripCode, the same as ScripCode itself.
        List<MarketWatchItem> lstMktItm = items.Select(x => new MarketWatchItem { Exchange = x.Exchange, ScripCode = x.ScripCode, Symbol = x.ScripCode }).ToList();
        // Nothing is raised when the list is empty or when no handler is attached. SubscribeFeed
        // follows the same rule.
        if (lstMktItm.Count() > 0 && OnFeedRequest != null)
        {
            OnFeedRequest(lstMktItm, false);
        }
    }

    public void SubscribeFeed(IList<FNAModel> newsItems)
    {
        List<MarketWatchItem> lstMktItm = newsItems.Select(x => new MarketWatchItem { Exchange = x.Exchange, ScripCode = x.ScripCode, Symbol = x.ScripCode }).ToList();
        if (lstMktItm.Count() > 0 && OnFeedRequest != null)
        {
            OnFeedRequest(lstMktItm, true);
        }
    }

    /// <summary>
    /// Resets the interval and scrip combos to their first entries and clears the search text. It
    /// closes the detail pane if it is showing and refreshes dpfna from the static handler. Any
    /// exception is reported through GeneralEvents.
    /// </summary>
    public void ClearFNAControls()
    {
        try
        {
            this.cbxFNAInterval.SelectedIndex = 0;
            this.cbxScrip.SelectedIndex = 0;
            this.txtSearch.Text = null;
            if (this.grdDetail.IsVisible)
            {
                CloseDetailView();
            }
            if (OnDPSRInFNA != null)
            {
                dpfna = OnDPSRInFNA();
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }
    #endregion

    #region control events

    /// <summary>
    /// Returns the start of the chosen window. For today, the current hour count is subtracted, so
    /// at 14:35 the result is 00:35 today, with minutes and seconds kept. For twoDay and sevenDay,
    /// the result is now minus one hour minus two or seven days. Any other value returns
    /// default(DateTime).
    /// </summary>
    DateTime GetDateFromInterval(FNAInterval interval)
    {
        DateTime dtFrom = default(DateTime);
        switch (interval)
        {
            case FNAInterval.today:
                dtFrom = DateTime.Now.AddHours(-DateTime.Now.Hour);
                break;
            case FNAInterval.twoDay:
                dtFrom = DateTime.Now.AddHours(-1).AddDays(-2);
                break;
            case FNAInterval.sevenDay:
                dtFrom = DateTime.Now.AddHours(-1).AddDays(-7);
                break;
        }
        return dtFrom;
    }

    /// <summary>
    /// Rebuilds the scrip list for the new window and refreshes the combo. If a symbol entry (index
    /// 2 or higher) is selected, it calls Atomic(true) again. It then re-runs the filter and
    /// refreshes the grid.
    /// </summary>
    void cbxFNAInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        try
        {
            
            if (this.cbxFNAInterval.SelectedIndex != -1)
            {
                addFNASymbols(GetDateFromInterval((FNAInterval)this.cbxFNAInterval.SelectedItem));
                refreshpage();
                if (this.cbxScrip.SelectedIndex != 0 && this.cbxScrip.SelectedIndex != 1)
                {
                    FNAController.Reference.Atomic(true);
                }
                UT(null, 0);

                this.grdFNAView.RefreshData();
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// Despite its name, this method only manages the no-data banner. If rows are visible, it
    /// focuses the first row and hides the banner. If pages exist, it hides the banner. Otherwise
    /// it closes the detail pane and shows the banner.
    /// </summary>
    private void hideAllButtons()
    {
        if (this.grdFNA.VisibleRowCount > 0)
        {
            this.grdFNA.View.FocusedRowHandle = 0;
            this.tblNoData.Visibility = Visibility.Collapsed;
            return;
        }
        if (PagedFNAController.Reference.PagedCollection.Count > 0)
        {
            this.tblNoData.Visibility = Visibility.Collapsed;
            return;
        }
        if (this.grdDetail.IsVisible)
        {
            CloseDetailView();
        }
        this.tblNoData.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// span replaces the combo selection as the symbol when it is given. value is the sort flag (0
    /// none, 1 ascending, 2 descending, as set by rowClick), and currenttrigger is the sorted field
    /// name. After the reset, the controller is told the start date, and the banner is updated.
    /// </summary>
    void UT(string span = null, int value = 0, string currenttrigger = null)
    {
        DateTime dtFrom;
        var text = string.Empty;

        if (this.cbxFNAInterval.SelectedIndex != -1)
        {
               dtFrom = GetDateFromInterval((FNAInterval)this.cbxFNAInterval.SelectedItem);
        }
        else
        {
            dtFrom = CConstants.DefaultDate;
        }
        // Forcing index 0 when nothing is selected keeps SelectedItem non-null for the ToString
        // call below, as long as the combo has items.
        if (this.cbxScrip.SelectedIndex == -1)
        {
            this.cbxScrip.SelectedIndex = 0;
        }

        text = (string.IsNullOrEmpty(span) ? this.cbxScrip.SelectedItem.ToString() : span);
        string text2 = txtSearch.Text;
        FNANewsFilter fil = new FNANewsFilter
        {
            NewsDate = dtFrom,
            Symbol = text,
            HeadLines = text2,
           
        };
        FNAController.Reference.resetFNANews(fil, value,currenttrigger);

        FNAController.Reference.SetDatafromwhichdate(dtFrom);
        hideAllButtons();
        
    }

   

    /// <summary>
    /// Atomic(true) is used for a company symbol (index 2 or higher). Atomic(false) is used for
    /// "All", "Today's Manual" or no selection. Choosing "All" also refreshes dpfna before the
    /// filter is re-run.
    /// </summary>
    void cbxScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        try
        {
            if (this.cbxScrip.SelectedIndex != 0 && this.cbxScrip.SelectedIndex != 1 && this.cbxScrip.SelectedIndex != -1)
            {
                FNAController.Reference.Atomic(true);
            }
            else
                FNAController.Reference.Atomic(false);
            if (this.cbxScrip.SelectedValue == "All" && FNA.OnDPSRInFNA != null)
            {

                dpfna = OnDPSRInFNA();

            }
            UT();
            this.grdFNAView.RefreshData();
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }



    /// <summary>
    /// A single click re-runs the filter, passing the current selection explicitly as span, with
    /// Atomic(false). If nothing is selected, SelectedValue.ToString throws, and the exception is
    /// reported through GeneralEvents.
    /// </summary>
    void tblScripCount_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        try
        {
            if (e.ClickCount == 1)
            {

             string span = this.cbxScrip.SelectedValue.ToString();

             FNAController.Reference.Atomic(false);

             UT(span);  
              
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// Opens the detail pane: the grid column shrinks to Auto, the detail column takes the
    /// remaining star width, and the splitter appears. Hiding grdFNAColumnTagName also works as the
    /// "detail open" flag that grdFNAView_FocusedRowChanged checks.
    /// </summary>
    void PART_Editor_MouseDown(object sender, MouseButtonEventArgs e)
    {
        try
        {
            this.grdFNAColumnTagName.Visible = false;
            this.colGrid.Width = GridLength.Auto;
            this.colDetail.Width = new GridLength(1, GridUnitType.Star);
            this.splitterDetail.Visibility = Visibility.Visible;
            setDetailview();
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// Copies the focused row into the bound fnanews. Description comes from
    /// CConstants.Description, not from the row. Even when no row is focused, data is still passed
    /// as null to SelectedFNANews and getfnadetailsByids.
    /// </summary>
    void setDetailview()
    {
        FNAModel data = this.grdFNA.GetRow(this.grdFNA.View.FocusedRowHandle) as FNAModel;
        if (data != null)
        {
            this.fnanews.CompanyName = data.CompanyName;
            this.fnanews.HeadLines = data.HeadLines;
            this.fnanews.NewsCategory = data.NewsCategory;
            this.fnanews.PublishedDate = data.PublishedDate;
            this.fnanews.EventDate = data.EventDate;
            this.fnanews.Details = data.Details;
            this.fnanews.Description = CConstants.Description;
            this.fnanews.CompanyCode = data.CompanyCode;
        }
        PagedFNAController.Reference.SelectedFNANews = data;
        FNAController.Reference.getfnadetailsByids("", data);
        this.grdFNA.RefreshData();
        this.tblDetailHeader.Text = this.grdFNAColumnTagName.Header.ToString().Replace("FNA Count", "FNA Details");
        // Clears the previous company's last-five list so stale entries do not show beside the new
        // row.
        this.fnaNewsModelList.Clear();
        this.pnlNoDetails.Visibility = Visibility.Collapsed;
        this.grdDetail.Visibility = Visibility.Visible;
        this.grdDetail.UpdateLayout();
    }

    /// <summary>
    /// Only this path collapses the splitter. CloseDetailView, when called from the filter paths,
    /// leaves it as it was.
    /// </summary>
    void CrossButton_Click(object sender, RoutedEventArgs e)
    {
        CloseDetailView();
        this.splitterDetail.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Restores the grid to full width and shows the count column again. That also stops
    /// grdFNAView_FocusedRowChanged from refreshing the detail.
    /// </summary>
    void CloseDetailView()
    {
        this.colDetail.Width = new GridLength(0);
        this.grdFNAColumnTagName.Visible = true;
        this.colGrid.Width = new GridLength(1, GridUnitType.Star);
        this.grdDetail.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Toggles the info panel, then loads the last five news items for the selected row. When
    /// results exist, the panel is forced visible, so a collapse stays in effect only when no row
    /// is selected or the lookup finds nothing. In the second case, pnlNoDetails is shown.
    /// </summary>
    void Hyperlink_Click(object sender, RoutedEventArgs e)
    {
        if (this.fnaInfoPanel.Visibility == System.Windows.Visibility.Visible)
        {
            this.fnaInfoPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.pnlNoDetails.Visibility = Visibility.Collapsed;
        }
        else
        {
            this.fnaInfoPanel.Visibility = System.Windows.Visibility.Visible;
        }
        FNAModel current = getCurrentRow();
        if (current != null)
        {
            setDetail(current);
            
            if (fnaNewsModelList.Count > 0)
            {
                this.fnaInfoPanel.Visibility = System.Windows.Visibility.Visible;
                this.pnlNoDetails.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.pnlNoDetails.Visibility = Visibility.Visible;

            }
        }
    }
    void setDetail(FNAModel current)
    {
            this.fnaNewsModelList.Clear();
            FNAController.Reference.GetLastFiveNews(this.fnaNewsModelList, current.CompanyCode, current.PublishedDate);
    }
    /// <summary>
    /// Returns the first selected row, or null when nothing is selected.
    /// </summary>
    private FNAModel getCurrentRow()
        {
            FNAModel fna = null;

            if (this.grdFNAView.SelectedRows.Count > 0)
            {
                fna = this.grdFNAView.SelectedRows[0] as FNAModel;
            }
            return fna;
        }

    /// <summary>
    /// Up is disabled only on row 0 of page 0. Down is disabled when there is a single item in
    /// total, when there are no pages, or on the last row of the last page. For example, with 3
    /// pages and 4 items on the last page, lastRow is 3, and focusing row 3 of page index 2
    /// disables Down. If the last page holds one item, lastRow is 0, and Down stays enabled there.
    /// </summary>
    void UpdateNavigationButtons()
    {
        try
        {
            // A negative PageIndex is treated as page 0.
            int currentPage = PagedFNAController.Reference.PageIndex >= 0 ? PagedFNAController.Reference.PageIndex : 0;
            int focusedRow = this.grdFNA.View.FocusedRowHandle;
            if (currentPage == 0 && focusedRow == 0)
            {
                this.imgUpgrade.IsEnabled = false;
            }
            else
            {
                this.imgUpgrade.IsEnabled = true;
            }
            if (PagedFNAController.Reference.PagedCollection.Count > 0)
            {
                int lastRow = PagedFNAController.Reference.PagedCollection[PagedFNAController.Reference.PagedCollection.Count - 1].Count - 1;
                int totalPages = PagedFNAController.Reference.PagedCollection.Count;
                if (PagedFNAController.Reference.PagedCollection.Count == 1 && PagedFNAController.Reference.PagedCollection[0].Count == 1)
                {
                    this.imgDowngrade.IsEnabled = false;
                }
                else if (currentPage == totalPages - 1 && focusedRow == lastRow && lastRow != 0)
                {
                    this.imgDowngrade.IsEnabled = false;
                }
                else
                {
                    this.imgDowngrade.IsEnabled = true;
                }
            }
            if (PagedFNAController.Reference.PagedCollection.Count == 0)
            {
                this.imgDowngrade.IsEnabled = false;
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// The detail is refreshed only while the pane is open, which is signalled by the hidden count
    /// column.
    /// </summary>
    void grdFNAView_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
    {
        UpdateNavigationButtons();
        if (!this.grdFNAColumnTagName.Visible)
        {
            setDetailview();
        }
    }

    /// <summary>
    /// Inside a page, it moves to the previous row. On row 0, it steps PageIndex back one and
    /// focuses the last row of that page. UpdateNavigationButtons disables this button on row 0 of
    /// page 0.
    /// </summary>
    void imgUpgrade_MouseUp_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            if (PagedFNAController.Reference.PagedCollection.Count > 0)
            {
                if (PagedFNAController.Reference.PageIndex < 0)
                {
                    PagedFNAController.Reference.PageIndex = 0;
                }
                if (PagedFNAController.Reference.PageIndex < PagedFNAController.Reference.PagedCollection.Count)
                {
                    var index = this.grdFNAView.FocusedRowHandle;
                    if (index < 0)
                    {
                        return;
                    }
                    if (index < PagedFNAController.Reference.PagedCollection[PagedFNAController.Reference.PageIndex].Count && index != 0)
                    {
                        this.grdFNAView.MovePrevRow();
                    }
                    else
                    {

                        PagedFNAController.Reference.PageIndex = PagedFNAController.Reference.PageIndex - 1;
                        this.grdFNAView.MovePrevRow();
                        int currentpage = PagedFNAController.Reference.PageIndex;
                        int count1 = PagedFNAController.Reference.PagedCollection[currentpage].Count;
                        this.grdFNAView.FocusedRowHandle = (count1 - 1);
                    }
                    setDetailview();
                }
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }
    /// <summary>
    /// Inside a page, it moves to the next row. On the last row of a page that has a following
    /// page, it advances PageIndex, refreshes the grid and focuses row 0. On the last row of the
    /// last page, nothing moves, but the detail is still refreshed.
    /// </summary>
    void imgDowngrade_MouseUp_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            if (PagedFNAController.Reference.PagedCollection.Count > 0)
            {
                if (PagedFNAController.Reference.PageIndex < 0)
                {
                    PagedFNAController.Reference.PageIndex = 0;
                }
                if (PagedFNAController.Reference.PageIndex < PagedFNAController.Reference.PagedCollection.Count)
                {
                    var index = this.grdFNAView.FocusedRowHandle;
                    if (index < 0)
                    {
                        return;
                    }
                    if (index < PagedFNAController.Reference.PagedCollection[PagedFNAController.Reference.PageIndex].Count
                        && index != PagedFNAController.Reference.PagedCollection[PagedFNAController.Reference.PageIndex].Count - 1)
                    {
                        this.grdFNAView.MoveNextRow();
                    }
                    else
                    {
                        if (PagedFNAController.Reference.PageIndex < PagedFNAController.Reference.PagedCollection.Count - 1)
                        {
                            int setpageint = PagedFNAController.Reference.PageIndex;
                            PagedFNAController.Reference.PageIndex = ++setpageint;
                            this.grdFNAView.RefreshData();
                            this.grdFNAView.FocusedRowHandle = 0;
                        }
                    }
                    setDetailview();
                }
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }

    }
    #endregion

    /// <summary>
    /// Does nothing while a grid filter string is set and enabled. Clicking the field that is
    /// currently ascending switches it to descending with flag 2. Any other click sorts that field
    /// ascending with flag 1. For example, starting from "_id" descending, clicking "_id" gives
    /// ascending (1), and clicking it again gives descending (2).
    /// </summary>
    private void rowClick(DevExpress.Xpf.Grid.GridColumn column)
    {
        try {
            int flag = 0;
            if (column != null)
            {
                if (!string.IsNullOrEmpty(this.grdFNA.FilterString))
                {
                    if (this.grdFNA.IsFilterEnabled)
                    {
                        return;
                    }
                }
                if (sortInfo.FieldName.Equals(column.FieldName) && sortInfo.SortOrder == ListSortDirection.Ascending)
                {
                    sortInfo.SortOrder = ListSortDirection.Descending;
                    flag = 2;
                }
                else {
                    sortInfo.SortOrder = ListSortDirection.Ascending;
                    sortInfo.FieldName = column.FieldName;
                    flag = 1;
                }
                UT(null, flag, sortInfo.FieldName.ToString());
               
            }
         
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }


    }
    void addLog(Exception exc, string currentTrigger)
        {
            try
            {
                GeneralEvents.Reference.OnException(this, exc.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, ex.ToString());
            }
    }
    /// <summary>
    /// Header sorting is triggered here only for a left-button release on a Button element that
    /// lies inside a column header, and only while the grid has visible rows.
    /// </summary>
    void grdFNAView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        try
        {
            if (e.ChangedButton == MouseButton.Left) {
                if (this.grdFNA.VisibleRowCount <= 0) {
                    return;
                }
                if (e.OriginalSource is System.Windows.Controls.Button) {

                    rowHitInfo = grdFNAView.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject);

                    if (rowHitInfo.InColumnHeader) {
                        rowClick(rowHitInfo.Column);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }
    /// <summary>
    /// Re-runs the filter on every change of the search text, with no sort flag.
    /// </summary>
    private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
    {
        try
        {
            UT(null, 0);
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }
    void Settings_Click(object sender, RoutedEventArgs e)
    {
        if (this.MWSettings != null)
        {
            this.MWSettings(sender, e);
        }
    }

    /// <summary>
    /// Hides each column-menu entry whose caption contains one of the listed phrases. The string
    /// Contains match is case-sensitive.
    /// </summary>
    private void grdFNAView_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
    {
        try
        {
            if (e.MenuType == DevExpress.Xpf.Grid.GridMenuType.Column)
            {
                for (int i = 0; i < e.Customizations.Count; i++)
                {
                    if ((e.Customizations[i].Caption.Contains("Series Title") ||
                        (e.Customizations[i].Caption.Contains("Footer"))    ||
                        (e.Customizations[i].Caption.Contains("Column Chooser")) ||
                        (e.Customizations[i].Caption.Contains("Auto Filter Row")) ||
                        (e.Customizations[i].Caption.Contains("Filter Editor")) ||
                        (e.Customizations[i].Caption.Contains("Total Summary")) ||
                        (e.Customizations[i].Caption.Contains("Close")) ||
                        (e.Customizations[i].Caption.Contains("Search Panel"))))
                    {
                        e.Customizations[i].Visible = false;
                    }


                }
            }
        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }

    }

    private void lnkClick_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The hyperlink's Tag holds the FNA type. The company code comes from the first
            // selected row, and an empty selection throws, which is reported below.
            string FNAType = (string)((Hyperlink)e.OriginalSource).Tag;
            string ISIN = ((FNAModel)this.grdFNAView.SelectedRows[0]).CompanyCode.ToString();
            // Picks the first news item in NewsListFNA with the same FNA type and company code. A
            // null result is still passed to SelectedFNANews and getfnadetailsByids.
            FNAModel selectedFNAModel = FNAController.Reference.NewsListFNA.FirstOrDefault<FNAModel>(p => (p.FNAType == FNAType && p.CompanyCode == ISIN));
            PagedFNAController.Reference.SelectedFNANews = selectedFNAModel;
            if (selectedFNAModel != null)
            {
                this.fnanews.CompanyName = selectedFNAModel.CompanyName;
                this.fnanews.HeadLines = selectedFNAModel.HeadLines;
                this.fnanews.NewsCategory = selectedFNAModel.NewsCategory;
                this.fnanews.PublishedDate = selectedFNAModel.PublishedDate;
                this.fnanews.EventDate = selectedFNAModel.EventDate;
                this.fnanews.Details = selectedFNAModel.Details;
                this.fnanews.Description = CConstants.Description;
            }
            FNAController.Reference.getfnadetailsByids("", selectedFNAModel);

        }
        catch (Exception ex)
        {
            GeneralEvents.Reference.OnException(this, ex.ToString());
        }
    }

    /// <summary>
    /// Subscribes the feed for the items of sourcesBehavior, cast to IList&lt;FNAModel&gt;, when
    /// the grid has a source, and then updates the banner. The TodaysEvents panel is created and
    /// added only on the first call, guarded by Flashfnanews.
    /// </summary>
    void OnNewsLoaded()
    {
        if (this.grdFNA.ItemsSource != null)
        {
            FNA.Refernce.SubscribeFeed((IList<FNAModel>)this.sourcesBehavior.Items);
        }
        hideAllButtons();
        if (!Flashfnanews)
        {
            fnaevents = new TodaysEvents();
            this.grdTodaysEvents.Children.Add(fnaevents);
            Flashfnanews = true;
        }
    }
}
}
