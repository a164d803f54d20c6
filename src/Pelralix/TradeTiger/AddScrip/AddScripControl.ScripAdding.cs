/*
 * Part of the add-scrip control that takes in scrip master lists, filters them, and turns the
 * user's selections into market-watch items for the host. LoadScrip stores each exchange's
 * dictionary in its own field and then refreshes the filter or combo that depends on it.
 * GetCashScripList and UpdateGlobalList build ordered or filtered subsets of cash scrips, the
 * latter into the shared GlobalList under a lock. btnAdd_Click reads the selected tab and maps
 * each selected row to a MarketWatchItem with a segment and token. For derivative and currency
 * rows it can add a paired contract, and it raises OnAddScrip once with the whole batch. Except in
 * GetCashScripList, exceptions are reported through GeneralEvents instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;
using System.Windows.Threading;
using System.Globalization;
using System.Threading;


namespace Pelralix.TradeTiger.AddScrip
{
    /// <summary>
    /// Interaction logic for AddScripControl.xaml
    /// </summary>
    public partial class AddScripControl : UserControl
    {
        /// <summary>
        /// Builds the result in four passes over the same input, one for each of the predicates F,
        /// G, H and I, and concatenates them, so all matches of F come first, then those of G, then
        /// H, then I. The first three passes sort by key and the last keeps input order. An entry
        /// matching several predicates appears once per match, and an entry matching none is
        /// dropped. A null input throws ArgumentNullException from LINQ, and nothing here catches
        /// it.
        /// </summary>
        List<CashScripMaster> GetCashScripList(List<KeyValuePair<string, CashScripMaster>>  filterdwatchlist_)
        {
            List<CashScripMaster> lst = new List<CashScripMaster>();
            lst.AddRange((from list in filterdwatchlist_ where F(list) orderby list.Key select list.Value).ToList());
            lst.AddRange((from list in filterdwatchlist_ where G(list) orderby list.Key select list.Value).ToList());
            lst.AddRange((from list in filterdwatchlist_ where H(list) orderby list.Key select list.Value).ToList());
            lst.AddRange((from list in filterdwatchlist_ where I(list) select list.Value).ToList());
            return lst;
        }

        /// <summary>
        /// Adds to GlobalList each scrip that has at least one SCRIP_STATUS entry equal to the text
        /// field once underscores are removed, compared without regard to case. For example, a
        /// status of "ab_c" matches a text of "ABC". The Contains check keeps the same scrip from
        /// being added twice, whether several of its statuses match or the method runs again with
        /// the same scrips.
        /// </summary>
        void UpdateGlobalList(List<KeyValuePair<string,CashScripMaster>> dicSymToCashMst)
        {
            try
            {
                // The Contains check and the Add both run under the lock on GlobalList, so other
                // code that locks the same object never sees them interleaved.
                lock (GlobalList)
                {

                    foreach (KeyValuePair<string, CashScripMaster> scripItem in dicSymToCashMst)
                    {
                        //Code added for object reference null
                        if (scripItem.Value.SCRIP_STATUS != null)
                        {
                            if (scripItem.Value.SCRIP_STATUS.Length != 0)
                            {
                                for (int i = 0; i < scripItem.Value.SCRIP_STATUS.Length; i++)
                                {
                                    // Each matching status triggers its own Contains check, but
                                    // only the first match actually adds the scrip.
                                    if (string.Equals(scripItem.Value.SCRIP_STATUS[i].Replace("_", ""), text, StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!GlobalList.Contains(scripItem.Value))
                                        {
                                            GlobalList.Add(scripItem.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
          
            }
            catch(Exception ex)
            {
                // A failure partway through leaves the scrips already added in GlobalList. The
                // exception is only reported, so the caller cannot tell that the update stopped
                // early.
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "UpdateGlobalList Exception" + ex.Message + "\n" + ex.StackTrace);

            }
        }

        ///Event dedicated for preview key down event for search textbox
        private void OnPreviewKeyDown(Object sender, KeyEventArgs e, string title)
        {
            try
            {
                string strChar = string.Empty;
                // strChar combines the key, the current keyboard layout id and the toggle state.
                // Below, each underscore in the box text is replaced by this whole string before
                // the text is passed on.
                strChar = "Inside OnPreviewKeyDown of Add Mutiple Scrip  \nKey=  " + e.Key.ToString() + " ,\tCurrent Keyboard Layout ID=  " + InputLanguageManager.Current.CurrentInputLanguage.KeyboardLayoutId.ToString() + "   ,\tIsTooggled=  " + e.IsToggled.ToString();
                // Input is forwarded to OnAddScripMB only while the add-scrip box has focus and a handler is
                // attached.
                if (isAddScripFocused)
                {
                    if (OnAddScripMB != null)
                    {
                        var txtBox = sender as TextBox;
                        // Only a TextBox sender forwards anything. The title argument goes through
                        // unchanged as the first parameter of OnAddScripMB.
                        if (txtBox != null) OnAddScripMB(title, txtBox.Text.Replace("_", strChar));
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure, including one while building strChar, is reported here. e.Handled
                // is never set, so the key press carries on to the control either way.
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "OnPreviewKeyDown Exception" + exc.Message + "\n" + exc.StackTrace);
            }
        }

        /// LoadScrip Add Scrip Multiple , To Assign Scrip Master list
        /// <param name="exchange">Current context exchange</param>
        /// <param name="dicScrip">Scrip List to perform search</param>
        public void LoadScrip(string exchange, object dicScrip)
        {
            try
            {
                // The exchange name is upper-cased first, so "nfo" and "NFO" select the same case.
                // A null exchange throws here, and the last catch reports it.
                switch (exchange.ToUpper(CultureInfo.CurrentCulture))
                {
                    case "NSE":
                        // dicScrip is cast to the dictionary type of the chosen exchange. A
                        // mismatched type throws InvalidCastException, which the last catch
                        // reports, and the field keeps its old value. Each exchange has its own
                        // field, so loading one never replaces another's list, and an unlisted
                        // exchange stores nothing.
                        GlobalDictCashListNC = (Dictionary<string, CashScripMaster>)dicScrip;
                        break;
                    case "BSE":
                        GlobalDictCashList = (Dictionary<string, CashScripMaster>)dicScrip;
                        break;
                    case "NCDX":
                        GlobalDictCommList = (Dictionary<string, CommScripMaster>)dicScrip;
                        break;
                    case "MCXCOMM":
                        GlobalDictCommListAll = (Dictionary<string, CommScripMaster>)dicScrip;
                        break;
                    case "NFO":
                        GlobalDictDerList = (Dictionary<string, DerScripMaster>)dicScrip;
                        break;
                    case "BFO":
                        GlobalDictFutList = (Dictionary<string, DerScripMaster>)dicScrip;
                        break;
                    case "CURRENCY":
                        GlobalDictCurList = (Dictionary<string, CurrencyScripMaster>)dicScrip;
                        break;
                    case "MCXSX_CUR":
                        GlobalDictCurListAll = (Dictionary<string, CurrencyScripMaster>)dicScrip;
                        break;
                }

                // Only NFO, BFO, CURRENCY and NCDX trigger a follow-up step. NSE, BSE, MCXCOMM and
                // MCXSX_CUR just store the dictionary, and NFO and BFO share LoadDerivativeScrips.
                if (exchange.ToUpper(CultureInfo.CurrentCulture) == "NFO")
                {
                    LoadDerivativeScrips();
                }
                else if (exchange.ToUpper(CultureInfo.CurrentCulture) == "BFO")
                {
                    LoadDerivativeScrips();
                }
                else if (exchange.ToUpper(CultureInfo.CurrentCulture) == "CURRENCY")
                {
                    LoadCurrencyFilters();
                }
                else if (exchange.ToUpper(CultureInfo.CurrentCulture) == "NCDX")
                {
                    // WPF controls may only be touched on their dispatcher thread. A call from
                    // another thread therefore queues ResetSelection with BeginInvoke and returns
                    // without waiting for it to run.
                    if (cmbExchangeCommodity.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        cmbExchangeCommodity.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ResetSelection));
                    }
                    else
                    {
                        // Setting -1 before 0 makes the combo raise a selection change even when
                        // index 0 was already selected, because assigning the current index again
                        // raises no event.
                        cmbExchangeCommodity.SelectedIndex = -1;
                        cmbExchangeCommodity.SelectedIndex = 0;
                    }
                }
            }

            catch (ArgumentNullException anExc)
            {
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "LoadScrip Exception" + anExc.Message + "\n" + anExc.StackTrace);
            }
            catch (InvalidEnumArgumentException ieExc)
            {
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "LoadScrip Exception" + ieExc.Message + "\n" + ieExc.StackTrace);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "LoadScrip Exception" + exc.Message + "\n" + exc.StackTrace);
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The whole click does nothing unless OnAddScrip has a handler. The selected tab
                // decides which list is read and which segment rules apply. A tab index outside 0
                // to 5 leaves the batch empty, so nothing is raised, but the search box is still
                // cleared.
                string strSegment = string.Empty;
                if (OnAddScrip != null)
                {
                    var toReturnList = new List<MarketWatchItem>();
                    int token;

                    ///Loop through each scrip selected
                    switch (tabAddScrip.SelectedIndex)
                    {
                        case 0:
                            // Index 0 gives NSE and any other index gives BSE. With index 2, each
                            // row's Series can override this: BE gives NSE and DRVTV gives BSE.
                            // Any other series keeps the segment left by the previous row.
                            strSegment = cmbExchange.SelectedIndex == 0 ? "NSE" : "BSE";
                            foreach (CashScripMaster ScripItemMstr in lvEquity.SelectedItems)
                            {
                                if (cmbExchange.SelectedIndex == 2)
                                {
                                    if (ScripItemMstr.Series == "BE")
                                    {
                                        strSegment = "NSE";
                                    }
                                    else if (ScripItemMstr.Series == "DRVTV")
                                    {
                                        strSegment = "BSE";
                                    }
                                }

                                toReturnList.Add(new MarketWatchItem { Segment = strSegment, Token = ScripItemMstr.ScripCode, Symbol = ScripItemMstr.ScripName });

                            }
                            break;
                        case 1:
                            // If tabAddScrip has no TabItem at position 0, the method returns at
                            // once, without raising OnAddScrip or clearing the search box.
                            var cliSTPIndex = tabAddScrip.Items[0] as TabItem;
                            if (cliSTPIndex is null) return;
                            // With the first tab collapsed, the rows are read as DerScripMaster,
                            // and each is sent together with a paired contract built from its name
                            // and code. Otherwise the rows are read as MarketWatchItem and sent as
                            // they are, with no pairing.
                            if (cliSTPIndex.Visibility == Visibility.Collapsed)
                            {
                                foreach (DerScripMaster item in lvwDerivativeScrips.SelectedItems)
                                {
                                    toReturnList.Add(new MarketWatchItem { Segment = "NFO", Token = item.ScripCode, Symbol = item.ScripName });
                                    // ScripName must split into at least four parts on
                                    // underscores. Fewer parts throws IndexOutOfRangeException,
                                    // which the outer catch reports, so nothing from this click is
                                    // sent.
                                    var symbolInfo = item.ScripName.Split(Convert.ToChar("_"));
                                    var symbolName = symbolInfo[0];
                                    var optionType = symbolInfo[1];
                                    var expiry = symbolInfo[2];
                                    var strikePrice = symbolInfo[3];

                                    // The third part is swapped for its counterpart, CE with PE
                                    // and O with F. The two ifs cannot both change it, since a
                                    // swapped CE or PE is never O or F. Any other value is kept as
                                    // it is, and the pair then gets no token below.
                                    if (expiry == "CE")
                                    {
                                        expiry = "PE";
                                    }
                                    else if (expiry == "PE")
                                    {
                                        expiry = "CE";
                                    }
                                    if (expiry == "O")
                                    {
                                        expiry = "F";
                                    }
                                    else if (expiry == "F")
                                    {
                                        expiry = "O";
                                    }
                                    var getCompleteSymbol = string.Concat(symbolName, "_", optionType, "_", expiry, "_", strikePrice);
                                    var toAddItem = new MarketWatchItem { Series = item.Series, Segment = "NFO" };
                                    // Worked example: a row "ABC_X_CE_100" with ScripCode "5000"
                                    // gives the pair "ABC_X_PE_100" with token 5001. A PE row gets
                                    // a CE pair at its code minus one. An O row pairs with F at
                                    // plus one, and an F row with O at minus one. A ScripCode that
                                    // is not an integer throws FormatException.
                                    if (expiry == "CE" || expiry == "O")
                                    {
                                        token = Convert.ToInt32(item.ScripCode, CultureInfo.CurrentCulture) - 1;
                                        toAddItem.Token = token.ToString(CultureInfo.CurrentCulture);
                                    }
                                    else if (expiry == "PE" || expiry == "F")
                                    {
                                        token = Convert.ToInt32(item.ScripCode, CultureInfo.CurrentCulture) + 1;
                                        toAddItem.Token = token.ToString(CultureInfo.CurrentCulture);
                                    }
                                    toAddItem.Symbol = getCompleteSymbol;

                                    // The pair is left out when IsSymbolAlreadyExistInListBox
                                    // finds its symbol. The selected row itself has already been
                                    // added either way.
                                    if (!IsSymbolAlreadyExistInListBox(toAddItem))
                                    {
                                        toReturnList.Add(toAddItem);
                                    }
                                }
                            }
                            else
                            {
                                foreach (MarketWatchItem item in lvwDerivativeScrips.SelectedItems)
                                {
                                    toReturnList.Add(item);
                                }
                            }
                            break;
                        case 2:
                            var cliDERIndex = tabAddScrip.Items[0] as TabItem;
                            // Same pairing rules as tab 1, applied to the lvwCurrencyScrips list.
                            if (cliDERIndex != null && cliDERIndex.Visibility == Visibility.Collapsed)
                            {
                                foreach (CurrencyScripMaster item in lvwCurrencyScrips.SelectedItems)
                                {
                                    toReturnList.Add(new MarketWatchItem { Segment = "CURRENCY", Token = item.ScripCode, Symbol = item.ScripName });
                                    // The split, swap and token arithmetic here follow the
                                    // derivative tab exactly, so the same four-part name and
                                    // integer code are required.
                                    var symbolInfo = item.ScripName.Split(Convert.ToChar("_"));
                                    var symbolName = symbolInfo[0];
                                    var optionType = symbolInfo[1];
                                    var expiry = symbolInfo[2];
                                    var strikePrice = symbolInfo[3];

                                    if (expiry == "CE")
                                    {
                                        expiry = "PE";
                                    }
                                    else if (expiry == "PE")
                                    {
                                        expiry = "CE";
                                    }
                                    if (expiry == "O")
                                    {
                                        expiry = "F";
                                    }
                                    else if (expiry == "F")
                                    {
                                        expiry = "O";
                                    }
                                    var getCompleteSymbol = string.Concat(symbolName, "_", optionType, "_", expiry, "_", strikePrice);
                                    var toAddItem = new MarketWatchItem { Series = item.Series, Segment = "NFO" };
                                    if (expiry == "CE" || expiry == "O")
                                    {
                                        token = Convert.ToInt32(item.ScripCode, CultureInfo.CurrentCulture) - 1;
                                        toAddItem.Token = token.ToString(CultureInfo.CurrentCulture);
                                    }
                                    else if (expiry == "PE" || expiry == "F")
                                    {
                                        token = Convert.ToInt32(item.ScripCode, CultureInfo.CurrentCulture) + 1;
                                        toAddItem.Token = token.ToString(CultureInfo.CurrentCulture);
                                    }
                                    toAddItem.Symbol = getCompleteSymbol;

                                    if (!IsSymbolAlreadyExistInListBox(toAddItem))
                                    {
                                        toReturnList.Add(toAddItem);
                                    }
                                }
                            }
                            else
                            {
                                // With the first tab visible, the selected currency rows are read
                                // as MarketWatchItem and sent unchanged, without a pair.
                                foreach (MarketWatchItem item in lvwCurrencyScrips.SelectedItems)
                                {
                                    toReturnList.Add(item);
                                }
                            }
                            break;
                        /// Futures Commodity selected
                        case 3:
                            // The combo sets only a starting value. Every row then takes NCDX when
                            // its InstrumentType is SERIES_502 and MCXCOMM otherwise, so the
                            // segments sent depend on the rows alone.
                            strSegment = cmbExchangeCommodity.SelectedIndex == 0 ? "NCDX" : "MCXCOMM";
                            foreach (CommScripMaster item in lvCommodity.SelectedItems)
                            {
                                if (item.InstrumentType == "SERIES_502")
                                {
                                    strSegment = "NCDX";
                                }
                                else
                                {
                                    strSegment = "MCXCOMM";
                                }
                                toReturnList.Add(new MarketWatchItem { Segment = strSegment, Token = item.ScripCode, Symbol = item.ScripName });
                            }
                            break;
                        case 4:
                            // Unlike the equity tab, index 0 here gives BSE and any other index
                            // gives NSE. Index 2 applies the same BE and DRVTV overrides, row by
                            // row.
                            strSegment = cmbExchangeBd.SelectedIndex == 0 ? "BSE" : "NSE";
                            foreach (CashScripMaster item in lvBond.SelectedItems)
                            {
                                if (cmbExchangeBd.SelectedIndex == 2)
                                {
                                    if (item.Series == "BE")
                                    {
                                        strSegment = "NSE";
                                    }
                                    else if (item.Series == "DRVTV")
                                    {
                                        strSegment = "BSE";
                                    }
                                }
                                toReturnList.Add(new MarketWatchItem { Segment = strSegment, Token = item.ScripCode, Symbol = item.ScripName });
                            }
                            break;
                        case 5:
                            // Each listed series sets its own segment. A series not in this chain
                            // keeps the segment of the item before it, or the one from cmbExchangeIndices for the
                            // first item.
                            strSegment = cmbExchangeIndices.SelectedIndex == 0 ? "BSE" : "NSE";
                            // For example, with NSE chosen in cmbExchangeIndices, rows with series
                            // SERIES_331, X and BE are sent as CURRENCY, CURRENCY and NSE.
                            foreach (CashScripMaster item in lvIndices.SelectedItems)
                            {
                                if (item.Series == "BE")
                                {
                                    strSegment = "NSE";
                                }
                                else if (item.Series == "DRVTV")
                                {
                                    strSegment = "BSE";
                                }
                                else if (item.Series == "SERIES_309")
                                {
                                    strSegment = "NFO";
                                }
                                else if (item.Series == "SERIES_320")
                                {
                                    strSegment = "BFO";
                                }
                                else if (item.Series == "SERIES_502")
                                {
                                    strSegment = "NCDX";
                                }
                                else if (item.Series == "SERIES_361")
                                {
                                    strSegment = "MCXCOMM";
                                }
                                else if (item.Series == "SERIES_346")
                                {
                                    strSegment = "MCXSX_CUR";
                                }
                                else if (item.Series == "SERIES_331")
                                {
                                    strSegment = "CURRENCY";
                                }
                                toReturnList.Add(new MarketWatchItem { Segment = strSegment, Token = item.ScripCode, Symbol = item.ScripName });
                            }
                            break;
                    }
                    // All rows from one click go to OnAddScrip in a single call, tagged with
                    // OpenFrom. An empty batch raises nothing.
                    if (toReturnList.Count > 0) OnAddScrip(OpenFrom, toReturnList);

                    ///Do cleanup after search and add
                    txtScrNameEq.Clear();
                    txtScrNameEq.Focus();
                }
            }
            catch (System.InvalidOperationException aex)
            {
                // An exception anywhere above skips sending the batch, clearing the box and moving
                // focus, so the rows collected so far are dropped.
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "Exception in Search Add Button" + aex.Message + "\n" + aex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnGeneralExceptionEvents(this, "Exception in Search Add Button" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks whether the symbol is already in the list
        /// </summary>
        /// <param name="e"></param>
        private bool IsSymbolAlreadyExistInListBox(MarketWatchItem e)
        {
            try
            {
                // Returns false at once when lvwDerivativeScrips has no rows. Otherwise it
                // compares the symbol only against the rows currently selected in that list, not
                // all of its rows, using exact, case-sensitive string equality.
                if (lvwDerivativeScrips.Items.Count == 0)
                { return false; }

                else
                {
                    // Each selected row is read as a MarketWatchItem. A row of another type throws
                    // InvalidCastException, which is reported below, and the method then returns
                    // false.
                    foreach (MarketWatchItem item in lvwDerivativeScrips.SelectedItems)
                    {
                        if (item.Symbol == e.Symbol.ToString())
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (ArgumentException ex)
            { GeneralEvents.Reference.OnGeneralExceptionEvents(this, ex.ToString()); }
            catch (Exception ex)
            { GeneralEvents.Reference.OnGeneralExceptionEvents(this, ex.ToString()); }
            // Reached only after a reported exception, so a failed check counts as not found and
            // the caller adds the pair.
            return false;
        }
    }
}
