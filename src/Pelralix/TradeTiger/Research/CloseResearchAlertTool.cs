/*
 * Collects closed research calls into one list and shows them one at a time in a single
 * ClosedCallPopup window, with previous/next paging, an optional alert sound, and the user's
 * duration and opacity settings. Each group of incoming square-off rows becomes one
 * ClosePopUpItem; DisplayText adds and shows it, while AddResSqOffCall only queues it. The list
 * and the index intCurrentPopupDetail are shared state: the index points at the item on screen and
 * is -1 when nothing is shown. InitializeIPO creates the window only when it is needed, and the
 * window's Closed event clears the list, resets the index and drops the reference, so the next
 * shown item opens a new window. Orders raised inside the window are passed on to this class's own
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace Pelralix.TradeTiger.Research
{
    using Global;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;


    public class CloseResearchAlertTool
    {
        #region  Private & Public Members

        /// <summary>
        /// Items are kept in arrival order, and duplicates are detected through
        /// ClosePopUpItem.Equals. Every add, lookup and clear takes a lock on this collection.
        /// </summary>
        private ObservableCollection<ClosePopUpItem> lstPopUpItem = new ObservableCollection<ClosePopUpItem>();
        /// <summary>
        /// Index into lstPopUpItem of the item on screen. A value of -1 means none is shown, which
        /// also makes a Previous click return early.
        /// </summary>
        private int intCurrentPopupDetail = -1;
        public delegate void OnOrderHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);
        public delegate void OnBulkOrderHandler(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff);
        private ClosedCallPopup ClosePopUpWindow;
        private OnOrderHandler OnOrderHandlerSubscriber;
        private OnBulkOrderHandler OnBulkOrderHandlerSubscriber;

        /// <summary>
        /// The explicit add and remove accessors keep one combined delegate per event, so each
        /// forwarding method below only has to test one field for null before invoking it.
        /// </summary>
        public event OnOrderHandler OnOrder
        {
            add { OnOrderHandlerSubscriber = (OnOrderHandler)Delegate.Combine(OnOrderHandlerSubscriber, value); }
            remove { OnOrderHandlerSubscriber = (OnOrderHandler)Delegate.Remove(OnOrderHandlerSubscriber, value); }
        }

        public event OnBulkOrderHandler OnBulkOrder
        {
            add { OnBulkOrderHandlerSubscriber = (OnBulkOrderHandler)Delegate.Combine(OnBulkOrderHandlerSubscriber, value); }
            remove { OnBulkOrderHandlerSubscriber = (OnBulkOrderHandler)Delegate.Remove(OnBulkOrderHandlerSubscriber, value); }
        }

        #endregion

        /// <summary>
        /// Creates and shows the window only when none exists, and wires the paging, clear, close
        /// and order events once for each new window. Every show path calls this first, so a window
        /// the user closed is rebuilt on demand.
        /// </summary>
        private void InitializeIPO()
        {
            if (ClosePopUpWindow == null)
            {
                ClosePopUpWindow = new ClosedCallPopup();
                ClosePopUpWindow.previousText.MouseLeftButtonUp += PreviousButton_MouseDown;
                ClosePopUpWindow.nextText.MouseLeftButtonUp += NextButton_MouseDown;
                ClosePopUpWindow.ClearButton.MouseLeftButtonDown += ClearButton_MouseDown;
                ClosePopUpWindow.Closed += ClosePopUpWindow_Closed;
                ClosePopUpWindow.OnOrder += OrderPadSquareOffClick;
                ClosePopUpWindow.OnBulkOrder += OrderPadOnBulkOrders;
                ClosePopUpWindow.Show();
            }
        }

        /// <summary>
        /// Handling the Clear button click event of the Window Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetPopUpList();
        }

        /// <summary>
        /// Passes a bulk order from the window to subscribers unchanged; if nobody has subscribed,
        /// the order is dropped.
        /// </summary>
        private void OrderPadOnBulkOrders(OrderInfo orderInfo, List<OrderInfo> OrderInfoList,bool isSqrOff)
        {
            if (OnBulkOrderHandlerSubscriber != null)
            {
                OnBulkOrderHandlerSubscriber(orderInfo, OrderInfoList, isSqrOff);
            }
        }

        /// <summary>
        /// Triggered when an order is sent from the Close PopUp Window
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="mktAction"></param>       
        private void OrderPadSquareOffClick(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            // A single order from the window is dropped when no subscriber is attached.
            if (OnOrderHandlerSubscriber != null)
            {
                OnOrderHandlerSubscriber(orderInfo, mktAction);
            }
        }

        /// <summary>
        /// Triggered when Close PopUp Window is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>       
        void ClosePopUpWindow_Closed(object sender, EventArgs e)
        {
            // All three resets are needed together. Without nulling the field, InitializeIPO would
            // keep the closed window instead of creating a new one, and a stale index could point
            // past the cleared list.
            ResetPopUpList();
            intCurrentPopupDetail = -1;
            ClosePopUpWindow = null;
        }

        /// <summary>
        /// Triggered when Previous Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>       
        private void PreviousButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // At the first item (index 0), or with nothing shown (-1), there is no earlier
                // item to page to.
                if (intCurrentPopupDetail <= 0)
                {
                    return;
                }
                else
                {
                    intCurrentPopupDetail--;
                    // Rebuilds the window if it was closed, then shows the earlier item along with
                    // the list count and its index. For example, index 2 of 5 moves to index 1.
                    InitializeIPO();
                    this.ClosePopUpWindow.ShowClosedCall(lstPopUpItem[intCurrentPopupDetail], lstPopUpItem.Count, intCurrentPopupDetail);
                }
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("PreviousButton_MouseDown", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Triggered when NEXT Button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>       
        private void NextButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With 5 items, index 4 is the last one and the click is ignored. With an empty
                // list, Count - 1 is -1, so an index of -1 also returns here.
                if (intCurrentPopupDetail >= this.lstPopUpItem.Count - 1)
                {
                    return;
                }
                else
                {
                    intCurrentPopupDetail++;
                    InitializeIPO();
                    this.ClosePopUpWindow.ShowClosedCall(lstPopUpItem[intCurrentPopupDetail], lstPopUpItem.Count, intCurrentPopupDetail);
                }
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("NextButton_MouseDown", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Builds one popup item from a group of square-off rows and shows it immediately. Display
        /// fields come from the first row, and only the research IDs are gathered from every row.
        /// An empty collection throws at resSqOffDataList[0], and the catch reports the exception.
        /// </summary>
        public void DisplayText(ObservableCollection<ResSqOffData> resSqOffDataList)
        {
            try
            {
                StringBuilder strResearchIDList = new StringBuilder();

                // Gathers every row's research ID into one comma-separated string, which becomes
                // the item's MasterResearchID.
                foreach (ResSqOffData resSqOff in resSqOffDataList)
                {
                    strResearchIDList.Append(resSqOff.MasterResearchID + ",");
                }

                if (strResearchIDList.Length != 0)
                {
                    strResearchIDList.Remove(strResearchIDList.Length - 2, 2);
                }

                string resID = strResearchIDList.ToString();
                string exitPrice = string.Empty;
                // An exit price is shown only for a single-row group. GetBuySellStr with an empty
                // second price returns only the formatted first price: "250.5" becomes "₹250.5",
                // while "0" or text that does not parse gives an empty string.
                if (resSqOffDataList.Count == 1)
                {
                    exitPrice = GetBuySellStr( resSqOffDataList[0].ExitPrice,string.Empty);       
                }

                DisplayText(new ClosePopUpItem()
                {
                    ProductType = resSqOffDataList[0].ProductType,
                    Recommendation = resSqOffDataList[0].Recommendation,
                    ScripName = resSqOffDataList[0].ScripName,
                    BuySellRange = GetBuySellStr(resSqOffDataList[0].BuySellRate1, resSqOffDataList[0].BuySellRate2),
                    CreatedDateTime = resSqOffDataList[0].CreatedDate,
                    Result = resSqOffDataList[0].CloseCallType,
                    Message = resSqOffDataList[0].Message,
                    Source = resSqOffDataList[0].Source,
                    UpdatedDateTime = "",
                    MasterResearchID = resID,
                    ExitPrice= exitPrice,
                    ResSqOffDataList = resSqOffDataList
                });
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("DisplayText", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Adds the item, or reselects an equal item already in the list, shows it, and then plays
        /// the alert set up for research closes. Dispatcher.CurrentDispatcher belongs to the
        /// calling thread, so the delegate runs on that thread before Invoke returns.
        /// </summary>
        public void DisplayText(ClosePopUpItem popUpItem)
        {
            try
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                {
                    AddAndShowResSqOffCall(popUpItem);

                    //Enabling sound for Close Outs
                    if (Global.UserSettings.Reference.lstBeepList != null && Global.UserSettings.Reference.lstBeepList.Count > 0)
                    {
                        // Only the first checked entry of type "ResearchClose" counts. When no
                        // such entry is checked, no sound plays.
                        SoundBeepType objStockUpdate = Global.UserSettings.Reference.lstBeepList.FirstOrDefault(item => item.Type == "ResearchClose" && item.IsChecked);

                        if (objStockUpdate != null)
                        {
                            // The entry's string form chooses the sound. The default value gives a
                            // fixed Utils.BeepSound(500, 500). Any other value uses its second
                            // underscore-separated part as a .wav name under SoundWavFile next to
                            // the executable, so "X_Chime" plays SoundWavFile\Chime.wav.
                            if (objStockUpdate.ToString().Equals(Constants.Service.DEFAULT))
                            {
                                Utils.BeepSound(500, 500);
                            }
                            else
                            {
                                string[] res = objStockUpdate.ToString().Split('_');
                                string fileName = Global.Utility.ExecutablePath() + "\\SoundWavFile\\" + res[1] + ".wav";

                                // A missing file means no sound is played. SoundPlayer.Play starts
                                // playback asynchronously, so showing the popup does not wait for
                                // the sound to finish.
                                if (Utils.FileExists(fileName))
                                {
                                    new System.Media.SoundPlayer(fileName).Play();
                                }
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("DisplayText", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Adds the item to the list and shows it in the popup
        /// </summary>
        /// <param name="popUpItem"></param>
        private void AddAndShowResSqOffCall(ClosePopUpItem popUpItem)
        {
            try
            {
                // A new item is appended and becomes the current one. An equal item already in the
                // list is not added again; the index moves to the listed copy instead, so a
                // repeated alert shows the earlier entry's position.
                lock (lstPopUpItem)
                {
                    if (!lstPopUpItem.Contains(popUpItem))
                    {
                        lstPopUpItem.Add(popUpItem);
                        intCurrentPopupDetail = lstPopUpItem.Count - 1;
                    }
                    else
                    {
                        intCurrentPopupDetail = lstPopUpItem.IndexOf(popUpItem);
                    }
                }

                // Creating the window, applying settings and displaying the item all happen
                // outside the lock. InitializeIPO must run before SetPopUpConfig, which uses the
                // window without a null check.
                InitializeIPO();
                SetPopUpConfig();
                this.ClosePopUpWindow.ShowClosedCall(popUpItem, lstPopUpItem.Count, intCurrentPopupDetail);
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("AddResSqOffCall", ex, "", ex.Message));
            }

        }

        /// <summary>
        /// Queues the item for paging without showing it. The window, the index and the sound are
        /// left unchanged, so the item appears only when the user pages to it.
        /// </summary>
        public void AddResSqOffCall(ClosePopUpItem popUpItem)
        {
            try
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                {

                    QueueResSqOffCall(popUpItem);
                }));
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("AddResSqOffCall", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// AddResSqOffCall
        /// </summary>
        /// <param name="resSqOffDataList"></param>
        public void AddResSqOffCall(ObservableCollection<ResSqOffData> resSqOffDataList)
        {
            try
            {
                // Builds the item with the same rules as DisplayText(ObservableCollection): fields
                // from the first row, IDs from every row, and an exit price only for a single row.
                // The difference is that the item is queued, not shown.
                StringBuilder strResearchIDList = new StringBuilder();

                foreach (ResSqOffData resSqOff in resSqOffDataList)
                {
                    strResearchIDList.Append(resSqOff.MasterResearchID + ",");
                }

                if (strResearchIDList.Length != 0)
                {
                    strResearchIDList.Remove(strResearchIDList.Length - 2, 2);
                }

                string resID = strResearchIDList.ToString();
                string exitPrice = string.Empty;
                if (resSqOffDataList.Count == 1)
                {
                    exitPrice = GetBuySellStr( resSqOffDataList[0].ExitPrice,string.Empty);             
                }

                AddResSqOffCall(new ClosePopUpItem()
                {
                    ProductType = resSqOffDataList[0].ProductType,
                    Recommendation = resSqOffDataList[0].Recommendation,
                    ScripName = resSqOffDataList[0].ScripName,
                    BuySellRange = GetBuySellStr(resSqOffDataList[0].BuySellRate1, resSqOffDataList[0].BuySellRate2),
                    CreatedDateTime = resSqOffDataList[0].CreatedDate,
                    Result = resSqOffDataList[0].CloseCallType,
                    Message = resSqOffDataList[0].Message,
                    Source = resSqOffDataList[0].Source,
                    UpdatedDateTime = "",
                    MasterResearchID = resID,
                    ExitPrice=exitPrice,
                    ResSqOffDataList = resSqOffDataList
                });
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("AddResSqOffCall", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Adds the item to the list without showing it
        /// </summary>
        /// <param name="popUpItem"></param>
        private void QueueResSqOffCall(ClosePopUpItem popUpItem)
        {
            try
            {
                lock (lstPopUpItem)
                {
                    // Unlike AddAndShowResSqOffCall, a duplicate is simply ignored and
                    // intCurrentPopupDetail stays where it is.
                    if (!lstPopUpItem.Contains(popUpItem))
                    {
                        lstPopUpItem.Add(popUpItem);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("AddResSqOffCall", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Formats a price or a price range from two strings. Empty or unparsable text counts as 0,
        /// and a side that is 0 is left out. For example, "100" and "105.5" give "₹100 - ₹105.5",
        /// "100" and "" give "₹100", and 0 on both sides gives an empty string.
        /// </summary>
        private static string GetBuySellStr(string strBuyPrice, string strSellPrice)
        {
            var str = string.Empty;

            double dblBuyPrice;
            if (!Double.TryParse(strBuyPrice, out dblBuyPrice))
                dblBuyPrice = 0.0;

            double dblSellPrice;
            if (!Double.TryParse(strSellPrice, out dblSellPrice))
                dblSellPrice = 0.0;


            if (dblBuyPrice != 0.0 && dblSellPrice != 0.0)
                str = NumberFormat(dblBuyPrice.ToString()) + " - " + NumberFormat(dblSellPrice.ToString());
            else if (dblBuyPrice != 0.0 && dblSellPrice == 0.0)
                str = NumberFormat(dblBuyPrice.ToString());
            else if (dblBuyPrice == 0.0 && dblSellPrice != 0.0)
                str = NumberFormat(dblSellPrice.ToString());
            return str;
        }

        /// <summary>
        /// Sets the PopupWindow Config
        /// </summary>
        public void SetPopUpConfig()
        {
            // Both user settings have a floor: opacity below 0.5 becomes 0.5, and a duration below
            // 5 becomes 5. A duration of 3 therefore sets HideAfter to 5000, while the animation
            // duration is always 1000.
            int intDuration = Global.UserSettings.Reference.ResAlertDuration;
            double dblOpacity = Global.UserSettings.Reference.ResAlertOpacity;

            if (dblOpacity < 0.5)
                dblOpacity = 0.5;
            if (intDuration < 5)
                intDuration = 5;

            ClosePopUpWindow.AnimationDuration = 1000;
            ClosePopUpWindow.HideAfter = intDuration * 1000;
            ClosePopUpWindow.Opacity = dblOpacity;
        }

        public void CloseWindow()
        {
            try
            {
                // Closes the window through the main WPF window's dispatcher, so this can be
                // called from another thread. The list and index are reset by the Closed handler,
                // not here.
                Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(CloseClosePopup));
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("CloseWindow", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// Empties the list but leaves intCurrentPopupDetail and the window as they are. The Clear
        /// button calls this, and the close handler resets the index itself.
        /// </summary>
        public void ResetPopUpList()
        {
            try
            {
                lock (lstPopUpItem)
                {
                    lstPopUpItem.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralException.Report(GeneralEvents.Reference, this, Utils.GetExceptionData("ResetPopUpList", ex, "", ex.Message));
            }
        }

        /// <summary>
        /// To show value in B/S ranges
        /// </summary>
        /// <param name="strPrice"></param>
        /// <returns></returns>
        private static string NumberFormat(string strPrice)
        {
            // Parses the text again and renders it through decimal with a rupee sign, so "1250.5"
            // gives "₹1250.5". Text that does not parse is returned trimmed, without a sign.
            double dblPrice;
            if (Double.TryParse(strPrice.Trim(), out dblPrice))
                return string.Format("₹{0}", Convert.ToDecimal(dblPrice.ToString()));
            else
                return strPrice.Trim();
        }

        private void CloseClosePopup()
        {
            // With no window open, this only clears the field. With a window open, Close raises
            // Closed, whose handler also nulls the field and clears the list.
            if (ClosePopUpWindow != null)
                ClosePopUpWindow.Close();
            ClosePopUpWindow = null;
        }
    }

}
