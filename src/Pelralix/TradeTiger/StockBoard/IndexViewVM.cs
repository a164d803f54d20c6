/*
 * Keeps the list of index tabs and the selected index and view name in step with TradeTigerDB, and
 * exposes the matching IndexView records for binding. The constructor loads the tabs and hooks two
 * events. IndexView's display update runs UpdateIndexDisplayData, which reconciles the tabs with
 * the active index list. Each UDPEngine company tick runs OnCompanyDataRecieved, which copies
 * prices into the shared display record. Choosing a tab through SelectedIndexName clears the view
 * name, lets Refresh pick a valid one and moves the index feed subscription to the new index ID.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;

    public sealed class IndexViewVM : Notifier
    {
        /// <summary>
        /// Set by the constructor, so it holds the most recently constructed instance.
        /// </summary>
        public static IndexViewVM Reference = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexViewVM"/> class.
        /// </summary>
        public IndexViewVM()
        {
            // UpdateIndexDisplayData reads TabIndexName, so the collection is filled before its
            // handler is attached.
            TabIndexName = new ObservableCollection<IndexCodeName>(TradeTigerDB.Refernce.GetIndexByActiveIndexesType());
            Reference = this;
            // Both handlers are attached through the type names, so those events keep this
            // instance reachable for as long as they hold the handlers.
            UDPEngine.OnCompanyDataRecieved += new OnRefreshCompanyDataHandler(OnCompanyDataRecieved);
            IndexView.OnUpdateIndexDisplayData += new OnUpdateIndexDisplayDataHandler(UpdateIndexDisplayData);
        }

        /// <summary>
        /// Updates the index display.
        /// </summary>
        internal void UpdateIndexDisplayData()
        {
            try
            {
                // Outside index-view mode the call does nothing.
                if (TradeTigerDB.Refernce.StockViewType == eStockViewFeed.IndexView)
                {
                    ObservableCollection<IndexCodeName> indexList = new ObservableCollection<IndexCodeName>(TradeTigerDB.Refernce.GetIndexByActiveIndexesType());
                    // Tabs are changed only when the count or the set of IDs differs; the same IDs
                    // in another order leave TabIndexName untouched.
                    if (IsRefreshNeccessary(indexList))
                    {
                        // A shrinking list only removes tabs, and any other change only appends
                        // missing ones. Example: tabs {1,2,3} and new list {1,2} remove tab 3,
                        // while tabs {1,2} and new list {2,3} add 3 and keep 1, giving {1,2,3}.
                        if (TabIndexName.Count() > indexList.Count())
                        {
                            // ToList takes a snapshot, so the queued removals never change the
                            // collection being enumerated here.
                            foreach (var indexViewName in TabIndexName.ToList())
                            {
                                if (!indexList.Any(p => p.DataProviderIndexID == indexViewName.DataProviderIndexID))
                                {
                                    // Each removal is queued on the UI dispatcher with InvokeAsync
                                    // rather than done inline.
                                    Utility.WPFParent.Dispatcher.InvokeAsync(new Action(() =>
                                        {
                                            bool remoceIndex = TabIndexName.Remove(indexViewName);
                                        })
                                    );
                                }
                            }
                        }
                        else
                        {
                            IEnumerator<IndexCodeName> enumerator = indexList.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                var IndexViewName = enumerator.Current;
                                if (!TabIndexName.Any(p => p.DataProviderIndexID == IndexViewName.DataProviderIndexID))
                                {
                                    // Unlike removals, additions are made directly on the calling
                                    // thread.
                                    TabIndexName.Add(IndexViewName);
                                }
                            }
                        }
                    }
                    // With no tabs, the index ID is reset to 0 and the intraday setter raises a
                    // change notification with a null value.
                    if (TabIndexName.Count == 0)
                    {
                        TradeTigerDB.Refernce.StockViewIndexID = 0;
                        ActiveIntradayIndexView = null;
                    }
                    else
                    {
                        // Only a missing selection is filled in; going through the setter also
                        // sets the view name and the feed subscription for that first tab.
                        if (selectedIndexName == null)
                        {
                            SelectedIndexName = tabIndexName[0];
                        }
                    }
                    // Refresh runs on every pass in index-view mode, even when the tab list did
                    // not change.
                    Refresh();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so they do not reach the code raising the
                // display update event.
                GeneralEvents.Reference.PublishLogMessage("UpdateIndexDisplay", ex);
            }
        }


        #region *** Client Property ***
        /// <summary>
        /// Replacing the whole collection raises TabIndexName, while adding or removing tabs relies
        /// on ObservableCollection's own notifications.
        /// </summary>
        public ObservableCollection<IndexCodeName> TabIndexName
        {
            get
            {
                return tabIndexName;
            }
            set
            {
                tabIndexName = value;
                NotifyPropertyChanged("TabIndexName");
            }
        }

        /// <summary>
        /// Gets or sets the selected index name.
        /// </summary>
        /// <value>The selected index name.</value>
        public IndexCodeName SelectedIndexName
        {
            get
            {
                return selectedIndexName;
            }
            // Setting null selects the first tab when there is one; with no tabs the selection
            // stays null and the subscription step below is skipped.
            set
            {
                selectedIndexName = value;
                if (selectedIndexName == null)
                {
                    if (tabIndexName.Count > 0)
                    {
                        selectedIndexName = tabIndexName[0];
                    }
                }
                // A null view name is not in any view name list, so Refresh replaces it with the
                // first view name of the new index, or leaves it null when there are none.
                SelectedIndexView = null;

                Refresh();

                if (selectedIndexName != null)
                {
                    // The feed is moved only when the index ID actually changes; reselecting the
                    // same index leaves the subscription alone.
                    if (TradeTigerDB.Refernce.StockViewIndexID != selectedIndexName.DataProviderIndexID)
                    {
                        // Unsubscribe runs while StockViewIndexID still holds the old ID and
                        // subscribe runs after it holds the new one, followed by a request for the
                        // index view data.
                        TradeTigerDB.Refernce.SubscribeIndexValueRequest(eStockViewFeed.IndexView, false);
                        TradeTigerDB.Refernce.StockViewIndexID = selectedIndexName.DataProviderIndexID;
                        TradeTigerDB.Refernce.SubscribeIndexValueRequest(eStockViewFeed.IndexView, true);
                        TradeTigerDB.Refernce.SendRequestMessage(Constants.TradeRequestTranCode.IndexViewExchange, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index view.
        /// </summary>
        /// <value>
        /// The selected index view.
        /// </value>
        #region ChangeINIndices
        public string SelectedIndexView
        {
            get
            {
                return selectedIndexView;
            }
            set
            {
                // No check against IndexViewNames happens here; Refresh is what replaces a name
                // the selected index does not have.
                selectedIndexView = value;
                NotifyPropertyChanged("SelectedIndexView");
                NotifyPropertyChanged("IndexValue");
            }
        }
        #endregion ChangeINIndices

        /// <summary>
        /// Gets or sets the index view names.
        /// </summary>
        /// <value>The index view names.</value>
        public IList<string> IndexViewNames
        {
            get
            {
                // Returns null rather than an empty list when no index is selected.
                if (selectedIndexName == null)
                {
                    return null;
                }
                else
                {
                    return TradeTigerDB.Refernce.GetIndexViewNames(selectedIndexName.DataProviderIndexID);
                }
            }
        }

        /// <summary>
        /// Indexes the view name selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        public void IndexViewNameSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled stops this routed SelectionChanged event from bubbling to
            // enclosing controls.
            e.Handled = true;
            ComboBox owner = sender as ComboBox;
            if (owner != null)
            {
                // When the combo box has lost its selection, the first item becomes the view name
                // and is written back to the combo box; with no items the current name is written
                // back unchanged.
                if (owner.SelectedItem == null)
                {
                    if (owner.Items.Count > 0)
                    {
                        SelectedIndexView = owner.Items[0].ToString();
                    }
                    owner.SelectedItem = SelectedIndexView;
                }
                else
                {
                    SelectedIndexView = owner.SelectedItem.ToString();
                }
                NotifyPropertyChanged("IndexValue");
            }
        }




        /// <summary>
        /// Gets the selected index value.
        /// </summary>
        /// <value>
        /// The index value.
        /// </value>
        public IndexView ActiveIndexView
        {
            get
            {
                // Both a selected index and a non-empty view name are needed before TradeTigerDB
                // is asked.
                if (selectedIndexName == null || String.IsNullOrEmpty(selectedIndexView))
                {
                    return null;
                }
                return TradeTigerDB.Refernce.GetSelectedIndexView(selectedIndexName.DataProviderIndexID, selectedIndexView);
            }
        }

        public IndexView ActiveIntradayIndexView
        {
            get
            {
                if (selectedIndexName == null)
                {
                    return null;
                }
                // The getter re-fetches the Intraday view on every read and overwrites the backing
                // field, so a value assigned through the setter lasts only until the next read
                // with an index selected.
                activeIndexViewIntraday = TradeTigerDB.Refernce.GetSelectedIndexView(selectedIndexName.DataProviderIndexID, "Intraday");
                if (activeIndexViewIntraday != null)
                {
                    // LowFormate shows Low alone when the percentage is not positive, the
                    // percentage alone when Low is not positive, and otherwise both; for example
                    // Low 100 and IndexLowValuePerChange 2.5 give "100 , 2.5". HighFormate follows
                    // the same rule with High and IndexHighValuePerChange.
                    activeIndexViewIntraday.LowFormate = !(activeIndexViewIntraday.IndexLowValuePerChange > 0) ? activeIndexViewIntraday.Low.ToString() : !(activeIndexViewIntraday.Low > 0) ? activeIndexViewIntraday.IndexLowValuePerChange.ToString() : activeIndexViewIntraday.Low.ToString() + " , " + activeIndexViewIntraday.IndexLowValuePerChange.ToString();
                    activeIndexViewIntraday.HighFormate = !(activeIndexViewIntraday.IndexHighValuePerChange > 0) ? activeIndexViewIntraday.High.ToString() : !(activeIndexViewIntraday.High > 0) ? activeIndexViewIntraday.IndexHighValuePerChange.ToString() : activeIndexViewIntraday.High.ToString() + " , " + activeIndexViewIntraday.IndexHighValuePerChange.ToString();
                }
                return activeIndexViewIntraday;
            }
            set
            {
                activeIndexViewIntraday = value;
                NotifyPropertyChanged("ActiveIntradayIndexView");
            }
        }
        public IndexView DisplayIndexViewValue
        {
            get
            {
                // Created on first read; the backing field is static, so every instance shares one
                // display record.
                if (displayIndexViewValue == null)
                {
                    displayIndexViewValue = new IndexView();
                }
                return displayIndexViewValue;
            }
            set
            {
                displayIndexViewValue = value;
                NotifyPropertyChanged("DisplayIndexView");
            }
        }
        #endregion *** Client Property ***

        #region *** Data Recieve Events ***
        private void OnCompanyDataRecieved(Tick currentTick)
        {
            try
            {
                // ActiveIndexView looks the view up on each read, so the result is held here for
                // the percentage step.
                IndexView tempIndexValue = ActiveIndexView;
                // Prices are copied into the shared display record on every tick, whether or not a
                // view is selected.
                DisplayIndexViewValue.BidPrice = currentTick.BidPrice;
                DisplayIndexViewValue.AskPrice = currentTick.AskPrice;
                DisplayIndexViewValue.Close = currentTick.Close;
                DisplayIndexViewValue.Open = currentTick.Open;
                DisplayIndexViewValue.High = currentTick.High;
                DisplayIndexViewValue.Low = currentTick.Low;
                DisplayIndexViewValue.LastTradedPrice = currentTick.LastTradedPrice;

                // ClosingIndices is filled once, from the selected view if there is one and
                // otherwise from the last intraday view read, and is not replaced on later ticks.
                if (displayIndexViewValue.ClosingIndices == null)
                {
                    if (ActiveIndexView != null)
                    {
                        DisplayIndexViewValue.ClosingIndices = tempIndexValue.ClosingIndices;
                    }
                    else if (activeIndexViewIntraday != null)
                    {
                        DisplayIndexViewValue.ClosingIndices = activeIndexViewIntraday.ClosingIndices;
                    }
                }

                if (tempIndexValue != null)
                {
                    // Example: LTP 200, Low 180 and IndexHighValuePerChange 210 give 10 here and 5
                    // on the next line, so the ratio is 0.5.
                    float changepersantage = (((currentTick.LastTradedPrice - tempIndexValue.Low) * 100) / currentTick.LastTradedPrice);
                    float bidasckpersantage = (((tempIndexValue.IndexHighValuePerChange - currentTick.LastTradedPrice) * 100) / currentTick.LastTradedPrice);

                    // The text is "(" followed by the ratio rounded to two decimals, "(0.5" for
                    // the example above. When the first value is 0, for instance LTP equal to Low,
                    // the float ratio is infinite or NaN, Convert.ToDecimal throws and the catch
                    // below logs it.
                    tempIndexValue.ChangePersentage = "(" + Math.Round(Convert.ToDecimal(bidasckpersantage / changepersantage), 2).ToString();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.PublishLogMessage("TodaysAction_ONFeeddataForAction", e);
            }
        }



        #endregion *** Data Recieve Events ***
        /// <summary>
        /// After the notifications, keeps selectedIndexView valid for the selected index. A name
        /// missing from the view names is replaced through the setter by the first name, or by null
        /// when there are none, and that setter raises IndexValue itself.
        /// </summary>
        private void Refresh()
        {
            NotifyPropertyChanged("IndexViewNames");
            NotifyPropertyChanged("DisplayIndexView");
            NotifyPropertyChanged("ActiveIntradayIndexView");
            NotifyPropertyChanged("ActiveIndexView");
            if (selectedIndexName != null)
            {
                IList<string> viewNames = TradeTigerDB.Refernce.GetIndexViewNames(selectedIndexName.DataProviderIndexID);
                if (!viewNames.Contains(selectedIndexView))
                {
                    SelectedIndexView = viewNames.Count() > 0 ? viewNames[0] : null;
                }
                else
                {
                    NotifyPropertyChanged("IndexValue");
                }
            }
            else
            {
                NotifyPropertyChanged("IndexValue");
            }
        }

        #region *** Data Members ***
        private ObservableCollection<IndexCodeName> tabIndexName;
        private IndexCodeName selectedIndexName;
        private string selectedIndexView;
        /// <summary>
        /// Last value read by ActiveIntradayIndexView; OnCompanyDataRecieved falls back to it for
        /// ClosingIndices.
        /// </summary>
        private IndexView activeIndexViewIntraday;
        private static IndexView displayIndexViewValue;
        #endregion *** Data Members ***

        /// <summary>
        /// Determines whether [is refresh neccessary] [the specified index list].
        /// </summary>
        /// <param name="indexList">The index list.</param>
        /// <returns>
        ///   <c>true</c> if [is refresh neccessary] [the specified index list]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRefreshNeccessary(IList<IndexCodeName> indexList)
        {
            try
            {
                // A different count always means a refresh. With equal counts, a refresh is needed
                // only when some new ID is missing from the tabs; for example tabs {1,2} against
                // {2,3} return true because 3 is missing.
                if (indexList.Count == TabIndexName.Count)
                {
                    foreach (IndexCodeName indexName in indexList)
                    {
                        if (!TabIndexName.Any(p => p.DataProviderIndexID == indexName.DataProviderIndexID))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and false is returned, so no tab changes are
                // made.
                GeneralEvents.Reference.PublishLogMessage("IsRefreshNeccessary", ex.ToString());
            }

            return false;
        }

    }
}
