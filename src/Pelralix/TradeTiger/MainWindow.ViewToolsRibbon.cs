/*
 * Ribbon click handlers for the main window's view and tools commands. Each handler reads shared
 * static state: the market watch collection keyed by Constants.LastFocusedMarketWatch, the session
 * and user type, and the terminal lock flags. Depending on that state it opens a web link, toggles
 * a display setting, or opens a docked tool window, and it shows a warning box when a precondition
 * is not met. Handlers that open windows first create the window under a string key and then pass
 * the same key to GlobalMethods.ManageWindowState. Most handlers catch every exception and only
 * write it to the log, so a failed click leaves the UI as it was.
 */
using System;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        #region User Setting ShortKey command def

        private void Contract_Click(object sender, RoutedEventArgs e)
        {
            ScripContractFile();
        }

        /// <summary>
        /// The selected scrip is read from the last focused market watch, with no order type and no
        /// trade type. The method then branches on the exchange code that Get_exchange returns. If
        /// the focused watch key is absent, or the code is not one of the five listed, nothing
        /// opens and no message is shown.
        /// </summary>
        private void ScripContractFile()
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    OrderInfo orderInfo = GlobalMethods.GetScripInfo(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], Constants.OrderType.None, Constants.OrderTradeType.None);

                    // The comparisons are case-sensitive string equality, and Get_exchange is
                    // called again for each comparison in the else-if chain.
                    if (GlobalMethods.Get_exchange(orderInfo).Equals("NC") || GlobalMethods.Get_exchange(orderInfo).Equals("MC"))
                    {
                        // For NC and MC the link is built from the instrument ticker and opened in
                        // secure mode, with the contract specification title.
                        string url = WebLinks.LinkScripContract(GlobalMethods.GetinstTicker(orderInfo));

                        WebLinks.OpenWebLink(this, url, GlobalFieldNames.ScripContractSpecification, WebLinks.OpenSecure);
                    }
                    else if (GlobalMethods.Get_exchange(orderInfo).Equals("NF") || GlobalMethods.Get_exchange(orderInfo).Equals("MF"))
                    {
                        // For NF and MF the link is not built from the ticker. It is built from
                        // the path that ReplaceFO_Month returns, with ScripContractSuffix
                        // appended, and it opens in a new window with an empty title.
                        string completePath = GlobalMethods.ReplaceFO_Month(orderInfo);

                        string url = string.Concat(WebLinks.LinkScripContract_2(completePath), WebLinks.ScripContractSuffix);
                        WebLinks.OpenWebLink(this, url, "", WebLinks.OpenNewWindow);
                    }
                    else if (GlobalMethods.Get_exchange(orderInfo).Equals("NX"))
                    {
                        // NX uses a third ticker-based link form, and Constants.itchAcVer is
                        // passed as the title argument.
                        string url = WebLinks.LinkScripContract_3(GlobalMethods.GetinstTicker(orderInfo));
                        WebLinks.OpenWebLink(this, url, Constants.itchAcVer, WebLinks.OpenNewWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                // ToString includes the stack trace in the log entry.
                Logger.Logger.Write(ex.ToString());
            }
            return;
        }

        private void ScriptMargin_Click(object sender, RoutedEventArgs e)
        {
            ScripMargin();
        }

        /// <summary>
        /// This method has three outcomes. With no session it shows the login warning. For broker
        /// and branch users it opens the margin link for the selected customer or warns. For every
        /// other user type it opens the margin link suffixed with the user's own UserID.
        /// </summary>
        private void ScripMargin()
        {
            try
            {
                // A SessionID of zero is treated as not logged in.
                if (Constants.SessionID != 0)
                {
                    // For these two user types the URL suffix is the customer id from
                    // ReportsUtility, not Constants.UserID, and every branch inside this block
                    // returns.
                    if (((UserInfo.UserType == Constants.UserType.BrokerUser) || (UserInfo.UserType == Constants.UserType.Branch)))
                    {
                        if (!String.IsNullOrEmpty(ReportServices.ReportsUtility.GetCustomerId()))
                        {
                            // Both conditions must hold: the login customer count must be above
                            // zero and the id must equal Constants.cst_group. Any other non-empty
                            // id falls through to the same NoCustSelect warning as an empty id.
                            if ((MyValues.MyValue.CountMFOLoginCustomers(ReportServices.ReportsUtility.GetCustomerId()) > 0) && (String.Equals(ReportServices.ReportsUtility.GetCustomerId(), Constants.cst_group)))
                            {
                                string url = string.Concat(Pelralix.TradeTiger.Links.WebLinks.LinkScripMargin, ReportServices.ReportsUtility.GetCustomerId());
                                WebLinks.OpenWebLink(this, url, "", WebLinks.OpenNewWindow);
                                // This return keeps control from falling through to the UserID
                                // link below.
                                return;
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoCustSelect, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoCustSelect, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                    }
                    // This line is reached only when a session exists and the user is neither a
                    // broker user nor a branch user.
                    string Sclink_url = string.Concat(Pelralix.TradeTiger.Links.WebLinks.LinkScripMargin, Constants.UserID);
                    WebLinks.OpenWebLink(this, Sclink_url, "", WebLinks.OpenNewWindow);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.LOGIN_FIRST_A_LITTLE, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex);
            }
        }

        /// <summary>
        /// The handler relies on LastFocusedMarketWatch naming an existing entry whenever the
        /// collection is non-empty, because it indexes without a ContainsKey check. Unlike most
        /// handlers here, it has no try/catch.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].ExportToExcel();
            }
            else
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.CanNotUseExportWithoutMW, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            }
        }

        private void OptionCalcualto_Click(object sender, RoutedEventArgs e)
        {
            // A factory lambda is passed instead of an instance, which leaves it to
            // OpenKeyToolWindow whether a new calculator control is built.
            OpenKeyToolWindow(Constants.TTModules.OptionCalculator.ToString(), () => new OptionCalculator.OptionCalculatorControl());
            return;
        }

        private void GridLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handler flips the focused watch's grid lines and relabels the button to name
                // the next action. For example, if lines are visible, ShowOrHideGridLines(false)
                // hides them and the label becomes "Show Grid Line". If the key is missing, the
                // exception is logged and the label stays unchanged.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].IsHorizontalLineVisible)
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].ShowOrHideGridLines(false);
                    btnGridLine.Label = "Show Grid Line";
                }
                else
                {
                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].ShowOrHideGridLines(true);
                    btnGridLine.Label = "Hide Grid Line";
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
            return;
        }

        private void Shortcut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The settings window is created before ManageWindowState, so a window exists
                // under that key to show. Focusing tiShortcuts afterwards brings the shortcuts tab
                // forward.
                CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
                bool isShow = GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);
                bool isTabSelected = TradeTigerClient.Reference.UserSettingsWindow.tiShortcuts.Focus();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        #endregion


        #region Tools user control event

        private void ToolsAdvancedWatchList_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ToolsScanner_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ToolsHotList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The same "HotList" key must be used for both the creation call and the state
                // call, or the state call will not find the window.
                CreateHotListToolWindow("HotList");
                GlobalMethods.ManageWindowState(this, "HotList", true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
            return;
        }

        private void TopTraded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The top traded, best 20 and worst 20 handlers share this sequence and differ
                // only in the list name passed to LoadWatchList.
                OpenMarketWatchWindow("Select Watch List..", null, false, false);
                GlobalMethods.ManageWindowState(this, "Select Watch List..", true);

                // LoadWatchList is called only when the select-watch-list window reference is set
                // after opening.
                if (MainWindow.Reference.SelectWatchListWindow != null)
                {
                    MainWindow.Reference.SelectWatchListWindow.LoadWatchList("TOPTRADED");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void Best20_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenMarketWatchWindow("Select Watch List..", null, false, false);
                GlobalMethods.ManageWindowState(this, "Select Watch List..", true);

                if (MainWindow.Reference.SelectWatchListWindow != null)
                {
                    // The list name here is "BEST20".
                    MainWindow.Reference.SelectWatchListWindow.LoadWatchList("BEST20");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void Worst20_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenMarketWatchWindow("Select Watch List..", null, false, false);
                GlobalMethods.ManageWindowState(this, "Select Watch List..", true);

                if (MainWindow.Reference.SelectWatchListWindow != null)
                {
                    // The list name here is "WORST20".
                    MainWindow.Reference.SelectWatchListWindow.LoadWatchList("WORST20");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void OneClickFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenMarketWatchWindow("Select Watch List..", null, false, false);
                GlobalMethods.ManageWindowState(this, "Select Watch List..", true);

                // Unlike the three handlers above, this one has no null check. A null window
                // reference throws, and the catch block logs it.
                MainWindow.Reference.SelectWatchListWindow.ShowOneClickFilters();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void ToolsActionWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The action watch window is only created here; there is no ManageWindowState call
                // afterwards.
                CreateActionWatchToolWindow(Constants.TTModules.ActionWatch.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void ToolsBulkOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the terminal is locked the bulk order window does not open. An
                // auto-logged-in session gets the reports window through ShowSepWnd, and any other
                // session gets the unlock warning.
                if (Constants.IsTerminalLocked)
                {
                    if (Constants.IsAutoLoggedIn)
                    {
                        ShowSepWnd(GlobalFieldNames.ReportsWnd);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult myResult = CustomMessageBox.CustomMessageBox.Show(Constants.UnlockTerminal, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                }
                else
                {
                    CreateBulkOrderToolwindow(GlobalFieldNames.BulkOrderWindow, false, false, "", false);
                    // As elsewhere, the window is created first and then its state is managed
                    // under the same BulkOrderWindow key.
                    GlobalMethods.ManageWindowState(this, GlobalFieldNames.BulkOrderWindow, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void ToolsCommodity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The MCX segment window needs at least one market watch and at least one scrip
                // from the MX or NX exchange in the watches. A failure at either level shows its
                // own warning.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    if ((TradeTigerClient.Reference.FeedServerExchanges.MXExchange.ScripInMarketWatch.Count > 0) || (TradeTigerClient.Reference.FeedServerExchanges.NXExchange.ScripInMarketWatch.Count > 0))
                    {
                        ShowSegmentWindow(Constants.Segement.MCX);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.CanNotUseCommoWithoutMCX, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.CanNotUseCommoWithoutMW, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        private void ToolsDerivative_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
            {
                // This check mirrors the commodity handler, using the NF and BF exchanges and the
                // FNO segment. It has no try/catch, and when there are no market watches it shows
                // the same CanNotUseCommoWithoutMW message.
                if ((TradeTigerClient.Reference.FeedServerExchanges.NFExchange.ScripInMarketWatch.Count > 0) || (TradeTigerClient.Reference.FeedServerExchanges.BFExchange.ScripInMarketWatch.Count > 0))
                {
                    ShowSegmentWindow(Constants.Segement.FNO);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.CanNotUseDerivWithoutFNO, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            else
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult upgradeResult = CustomMessageBox.CustomMessageBox.Show(Constants.CanNotUseCommoWithoutMW, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            }
        }

        #endregion

        #region Show Seprate Window in NFO or MCX Segments








        #endregion
    }
}
