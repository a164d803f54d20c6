namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Windows.Threading;

    /// <summary>
    /// View model for the stock dashboard grid, with view-type and text-search filtering over one
    /// collection view.
    /// </summary>
    public class Stock360VM : Notifier
    {
        private ICollectionView stockViews;
        private List<string> conditionalCompanyID;
        private ObservableCollection<string> cmbViewType;
        private string searchStock;
        private int selectedDataViewIndex;

        public int PrevSelectedCondition;

        public Stock360VM()
        {
            conditionalCompanyID = new List<string>();
            // Positions match selectedDataViewIndex: 0 is all stocks, 1 is contenders, 2 is 52
            // week.
            cmbViewType = new ObservableCollection<string> { "All Stock View", "Contenders", "52 week" };
            selectedDataViewIndex = 0;
            StockConnection.Reference.OnStockViewDeltaCalculation += new OnStockViewDeltaCalculation(OnStockViewCalculation);
            StockViewCoreData.OnLoadForSearch += new OnLoadForSearchHandler(StockViewCoreData_OnLoadSearch);
            StockViews = new ListCollectionView(TradeTigerDB.Refernce.GetAllStockViewDashBoard());
            StockViews.Filter = FilterPredicate;
            // Stocks that have a quote sort first.
            StockViews.SortDescriptions.Add(new SortDescription() { PropertyName = Constants.HasReuterQuote, Direction = ListSortDirection.Descending });
            // This list is loaded here, but the filter below does not read it.
            conditionalCompanyID = TradeTigerDB.Refernce.GetBoardCompanyByVolumeSpurt();
        }

        /// <summary>
        /// Gets the View Type.
        /// </summary>
        /// <value>
        /// The View Type.
        /// </value>
        public ObservableCollection<string> CmbViewType
        {
            get
            {
                return cmbViewType;
            }
        }

        /// <summary>
        /// Gets or sets the stocks.
        /// </summary>
        /// <value>
        /// The stocks.
        /// </value>
        public ICollectionView StockViews
        {
            get
            {
                return stockViews;
            }
            set
            {
                stockViews = value;
                // Notifies "Stock360Views", a name that differs from this property's name.
                NotifyPropertyChanged("Stock360Views");
            }
        }

        /// <summary>
        /// Gets or sets the selected data view index.
        /// </summary>
        /// <value>
        /// The selected data view index.
        /// </value>
        public int SelectedDataViewIndex
        {
            get
            {
                return selectedDataViewIndex;
            }
            set
            {
                selectedDataViewIndex = value;

                try
                {
                    // Changing the view type clears the search so the view filter applies on its
                    // own.
                    searchStock = string.Empty;
                    Filter();
                    NotifyPropertyChanged("SearchStock");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Gets or sets the search stock.
        /// </summary>
        /// <value>
        /// The search stock.
        /// </value>
        public string SearchStock
        {
            get
            {
                return searchStock;
            }
            set
            {
                searchStock = value;
                // Reassigning Filter makes the view run the predicate again with the new search
                // text.
                Filter();
                NotifyPropertyChanged("SearchStock");
            }
        }

        /// <summary>
        /// Stocks the view core data_ on load search.
        /// </summary>
        public void StockViewCoreData_OnLoadSearch()
        {
            try
            {
                Utility.WPFParent.Dispatcher.InvokeAsync(new Action(() => SearchStock = ""));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        #region *** Methods ***
        /// <summary>
        /// Filters this instance.
        /// </summary>
        private void Filter()
        {
            try
            {
                // The same predicate is assigned again, and that assignment is what re-filters the
                // collection.
                StockViews.Filter = FilterPredicate;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Filters the predicate.
        /// </summary>
        /// <param name="item">The item.</param>
        private bool FilterPredicate(object item)
        {
            try
            {
                StockViewDashBoard rcmdr = item as StockViewDashBoard;
                // Search text takes precedence over the view type. An empty search applies the
                // view filter: index 1 keeps stocks ranked 10 or lower, index 2 keeps 52-week
                // stocks, and index 0 keeps everything.
                if (String.IsNullOrEmpty(searchStock))
                {
                    if (selectedDataViewIndex == 1)
                    {
                        return rcmdr != null && !(rcmdr.Ranking > 10);
                    }
                    else if (selectedDataViewIndex == 2)
                    {
                        return rcmdr != null && (rcmdr.IsWeek52);
                    }
                    return true;
                }

                // Case-sensitive substring match on the company name or the LTP text; a null
                // company name throws and the item is hidden.
                return (rcmdr != null && (rcmdr.CompanyName.Contains(searchStock) || rcmdr.ReaderQuoteLTP.ToString().Contains(searchStock)));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage("FilterPredicate", ex.ToString());
            }
            return false;
        }
        #endregion *** Methods ***

        #region *** Real Time Events ***
        /// <summary>
        /// Called when [stock view calculation].
        /// </summary>
        private void OnStockViewCalculation()
        {
            // Live delta updates arrive off the UI thread, so the refresh is marshalled to the
            // dispatcher.
            var temp = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() => 
                {
                    StockViews.Refresh();
                }));
        }
        #endregion *** Real Time Events ***
    }
}
