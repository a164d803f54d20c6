/*
 * A WPF dialog for editing the slots of the shared top bar list TopBarData.lstMarketIndex.
 * GetTopBarIndices copies that list into LstSettingIndices, which the window binds to through its
 * own DataContext. Picking a slot stores its position in CurrentIndex. UpdateTopBarIndicesList
 * then builds a new index object from a market watch item, swaps it into the local copy and stages
 * it in DicIndexSubscription. Apply writes each staged object into the shared list, moving live
 * data and subscriptions from the old entry to the new one, saves the settings and closes; Cancel
 * drops everything staged.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
    public partial class TopBarSettingWnd : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Both collections are created before DataContext is set, so bindings never see a null
        /// list. Apply starts disabled until a replacement is staged.
        /// </summary>
        public TopBarSettingWnd()
        {
            InitializeComponent();

            LstSettingIndices = new System.Collections.ObjectModel.ObservableCollection<IIndices>();
            DicIndexSubscription = new Dictionary<IIndices, int>();

            IsApplyEnable = false;

            // Bindings resolve against the window's own properties, which is why each setter
            // raises PropertyChanged.
            DataContext = this;
        }

        #region "Events"

        //common event for called front
        public event OnIndexScripHandler OnIndexScrip;
        #endregion

        #region "Events"
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region "Functions"

        /// <summary>
        /// Property update event
        /// </summary>
        /// <param name="PName">property name</param>
        public void OnPropertyChanged(string PName)
        {
            // PropertyChanged stays null until a binding subscribes, so raising it without this
            // check would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        #endregion

        #region "Private members"
        /// <summary>
        /// Staged replacements. The key is the newly built index object and the value is the slot
        /// position it replaces, which is the same position in LstSettingIndices and
        /// TopBarData.lstMarketIndex.
        /// </summary>
        public Dictionary<IIndices, int> DicIndexSubscription;
        #endregion

        #region "public members"

        private int currentindex = 0;
        /// <summary>
        /// CurrentIndex is the slot being replaced. It is set from a row button's Tag or from
        /// SelectedIndx, and UpdateTopBarIndicesList uses it for RemoveAt/Insert, so it must be a
        /// valid position in LstSettingIndices.
        /// </summary>
        public int CurrentIndex
        {
            get { return currentindex; }
            set
            {
                if (currentindex != value)
                {
                    currentindex = value;
                    OnPropertyChanged("CurrentIndex");
                }
            }
        }

        /// <summary>
        /// SelectedIndx is the highlighted row. SelectScrip turns it back into CurrentIndex with
        /// IndexOf.
        /// </summary>
        private IIndices selectedIndx;
        public IIndices SelectedIndx
        {
            get
            { return selectedIndx; }
            set
            {
                if (selectedIndx != value)
                {
                    selectedIndx = value;
                    OnPropertyChanged("SelectedIndx");
                }
            }
        }

        /// <summary>
        /// Compared with "AddScripWindow" and "MarketWatch" to decide where the replacement scrip
        /// comes from. Any other value makes the replace and select actions stage nothing.
        /// </summary>
        string openFrom;
        public string OpenFrom
        {
            get
            { return openFrom; }
            set
            {
                openFrom = value;
                OnPropertyChanged("OpenFrom");
            }
        }

        /// <summary>
        /// True once a replacement has been staged, and reset to false after Apply.
        /// </summary>
        bool isApplyEnable;
        public bool IsApplyEnable
        {
            get
            { return isApplyEnable; }
            set
            {
                isApplyEnable = value;
                OnPropertyChanged("IsApplyEnable");
            }
        }

        /// <summary>
        /// The source of replacements in "MarketWatch" mode. Only its first item is used.
        /// </summary>
        List<MarketWatchItem> marketList;
        public List<MarketWatchItem> MarketList
        {
            get
            {
                return marketList;
            }
            set
            {
                marketList = value;
                OnPropertyChanged("MarketList");
            }
        }

        /// <summary>
        /// The working copy shown in the list view. Edits here do not reach TopBarData until Apply
        /// runs.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IIndices> lstSettingIndices;
        public System.Collections.ObjectModel.ObservableCollection<IIndices> LstSettingIndices
        {
            get { return lstSettingIndices; }
            set
            {
                if (lstSettingIndices != value)
                {
                    lstSettingIndices = value;
                    OnPropertyChanged("LstSettingIndices");
                }
            }
        }
        #endregion

        #region "methods"
        /// <summary>
        /// Clearing first means repeated calls do not duplicate rows. The same object references
        /// from the shared list are added, not new objects.
        /// </summary>
        public void GetTopBarIndices()
        {
            try
            {
                LstSettingIndices.Clear();

                foreach (var item in TopBarData.lstMarketIndex)
                {
                    LstSettingIndices.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "GetTopBarIndices");
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Dropping staged entries here means nothing reaches the shared list when the window
            // closes without Apply.
            DicIndexSubscription.Clear();

            this.Close();
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            ApplyTopBarIndices();
        }

        /// <summary>
        /// Apply selected indices
        /// </summary>
        private void ApplyTopBarIndices()
        {
            try
            {
                // Each staged entry names a slot position (item.Value) in the shared list and the
                // object to place there (item.Key).
                foreach (KeyValuePair<IIndices, int> item in DicIndexSubscription)
                {
                    // The old occupant of the slot is passed to GetLiveData with false before it
                    // is removed. Scrip and contract entries are also passed to
                    // SubscribeTapBareIndices.
                    CHandler.Instance.GetLiveData(TopBarData.lstMarketIndex[item.Value], false);

                    if (TopBarData.lstMarketIndex[item.Value] is ScripIndex || TopBarData.lstMarketIndex[item.Value] is ContractIndex)
                    {
                        CHandler.Instance.LibTapBarData.SubscribeTapBareIndices(TopBarData.lstMarketIndex[item.Value], true, false);
                    }

                    //Update collection
                    TopBarData.lstMarketIndex.RemoveAt(item.Value);

                    //if duplicate record available then reuse the existing object
                    if (CheckDuplicateRecord(item.Key))
                    {
                        // After RemoveAt, CheckDuplicateRecord looks for another slot that still
                        // holds the same ScripCode. If one exists, that existing object is
                        // inserted instead, so two slots share one object. Example: [A(100),
                        // B(200), C(300)] with X(100) staged for slot 2 becomes [A, B] and then
                        // [A, B, A].
                        var obj = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == item.Key.ScripCode);

                        // Insert at item.Value is always in range here, because RemoveAt just
                        // shrank the list by one and Insert accepts an index equal to Count.
                        TopBarData.lstMarketIndex.Insert(item.Value, obj);
                    }
                    else
                    {
                        TopBarData.lstMarketIndex.Insert(item.Value, item.Key);
                    }

                    // GetLiveData gets the staged object item.Key, even when a duplicate was
                    // inserted. The next check tests the object actually in the slot.
                    CHandler.Instance.GetLiveData(item.Key, true);

                    if (TopBarData.lstMarketIndex[item.Value] is ScripIndex || TopBarData.lstMarketIndex[item.Value] is ContractIndex)
                    {
                        CHandler.Instance.LibTapBarData.SubscribeTapBareIndices(TopBarData.lstMarketIndex[item.Value], true, false);
                    }
                }

                // The dictionary is cleared only after the loop, because changing it while
                // enumerating would throw.
                DicIndexSubscription.Clear();

                //Update configured top bar indices
                ObjUserSetting.UpdateTopBarIndices();
                // The code after Close still runs, because Close returns to this method once the
                // window has closed, and Window_Closing runs during that call.
                IsApplyEnable = false;
                this.Close();


                //if top bar is hide then show it after apply button click
                if (TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode != null) != null)
                {
                    ObjUserSetting.AppConfigs.IsTopBarEnable = true;
                }
                else
                {
                    ObjUserSetting.AppConfigs.IsTopBarEnable = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "ApplyTopBarIndices");
            }
        }

        /// <summary>
        /// Check duplicate records
        /// </summary>
        /// <param name="cIndices"></param>
        /// <returns></returns>
        private bool CheckDuplicateRecord(IIndices cIndices)
        {
            // Starts false, so if the lookup throws (for example on a null argument), the caller
            // inserts the staged object itself.
            bool isAvailable = false;

            try
            {
                if (TopBarData.lstMarketIndex.Any(x => x.ScripCode == cIndices.ScripCode))
                {
                    isAvailable = true;
                }
                else
                {
                    isAvailable = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "CheckDuplicateRecord");
            }

            return isAvailable;
        }

        /// <summary>
        /// Replace selected scrip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReplaceScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each row's replace button carries its position in Tag. Convert.ToInt32 turns a
                // null Tag into 0, which selects the first row.
                FrameworkElement senderFe = sender as FrameworkElement;

                if (senderFe != null)
                {
                    CurrentIndex = Convert.ToInt32(senderFe.Tag);

                    // An out-of-range Tag makes this indexer throw. The exception is caught below
                    // and the mode switch is skipped.
                    SelectedIndx = LstSettingIndices[CurrentIndex];
                }

                switch (OpenFrom)
                {
                    case "AddScripWindow":
                        // In this mode nothing is staged here. The setting is reset and the add
                        // scrip window is brought forward, with CurrentIndex already pointing at
                        // the slot.
                        if (ObjUserSetting.AppConfigs.ContainsKey("mrktLstViewHeight"))
                            ObjUserSetting.AppConfigs.UpdateSetting("mrktLstViewHeight", false);

                        CHandler.Instance.ActivateWindow("AddScripWindow");
                        break;
                    case "MarketWatch":
                        // MarketList must be non-null in this mode. An empty list stages nothing.
                        if (MarketList.Count > 0)
                        {
                            UpdateTopBarIndicesList(MarketList);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "btnReplaceScrip_Click");
            }
        }

        /// <summary>
        /// Update top bar indicies list as per selected indicies
        /// </summary>
        /// <param name="lstIndices"></param>
        public void UpdateTopBarIndicesList(List<MarketWatchItem> lstIndices)
        {
            // Only lstIndices[0] is used, and an empty list throws at that read. IsApplyEnable is
            // set to true before that read.
            try
            {
                IsApplyEnable = true;

                MarketWatchItem selectedIndices = lstIndices[0];

                // OnIndexScrip must have a handler, since it is invoked without a null check. A
                // true result builds equity, commodity or currency index objects, and false builds
                // scrip or contract objects.
                if (OnIndexScrip(lstIndices[0]))
                {
                    // In this branch only NC/BC, MX/NX and CC/CD produce an object. Any other
                    // segment stages nothing, but the row is still reselected at the end.
                    switch (selectedIndices.ExchangeSegment)
                    {
                        case "NC":
                        case "BC":
                            EquityIndex objEquityIndex = new EquityIndex();
                            objEquityIndex.ExchShortName = selectedIndices.ExchangeSegment;
                            objEquityIndex.ScripCode = selectedIndices.Token;
                            objEquityIndex.IndexName = selectedIndices.ScripName;
                            objEquityIndex.IsIndexScrip = true;
                            //store equity indices to dictionary for subscribe all at once
                            LstSettingIndices.RemoveAt(CurrentIndex);
                            // Removing and then inserting at the same position replaces the row.
                            // The ObservableCollection raises a remove and an add notification,
                            // which refreshes that row in the list view.
                            LstSettingIndices.Insert(CurrentIndex, objEquityIndex);
                            UpdateDisplayName(CurrentIndex, objEquityIndex);
                            // Each call builds a new object, so two replacements of the same slot
                            // add two separate entries with the same position.
                            DicIndexSubscription.Add(objEquityIndex, CurrentIndex);
                            break;
                        case "MX":
                        case "NX":
                            CommodityIndex objCommodityIndex = new CommodityIndex();
                            objCommodityIndex.ExchShortName = selectedIndices.ExchangeSegment;
                            objCommodityIndex.ScripCode = selectedIndices.Token;
                            objCommodityIndex.IndexName = selectedIndices.ScripName;
                            objCommodityIndex.IsIndexScrip = true;
                            //store commodity indices to dictionary for subscribe all at once
                            LstSettingIndices.RemoveAt(CurrentIndex);
                            LstSettingIndices.Insert(CurrentIndex, objCommodityIndex);
                            UpdateDisplayName(CurrentIndex, objCommodityIndex);
                            DicIndexSubscription.Add(objCommodityIndex, CurrentIndex);
                            break;
                        case "CC":
                        case "CD":
                            CurrencyIndex objCurrencyIndex = new CurrencyIndex();
                            objCurrencyIndex.ExchShortName = selectedIndices.ExchangeSegment;
                            objCurrencyIndex.ScripCode = selectedIndices.Token;
                            objCurrencyIndex.IndexName = selectedIndices.ScripName;
                            objCurrencyIndex.IsIndexScrip = true;
                            objCurrencyIndex.SelectedContractExpiry = DateTime.Now;
                            // The contract list is rebuilt from ObjUtility.UsdInrContractExpiry on
                            // every replacement.
                            objCurrencyIndex.CurrecnyChild.Clear();
                            foreach (CurrencyChildIndices item in ObjUtility.UsdInrContractExpiry)
                            {
                                objCurrencyIndex.CurrecnyChild.Add(item);
                            }

                            #region Set previously selected contract to combo
                            // If SelectedExchSegment is "BO", "NO" or "MO", the child with that
                            // ExchShortName is swapped for a CC entry with ScripCode "1" and
                            // IndexName "USDINR". If no child matches, IndexOf gives -1 and
                            // RemoveAt throws, so the slot is left unchanged and the error is
                            // logged.
                            string objCheck = objCurrencyIndex.SelectedExchSegment;
                            if (objCheck != null && (objCheck == "BO" || objCheck == "NO" || objCheck == "MO"))
                            {
                                int index = objCurrencyIndex.CurrecnyChild.IndexOf(objCurrencyIndex.CurrecnyChild.Where(x => x.ExchShortName == objCurrencyIndex.SelectedExchSegment).FirstOrDefault());
                                objCurrencyIndex.CurrecnyChild.RemoveAt(index);
                                objCurrencyIndex.CurrecnyChild.Insert(index, new CurrencyChildIndices { ScripCode = "1", IndexName = "USDINR", ExchShortName = "CC" });
                            }
                            #endregion
                            //store currency indices to dictionary for subscribe all at once
                            LstSettingIndices.RemoveAt(CurrentIndex);
                            LstSettingIndices.Insert(CurrentIndex, objCurrencyIndex);
                            UpdateDisplayName(CurrentIndex, objCurrencyIndex);
                            DicIndexSubscription.Add(objCurrencyIndex, CurrentIndex);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (selectedIndices.ExchangeSegment)
                    {
                        case "NC":
                        case "BC":
                            ScripIndex objScripIndex = new ScripIndex();
                            objScripIndex.ExchShortName = selectedIndices.ExchangeSegment;
                            objScripIndex.ScripCode = selectedIndices.Token;
                            objScripIndex.IndexName = selectedIndices.ScripName;
                            objScripIndex.IsIndexScrip = false;
                            //store scrip to dictionary for subscribe all at once
                            LstSettingIndices.RemoveAt(CurrentIndex);
                            LstSettingIndices.Insert(CurrentIndex, objScripIndex);
                            UpdateDisplayName(CurrentIndex, objScripIndex);
                            DicIndexSubscription.Add(objScripIndex, CurrentIndex);
                            break;
                        case "MX":
                        case "NX":
                        case "NF":
                        case "BF":
                        case "CC":
                        case "CD":
                            ContractIndex objContractIndex = new ContractIndex();
                            // The scrip name is split at its first space, so "CRUDE ABC" gives
                            // IndexName "CRUDE" and Expiry "ABC". A name without a space makes
                            // Substring(0, -1) throw, and nothing is staged.
                            objContractIndex.IndexName = selectedIndices.ScripName.Substring(0, selectedIndices.ScripName.IndexOf(' '));
                            objContractIndex.Expiry = selectedIndices.ScripName.Substring(selectedIndices.ScripName.IndexOf(' ') + 1);
                            objContractIndex.ExchShortName = selectedIndices.ExchangeSegment;
                            objContractIndex.ScripCode = selectedIndices.Token;
                            objContractIndex.IsIndexScrip = false;
                            //store contract to dictionary for subscribe all at once
                            LstSettingIndices.RemoveAt(CurrentIndex);
                            LstSettingIndices.Insert(CurrentIndex, objContractIndex);
                            UpdateDisplayName(CurrentIndex, objContractIndex);
                            DicIndexSubscription.Add(objContractIndex, CurrentIndex);
                            break;
                        default:
                            break;
                    }
                }

                // The edited row is highlighted again so keyboard focus stays on the slot just
                // changed.
                ListViewSelectItem(CurrentIndex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "UpdateTopBarIndicesList");
            }
        }
        /// <summary>
        /// Set display name as per segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="indices"></param>
        private void UpdateDisplayName(int index, IIndices indices)
        {
            try
            {
                // Only NC, BC, MX, NF, BF, CC and CD get a localized display name. NX and any
                // other segment keep the DisplayName the new object already has.
                switch (indices.ExchShortName)
                {
                    case "NC":
                        // FindResource throws when the resource key is missing. The exception is
                        // caught and logged, and the display name is not set.
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarNC"));
                        break;
                    case "BC":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarBC"));
                        break;
                    case "MX":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarMX"));
                        break;
                    case "NF":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarNF"));
                        break;
                    case "BF":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarBF"));
                        break;
                    case "CC":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarCC"));
                        break;
                    case "CD":
                        LstSettingIndices[index].DisplayName = Convert.ToString(Application.Current.FindResource("TopBarCD"));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "UpdateDisplayName");
            }
        }
        #endregion

        #region "window events"

        /// <summary>
        /// The window's position is saved into LibTapBarData on every close, whether the user
        /// applied, cancelled or pressed Escape.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (CHandler.Instance.AddScripWindow != null && CHandler.Instance.AddScripWindow.OpenFrom == "AddScripWindow")
                {
                    ObjUserSetting.AppConfigs.UpdateSetting("mrktLstViewHeight", false);
                }

                CHandler.Instance.LibTapBarData.SettingWindowLeft = this.Left;
                CHandler.Instance.LibTapBarData.SettingWindowTop = this.Top;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "Window_Closing");
            }
        }

        /// <summary>
        /// PreviewKeyDown on the window sees Escape and Enter before the focused child control
        /// does. Escape closes without applying, and Enter acts like a double-click on the list.
        /// </summary>
        private void WndTopBarSetting_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        this.Close();
                        break;
                    case Key.Enter:
                        SelectScrip();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "WndTopBarSetting_PreviewKeyDown");
            }
        }
        #endregion

        #region "events"
        /// <summary>
        /// The handler tells UpdateTopBarIndicesList whether the given market watch item is an
        /// index, which picks the family of object that gets built.
        /// </summary>
        public delegate bool OnIndexScripHandler(MarketWatchItem e);
        #endregion

        #region "listview events"

        /// <summary>
        /// With an empty list, LstSettingIndices[0] inside ListViewSelectItem throws and is logged,
        /// and no row is selected.
        /// </summary>
        private void WndTopBarSetting_Loaded(object sender, RoutedEventArgs e)
        {
            //Default highlight first item
            ListViewSelectItem(0);
        }

        /// <summary>
        /// Highlight selected item
        /// </summary>
        /// <param name="Index"></param>
        private void ListViewSelectItem(int Index)
        {
            try
            {
                // ContainerFromIndex returns null when the row's container has not been generated
                // yet. In that case only the list itself gets focus, but SelectedIndx is still
                // set.
                lvTopBarIndices.Focus();

                ListViewItem listItem = lvTopBarIndices.ItemContainerGenerator.ContainerFromIndex(Index) as ListViewItem;

                if (listItem != null)
                {
                    listItem.Focus();
                }

                SelectedIndx = LstSettingIndices[Index];
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "ListViewSelectItem");
            }
        }

        private void lvTopBarIndices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectScrip();
        }

        /// <summary>
        /// Only "AddScripWindow" mode reacts. CurrentIndex becomes the position of the highlighted
        /// row, and the add scrip window is created first if none exists, then activated.
        /// </summary>
        private void SelectScrip()
        {
            try
            {
                switch (OpenFrom)
                {
                    case "AddScripWindow":
                        if (SelectedIndx != null)
                        {
                            //Assign Selected Index
                            CurrentIndex = LstSettingIndices.IndexOf(SelectedIndx);

                            if (CHandler.Instance.AddScripWindow == null)
                            {
                                CHandler.Instance.AddScrip();
                            }

                            CHandler.Instance.ActivateWindow("AddScripWindow");
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex, "SelectScrip");
            }
        }
        #endregion
    }
}
