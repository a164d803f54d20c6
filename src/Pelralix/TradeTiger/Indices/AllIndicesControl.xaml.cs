/*
 * Shows market indices in a DevExpress grid bound to an ObservableCollection, which the
 * constructor fills from MarketData.IndexValues and FilterMarketIndexCollection then prunes by
 * application ID. Live values arrive through UpdateAllIndices, which recomputes change points,
 * applies the same application filter and posts a replace-or-add step to the grid's dispatcher.
 * Outward traffic goes through events: OnAddInMarketWatch for double clicks and context menu
 * items, OnLogger or GeneralEvents.LogEvent for caught exceptions, and OnAllIndicesSubUnSub for
 * subscription changes, which Dispose raises with false. Dragging a row within the grid reorders
 * the collection itself, and each finished sort is copied back into collection order and then
 * cleared so that grid row handles keep matching collection indexes.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Indices
{
    /// <summary>
    /// Interaction logic for AllIndicesControl.xaml
    /// </summary>
    public partial class AllIndicesControl : UserControl, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Raised only through _sendLogger with the full exception text; the other catch blocks in
        /// this control log through GeneralEvents.LogEvent instead.
        /// </summary>
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// To log event.
        /// </summary>
        public event OnLoggerHandler OnLogger;
        /// <summary>
        /// Delegate for a data request.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="qry"></param>
        public delegate void OnRequestHandler(object sender, string qry);
        /// <summary>
        /// Event exposed to the outside world on the Request of data from MarketData
        /// </summary>
        public event OnRequestHandler OnRequest;

        /// <summary>
        /// The sender argument is a plain string: "AllIndicesControl" for a double click and
        /// "System.String" for context menu actions, while type is "ADD_WATCH", "AMW_WATCH" or
        /// empty.
        /// </summary>
        public delegate void OnAddInMarketWatchHanlder(string sender, List<MarketWatchItem> marketWatchItems, string type);
        /// <summary>
        /// Event to notifiy clients about when ever market watch is updated (ex. adding script).
        /// </summary>
        public event OnAddInMarketWatchHanlder OnAddInMarketWatch;

        /// <summary>
        /// Defines OnAllIndices update handler delegate.
        /// </summary>
        /// <param name="IsSubscribe"></param>
        public delegate void OnAllIndicesSubUnSubHandler(bool IsSubscribe);
        /// <summary>
        /// Defines on all indices update event for subscribing and unsubscribing event.
        /// </summary>
        public event OnAllIndicesSubUnSubHandler OnAllIndicesSubUnSub;

        #endregion Delegates

        #region Variables

        /// <summary>
        /// Gets or sets MarketIndexCollection value.
        /// </summary>
        ObservableCollection<MarketIndex> MarketIndexCollection;
        /// <summary>
        /// Sort order of the grid.
        /// </summary>
        GridSortInfo sortInfoDesc = new GridSortInfo("Priority", System.ComponentModel.ListSortDirection.Descending);
        /// <summary>
        /// Set by a left button press and cleared by mouse up or once a drag has started; a mouse
        /// move starts a drag only while it is set.
        /// </summary>
        private bool _isDragging = false;

        #endregion Variables

        /// <summary>
        /// public constructor for AllIndicesControl
        /// </summary>
        public AllIndicesControl()
        {
            // Must run first, because the statements below use grid, column and menu elements that
            // the XAML creates.
            InitializeComponent();

            MarketIndexCollection = new ObservableCollection<MarketIndex>();
            foreach (var item in MarketData.IndexValues)
            {
                // Because && binds tighter than ||, an index is taken either when all four values
                // are positive or, whatever its values, when its product is "IN"; for example an
                // index with ChangePoints of -5 and a product other than "IN" is left out.
                if (item.Value.LTP > 0 && item.Value.PreviousClosePrice > 0 && item.Value.ChangePoints > 0 && item.Value.ChangePercent > 0 || item.Value.Product.Equals("IN"))
                {
                    // Rows need a non-empty TTScripCode because UpdateAllIndices and the drop
                    // handler find rows by that code.
                    if (item.Value.TTScripCode != null && !item.Value.TTScripCode.Equals(string.Empty))
                    {
                        MarketIndexCollection.Add(item.Value);
                    }
                }
            }

            // Filtering runs before the collection is bound, so rows removed for the application
            // ID never reach the grid.
            FilterMarketIndexCollection();
            grdAllIndices.ItemsSource = MarketIndexCollection;
            grdAllIndices.RefreshData();

            // Both branches hide the same four advance-market-watch menu items, so these items end
            // up hidden for every product type.
            if (Constants.TTProductType == Constants.ProductType.KC)
            {
                mnuItemAddToAdvanceMarketWatch.IsVisible = false;
                mnuItemAddAllToAdvanceMarketWatch.IsVisible = false;
                MI_Add_To_AMW_IndexAlert.IsVisible = false;
                MI_Add_All_To_AMW_IndexAlert.IsVisible = false;
            }
            else
            {
                mnuItemAddToAdvanceMarketWatch.IsVisible = false;
                mnuItemAddAllToAdvanceMarketWatch.IsVisible = false;
                MI_Add_To_AMW_IndexAlert.IsVisible = false;
                MI_Add_All_To_AMW_IndexAlert.IsVisible = false;
            }

            // These two handlers work as a pair: StartSorting adjusts the sort direction, and
            // EndSorting writes the sorted order back into the collection.
            grdAllIndices.StartSorting += grdAllIndices_StartSorting;
            grdAllIndices.EndSorting += grdAllIndices_EndSorting;

            grdAllIndices.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(grdAllIndices_MouseDoubleClick);

            //
            // IS65 - Drag drop implementation
            //
            grdView.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(grdView_PreviewMouseUp);
            // Press, move and release drive _isDragging and start the drag; DragOver and Drop then
            // handle the target side within the same view.
            grdView.PreviewMouseDown += new MouseButtonEventHandler(grdView_PreviewMouseDown);
            grdView.PreviewMouseMove += new MouseEventHandler(grdView_PreviewMouseMove);
            grdView.DragOver += new DragEventHandler(grdView_DragOver);
            grdView.Drop += new DragEventHandler(grdView_Drop);

            //IS274
            TextEditSettings textEditSettings = new TextEditSettings();
            // This display format and numeric mask apply only to the trade time column.
            textEditSettings.DisplayFormat = "dd/MMM/yyyy";
            textEditSettings.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
            textEditSettings.MaskUseAsDisplayFormat = true;
            colTradeTime.EditSettings = textEditSettings;
        }

        /// <summary>
        /// Forwards an already built list to OnAddInMarketWatch with the sender string
        /// "System.String"; when nobody has subscribed, nothing happens.
        /// </summary>
        private void _contextMenuClickEventFunctionality(List<MarketWatchItem> marketWatchItems, string type)
        {
            if (OnAddInMarketWatch != null)
            {
                OnAddInMarketWatch("System.String", marketWatchItems, type);
            }
        }

        public void FilterMarketIndexCollection()
        {
            try
            {
                // Iterating over a copy lets rows be removed from the live collection without
                // changing the collection that is being enumerated.
                ObservableCollection<MarketIndex> marketIndexToPopulate = new ObservableCollection<MarketIndex>(this.MarketIndexCollection);

                // WT keeps only NSE_CM and BSE_CM rows, IT removes exactly those rows, and any
                // other application ID leaves the collection unchanged.
                if (Constants.AppID == Constants.AppIDs.WT)
                {
                    foreach (MarketIndex mrtInd in marketIndexToPopulate)
                    {
                        if (mrtInd.Product != Constants.Product.NSE_CM && mrtInd.Product != Constants.Product.BSE_CM)
                        {
                            this.MarketIndexCollection.Remove(mrtInd);
                        }
                    }
                }
                else if (Constants.AppID == Constants.AppIDs.IT)
                {
                    foreach (MarketIndex mrtInd in marketIndexToPopulate)
                    {
                        if (mrtInd.Product.Equals(Constants.Product.NSE_CM) || mrtInd.Product.Equals(Constants.Product.BSE_CM))
                        {
                            this.MarketIndexCollection.Remove(mrtInd);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                _sendLogger(Ex.ToString());
            }
        }

        private void _sendLogger(string s)
        {
            if (OnLogger != null)
            {
                OnLogger(this, s);
            }
        }

        /// <summary>
        /// Update method to update each MarketIndex item.
        /// </summary>
        /// <param name="marketIndex"></param>
        public void UpdateAllIndices(MarketIndex marketIndex)
        {
            try
            {
                // Recomputed before the filter and before the add test below; for example an LTP
                // of 105 with a previous close of 100 gives 5.
                marketIndex.ChangePoints = marketIndex.LTP - marketIndex.PreviousClosePrice;

                // Uses the same rule as FilterMarketIndexCollection, so an update never brings
                // back a row that the initial filter dropped.
                if (Constants.AppID == Constants.AppIDs.WT)
                {
                    if (!(marketIndex.Product.Equals(Constants.Product.NSE_CM) || marketIndex.Product.Equals(Constants.Product.BSE_CM)))
                    {
                        return; // to not show unwanted indices.
                    }
                }
                else if (Constants.AppID == Constants.AppIDs.IT)
                {
                    if (marketIndex.Product.Equals(Constants.Product.NSE_CM) || marketIndex.Product.Equals(Constants.Product.BSE_CM))
                    {
                        return; // to not show unwanted indices.
                    }
                }

                // Changes to the bound collection are posted to the grid's dispatcher
                // thread so the grid is only read and changed on its own thread.
                grdAllIndices.Dispatcher.BeginInvoke(
                     System.Windows.Threading.DispatcherPriority.Normal,
                     new System.Threading.ThreadStart(delegate
                     {
                         // Runs on the dispatcher thread; the first row with the same TTScripCode
                         // gets the new object in its slot, and the return skips the add path.
                         for (int i = 0; i < MarketIndexCollection.Count; i++)
                         {
                             // Stored rows always have a non-null code, because both add paths
                             // check TTScripCode before adding.
                             if (MarketIndexCollection[i].TTScripCode.Equals(marketIndex.TTScripCode))
                             {
                                 MarketIndexCollection[i] = marketIndex;
                                 return;
                             }
                         }

                         // Add to grid, if not present.
                         if (marketIndex.LTP > 0 && marketIndex.PreviousClosePrice > 0 && marketIndex.ChangePoints > 0 && marketIndex.ChangePercent > 0 || marketIndex.Product.Equals("IN"))
                         {
                             if (marketIndex.TTScripCode != null && !marketIndex.TTScripCode.Equals(string.Empty))
                             {
                                 MarketIndexCollection.Add(marketIndex);
                                 grdAllIndices.RefreshData();
                             }
                         }
                     }));
            }
            catch (Exception Ex)
            {
                _sendLogger(Ex.ToString());
            }
        }
        /// <summary>
        /// Removes every merged dictionary before adding the one at filePath; filePath must be an
        /// absolute URI string, because new Uri(string) throws on relative strings and nothing here
        /// catches it.
        /// </summary>
        public void ApplyGridTheme(string filePath)
        {
            this.Resources.MergedDictionaries.Clear();
            ResourceDictionary ExtraTheme = new ResourceDictionary();
            ExtraTheme.Source = new Uri(filePath);
            this.Resources.MergedDictionaries.Add(ExtraTheme);
        }

        /// <summary>
        /// Only relays the flag to subscribers; the control itself keeps no subscription state.
        /// </summary>
        public void AllIndicesSubUnSub(bool IsSub)
        {
            if (OnAllIndicesSubUnSub != null)
            {
                OnAllIndicesSubUnSub(IsSub);
            }
        }

        #region Grid event methods.

        /// <summary>
        /// Sends the focused row as a list; if no row is focused, the list is empty and is still
        /// sent.
        /// </summary>
        private void grdAllIndices_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (OnAddInMarketWatch != null)
            {
                OnAddInMarketWatch("AllIndicesControl", Get_MWListOfSel_Rws(), string.Empty);
            }
        }

        /// <summary>
        /// newIndex is a grid row handle used as a collection index, which works because EndSorting
        /// keeps the grid order equal to the collection order. Example: with A,B,C,D,E, oldIndex 1
        /// and newIndex 3 give A,C,D,E after the removal and then A,C,D,B,E. An index out of range
        /// is caught and logged.
        /// </summary>
        private void ReplaceElementsInCollection(int oldIndex, int newIndex)
        {
            try
            {
                // int.MinValue is the row handle returned when the point is not on a row, so
                // nothing is moved.
                if (newIndex == int.MinValue)
                {
                    return;
                }

                MarketIndex movedItem = MarketIndexCollection[oldIndex];
                MarketIndexCollection.RemoveAt(oldIndex);
                MarketIndexCollection.Insert(newIndex, movedItem);
                grdView.MoveFocusedRow(newIndex);
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, Ex.ToString());
            }
        }

        void grdView_Drop(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                // The payload is the object[] built in grdView_PreviewMouseMove: focused row
                // handle, focused MarketIndex, and a string; only the MarketIndex is used.
                object[] objArr = (object[])e.Data.GetData(typeof(object[]));
                MarketIndex newIndicesType = objArr[1] as MarketIndex;

                // The target row is the row under the element where the drop happened.
                int newRowCtrlByRowHdl = grdView.GetRowHandleByTreeElement(e.OriginalSource as DependencyObject);

                if (newRowCtrlByRowHdl == int.MinValue)
                {
                    return; // Don't proceed further.
                }

                if (newIndicesType != null)
                {
                    // The dragged row is looked up by TTScripCode, which gives its current index
                    // in the collection.
                    MarketIndex sourceObject = MarketIndexCollection.FirstOrDefault(x => x.TTScripCode.Equals(newIndicesType.TTScripCode));
                    if (sourceObject != null)
                    {
                        int oldIndex = MarketIndexCollection.IndexOf(sourceObject);
                        ReplaceElementsInCollection(oldIndex, newRowCtrlByRowHdl);
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "AllIndicesControl-grdView_Drop()::" + Ex.Message + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows Copy while Ctrl is held, Move otherwise, and None when the pointer is not over a
        /// row; Drop reorders the same way whichever effect is shown.
        /// </summary>
        void grdView_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                if (grdView.GetRowElementByTreeElement(e.OriginalSource as DependencyObject) != null)
                {
                    if (CheckCtrlKeyState(e))
                    {
                        e.Effects = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "AllIndicesControl-grdView_DragOver()::" + Ex.Message + Ex.StackTrace);
            }
        }

        void grdView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging == true)
            {
                // A drag starts only when the pointer is over a data row (handle of 0 or more),
                // but the payload carries the focused row rather than the row under the pointer.
                int rowHandle = grdView.GetRowHandleByMouseEventArgs(e);

                if (rowHandle >= 0)
                {
                    object[] dataObject = new object[] { grdView.FocusedRowHandle, grdView.FocusedRow as MarketIndex, "System.String" };
                    // DoDragDrop blocks until the drop ends, so clearing the flag afterwards stops
                    // the next mouse move from starting a second drag.
                    DragDropEffects de = DragDrop.DoDragDrop(grdView, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                    _isDragging = false;
                }
            }
        }

        void grdView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button arms a drag; other buttons leave the flag unchanged.
            if (e.ChangedButton == MouseButton.Left)
            {
                _isDragging = true;
            }
        }

        void grdView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            _isDragging = false;
        }

        /// <summary>
        /// Tests the Ctrl bit in the key state mask, so other keys held at the same time do not
        /// change the result.
        /// </summary>
        static bool CheckCtrlKeyState(DragEventArgs e)
        {
            // check control state in drag/drop event
            return ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey);
        }

        /// <summary>
        /// Copies the visible rows in their sorted display order into the collection, then clears
        /// the sort so the grid shows plain collection order; this keeps row handles usable as
        /// collection indexes for drag and drop.
        /// </summary>
        private void grdAllIndices_EndSorting(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                ObservableCollection<MarketIndex> tempCollection = new ObservableCollection<MarketIndex>();

                for (int i = 0; i < grdAllIndices.VisibleRowCount; i++)
                {
                    MarketIndex temp = grdAllIndices.GetRow(i) as MarketIndex;
                    tempCollection.Add(temp);
                }

                MarketIndexCollection.Clear();
                foreach (var tempMarketIndex in tempCollection)
                {
                    MarketIndexCollection.Add(tempMarketIndex);
                }

                grdAllIndices.SortInfo.Clear();

                // Focus moves to the first row only when at least one row is visible.
                if (grdAllIndices.VisibleRowCount > 0)
                {
                    grdView.MoveFocusedRow(0);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, "grdAllIndices_EndSorting()::" + Ex.ToString());
            }
        }
        /// <summary>
        /// Reads the first sort entry; when it sorts the same field as the remembered entry and
        /// that entry was ascending, it is forced to descending. The entry is then remembered in
        /// either case. Example: with Priority ascending remembered, sorting Priority again gives
        /// descending. An empty SortInfo throws, and the exception is caught and logged.
        /// </summary>
        private void grdAllIndices_StartSorting(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                GridSortInfo sortInfo = (GridSortInfo)this.grdAllIndices.SortInfo[0];
                if (sortInfoDesc.FieldName.Equals(sortInfo.FieldName))
                {
                    if (sortInfoDesc.SortOrder == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        sortInfo.SortOrder = System.ComponentModel.ListSortDirection.Descending;
                    }
                }
                sortInfoDesc = sortInfo;
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, null, "grdAllIndices_StartSorting()::" + Ex.Message + "::" + Ex.StackTrace);
            }

        }
        #endregion

        #region  Functionality on Menu Item click.
        /// <summary>
        /// Add script to market watch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemAddToMktWatch_Click(object sender, RoutedEventArgs e)
        {
            _contextMenuClickEventFunctionality(false, "ADD_WATCH");
        }

        /// <summary>
        /// Method to process the click event of context menu item.
        /// </summary>
        /// <param name="addAll">parameter indicating whether to add all the scripts to market watch</param>
        private void _contextMenuClickEventFunctionality(bool addAll, string type)
        {
            // marketWatchItem is used only in the single-row branch below.
            List<MarketWatchItem> objMarketWatchItemList = new List<MarketWatchItem>();

            MarketWatchItem marketWatchItem = new MarketWatchItem();
            try
            {
                if (addAll)
                {
                    // Maps every row currently in the collection, looking up each company name by
                    // scrip code.
                    objMarketWatchItemList = MarketIndexCollection.Select(item => new MarketWatchItem
                    {
                        TTScripCode = item.TTScripCode,
                        CompanyName = MarketData.GetScripNameFromScripCode(item.TTScripCode),
                        Product = item.Product,
                        ExchangeToken = item.ExchangeToken
                    }).ToList();
                }
                else
                {
                    // With no focused row the list stays empty, so no event is raised below.
                    if (grdAllIndices.GetFocusedRow() != null)
                    {
                        MarketIndex gridRowIndices = (MarketIndex)grdAllIndices.GetFocusedRow();
                        marketWatchItem.TTScripCode = gridRowIndices.TTScripCode;
                        marketWatchItem.CompanyName = MarketData.GetScripNameFromScripCode(gridRowIndices.TTScripCode);
                        marketWatchItem.Product = gridRowIndices.Product;
                        marketWatchItem.ExchangeToken = gridRowIndices.ExchangeToken;
                        objMarketWatchItemList.Add(marketWatchItem);
                    }
                }

                // IS244 Add Index Scrip
                if (objMarketWatchItemList.Count > 0)
                {
                    // Any type other than "AMW_WATCH" is sent as "ADD_WATCH".
                    if (type != "AMW_WATCH")
                    {
                        this._contextMenuClickEventFunctionality(objMarketWatchItemList, "ADD_WATCH");
                    }
                    else
                    {
                        this._contextMenuClickEventFunctionality(objMarketWatchItemList, "AMW_WATCH");
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, null, "_contextMenuClickEventFunctionality()::" + Ex.Message + "::" + Ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns a list with zero or one item, built from the focused row; on an exception it
        /// logs and returns whatever the list held at that point.
        /// </summary>
        private List<MarketWatchItem> Get_MWListOfSel_Rws()
        {
            // To reuse in Add To Indices Alert..
            List<MarketWatchItem> glObjMWIL = new List<MarketWatchItem>();
            try
            {
                if (grdAllIndices.GetFocusedRow() != null)
                {
                    MarketWatchItem glMWI_Obj = new MarketWatchItem();
                    MarketIndex gridRowIndices = (MarketIndex)grdAllIndices.GetFocusedRow();
                    glMWI_Obj.TTScripCode = gridRowIndices.TTScripCode;
                    glMWI_Obj.CompanyName = MarketData.GetScripNameFromScripCode(gridRowIndices.TTScripCode);
                    glMWI_Obj.Product = gridRowIndices.Product;
                    glMWI_Obj.ExchangeToken = gridRowIndices.ExchangeToken;
                    glObjMWIL.Add(glMWI_Obj);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.LogEvent(GeneralEvents.Reference, this, Ex.Message + "::" + Ex.StackTrace);
            }
            return glObjMWIL;
        }
        #endregion

        /// <summary>
        /// Add all the scripts to market watch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemAddAllToMktWatch_Click(object sender, RoutedEventArgs e)
        {
            _contextMenuClickEventFunctionality(true, "ADD_WATCH");
        }

        /// <summary>
        /// Thread.Sleep(0) only gives up the rest of the current time slice; the handler changes no
        /// state.
        /// </summary>
        private void grdAllnices_MouseMove(object sender, MouseEventArgs e)
        {
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Add script to advanvced market watch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemAddToAdvanceMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            _contextMenuClickEventFunctionality(false, "AMW_WATCH");
        }

        /// <summary>
        /// Add all the scripts to advance market watch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItemAddAllToAdvanceMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            _contextMenuClickEventFunctionality(true, "AMW_WATCH");
        }

        /// <summary>
        /// Event to serve double click on script in the market watch.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Method to serve the left mouse button event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Method to serve the right mouse button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Moves focus to the row under the pointer, so menu actions that read the focused row
            // act on the clicked row; a click outside any row leaves focus unchanged.
            int focusedRowHandle = grdView.GetRowHandleByMouseEventArgs(e);
            if (focusedRowHandle < 0)
                return;
            grdView.FocusedRowHandle = focusedRowHandle;
        }

        public void Dispose()
        {
            // Only raises the unsubscribe event; the event handlers attached in the constructor
            // stay attached.
            AllIndicesSubUnSub(false);
        }
    }
}
