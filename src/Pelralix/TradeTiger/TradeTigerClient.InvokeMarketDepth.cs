/*
 * Opens a market depth tool window for an exchange and scrip pair, or moves an existing window
 * onto that pair, and starts its feed. The exchange and scrip may first be replaced by a fixed
 * default, depending on which application is running. Windows are kept in
 * FeedServerExchanges.DicMarketDepthCollection under keys of the form
 * "MarketDepth_{n}_{exCode}_{scripCode}". The string Constants.RecentlyOpenedMarketDepth links one
 * call to the next: each call writes "{exCode}{scripCode},{window key}" into it, and the next call
 * reads it back to find the window to reuse. After the window is bound to fresh depth data and a
 * snapshot, it is docked, positioned and sized, and the opening is written to the UAT log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    //Abstraction of all Services exposed to the client
    public sealed partial class TradeTigerClient 
    {
        #region View Methods

        /// <summary>
        /// Opens depth for exCode/scripCode. When isNew is true and the window limit allows it, a
        /// new window is registered, either the one passed in mdWindow or one created here.
        /// Otherwise the most recently opened window is taken over and re-keyed for the new scrip.
        /// ttModule names the calling module for the toolbar buttons, the window and the UAT log.
        /// Errors are logged and not rethrown, so the caller gets no sign that a call failed.
        /// </summary>
        public void InvokeMarketDepth(string exCode, string scripCode, bool isNew, MarketDepthControl mdWindow, Constants.TTModules ttModule )
        {
            // Every exception below ends in the catch at the end of the method. This includes a
            // missing dictionary key, a Substring out of range and a non-numeric scripCode passed
            // to Convert.ToInt32.
            try
            {



                // In the client layer, derivative requests from NSEFO or BSEFO are sent to the NSE
                // Nifty scrip instead.
                if (Constants.AppID == Constants.AppIDs.ClientLayer)
                {
                    if (exCode.Equals(Constants.NSEFO) || exCode.Equals(Constants.BSEFO))
                    {
                        exCode = Constants.NSE;
                        scripCode = Constants.Nifty;
                    }
                }
                // In the SBW tool the rule runs the other way: any exchange other than NSEFO or
                // BSEFO is replaced by NIFTYFUT on NSEFO. This means a request for NSE becomes
                // NSEFO/NIFTYFUT.
                if (Constants.AppID == Constants.AppIDs.SBWTool)
                {
                    if (exCode != Constants.NSEFO)
                    {
                        if (exCode != Constants.BSEFO)
                        {
                            exCode = Constants.NSEFO;
                            scripCode = Constants.NIFTYFUT;
                        }
                    }

                }
                // An empty exchange or scrip code skips all window work and the UAT log, so the
                // call does nothing.
                if (exCode.Length > 0 && scripCode.Length > 0)
                {

                    StringBuilder sb = new StringBuilder();

                    string uniqueScripDetails = sb.Append(exCode).Append(scripCode).ToString();


                    bool isReUse = false;

                    // The window work is skipped only when this pair is already registered and its
                    // registered module is MarketDepth. The UAT log below still runs in that case.
                    if (!HashScripWindowsInstanceCollection.ContainsKey(uniqueScripDetails) ||
                        !HashScripWindowsInstanceCollection[uniqueScripDetails].Equals(Constants.TTModules.MarketDepth))
                    {
                        StringBuilder htmlBuildertest = new StringBuilder();

                        string lsMdkey = String.Empty;
                        // The split gives arr[0] as the previous pair key and arr[1] as the
                        // previous window's dictionary key. With fewer than two parts there is no
                        // previous window to reuse.
                        string[] arr = Constants.RecentlyOpenedMarketDepth.Split(',');

                        // If the previous pair's exchange prefix differs from the new exCode, the
                        // window counts as reused. Reuse lets it be moved and shown again below.
                        // For example, if the previous pair was "NSE22" and the new exCode is
                        // "MCXFO", the first five characters "NSE22" do not match, so isReUse is
                        // true.
                        if (arr.Count() > 1)
                        {
                            if ((arr[0].Substring(0, exCode.Length) != exCode))
                                isReUse = true;
                        }

                        // Because && binds tighter than ||, this reads as (isNew && count <
                        // maxWindowLimit) || count == 0. When the dictionary is empty, a new
                        // window is always created, even if isNew is false.
                        if (isNew && TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count < Constants.maxWindowLimit || TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count == 0)
                        {
                            htmlBuildertest.Remove(0, htmlBuildertest.Length);
                            // The number in the key is the count before the add. With two windows
                            // registered, this gives "MarketDepth_3_{exCode}_{scripCode}".
                            lsMdkey = "MarketDepth_" + (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count + 1) + "_" + exCode + "_" + scripCode;

                            if (mdWindow == null)
                            {
                                mdWindow = MainWindow.Reference.CreateMarketDepthToolWindow(lsMdkey,exCode,scripCode, ttModule, null,false);
                            }
                            isReUse = true;
                            // The window's depth requests are handled by MainWindow.ConnectClient.
                            mdWindow.OnMarketDepthReq += MainWindow.Reference.ConnectClient;
                            TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Add(lsMdkey, mdWindow);
                        }
                        else
                        {
                            // This is the reuse path. Snapshot depth is fetched for the previous
                            // pair with the refresh flag set to false, and the toolbar buttons are
                            // updated for that pair. The first two characters of arr[0] are used
                            // as the exchange and the rest as the scrip.
                            MarketDepthRequest mdReq = new MarketDepthRequest();
                            mdReq.Exchange = arr[0].Substring(0, 2);
                            mdReq.ScripCode = arr[0].Substring(2);
                            //Retrieving Snapshot data
                            MarketDepthVO currMarketVO = GetMarketDepthSnapshot(mdReq, false, Constants.TTModules.MarketDepth);
                            TTModulesButtons(ttModule, arr[0]);

                            // The previous window is taken out under its old key and stored again
                            // under a key for the new pair. Since the count dropped by one first,
                            // the new key's number is usually the old one's. For example, with
                            // three windows, removing one leaves two, so the new key is
                            // "MarketDepth_3_...".
                            mdWindow = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[arr[1]];
                            bool blnResult = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Remove(arr[1]);

                            lsMdkey = "MarketDepth_" + (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count + 1) + "_" + exCode + "_" + scripCode;
                            TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[lsMdkey] = mdWindow;
                        }


                        Tick tick =null;
                        MarketWatchItem item = null;
                        Constants.ExCode exCodeEnum = ExCodeConvertor.GetExCode(exCode);

                        // For each listed exchange, the current tick is fetched and the scrip is
                        // subscribed on the feed for the MarketDepth module. An unlisted exchange
                        // gets no subscription here.
                        switch(exCode)
                        {
                            case Constants.Exchanges.NSE:
                                tick = GetTick(Constants.ExCode.NSE);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.NSEFO:
                                tick = GetTick(Constants.ExCode.NSEFO);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln1 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.BSEEQ:
                                tick = GetTick(Constants.ExCode.BSEEQ);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln2 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.BSEFO:
                                tick = GetTick(Constants.ExCode.BSEFO);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln3 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.MCXFO:
                                tick = GetTick(Constants.ExCode.MCXFO);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln4 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.MCXEQ:
                                tick = GetTick(Constants.ExCode.MCXEQ);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln7 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.NCDEX:
                                tick = GetTick(Constants.ExCode.NCDEX);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln5 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                            case Constants.CDSEFO:
                                tick = GetTick(Constants.ExCode.CDSEFO);
                                item = new MarketWatchItem();
                                item.ExchangeCode = exCode;
                                item.ScripCode = scripCode;
                                bool bln6 = FeedServerExchanges.AddScrip(item, true, Constants.TTModules.MarketDepth);
                                break;
                        }

                        // If the exchange was not listed above, the tick is looked up through the
                        // enum from ExCodeConvertor.
                        if(tick==null)
                            tick = GetTick(exCodeEnum);

                        // The DepthVO joins the exchange's depth layout, the tick and the code.
                        // The window uses it both as a live object and as a DataTable.
                        DepthVO depth = new DepthVO();
                        depth.depth = ConvertExCodetoMarketDepth(exCodeEnum);
                        depth.tick = tick;
                        depth.ExCode = exCode;

                        // The window is read back by the new key so that both the create path and
                        // the reuse path continue with the same instance.
                        mdWindow = TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[lsMdkey];

                        //initializing the MD data 
                        mdWindow.BuySellDepthData = depth;
                        mdWindow.MarketDepthDataTable = depth.GetDataTable();
                        MarketDepthRequest req = new MarketDepthRequest();
                        req.Exchange = exCode;
                        req.ScripCode = scripCode;

                        // A new snapshot is requested for the new pair with the flag set to true.
                        // This fills the depth that the window was just bound to.
                        MarketDepthVO vo = GetMarketDepthSnapshot(req, true, Constants.TTModules.MarketDepth);

                        // The window's Tag holds its docking ToolWindow. Without one, the window
                        // is bound to data but is not shown, titled or recorded as recently
                        // opened.
                        ToolWindow tw = mdWindow.Tag as ToolWindow;

                        if (tw != null)
                        {
                            // The window is added to the main dock site only if it is absent, so a
                            // reused window is not added twice.
                            if (!MainWindow.Reference.dockSiteMain.ToolWindows.Contains(tw))
                            {
                                MainWindow.Reference.dockSiteMain.ToolWindows.Add(tw);
                            }

                            // The window is positioned and shown only if it is reused and
                            // floating, or if it has never had a location.
                            if ((isReUse && tw.State == DockingWindowState.Floating) || tw.Location == null)
                            {
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count > 1)
                                {
                                    // This is the window just registered under the new key, which
                                    // the cascade moves.
                                    ToolWindow lolastToolWindow = (ToolWindow)TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[lsMdkey].Tag;



                                    // When no window has had focus yet, the last window opened is
                                    // used as the anchor for the cascade.
                                    if (Constants.RecentlyFocusedMarketDepth == string.Empty)
                                    {
                                        if (Constants.NewMarketDepth != string.Empty)
                                        {
                                            Constants.RecentlyFocusedMarketDepth = Constants.NewMarketDepth;
                                        }
                                    }

                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(Constants.RecentlyFocusedMarketDepth))
                                    {

                                        // The cascade is skipped when the anchor entry's Tag
                                        // string equals the new key.
                                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[Constants.RecentlyFocusedMarketDepth].Tag.ToString() != lsMdkey)
                                        {
                                            String lastToolKey = Constants.RecentlyFocusedMarketDepth;
                                            ToolWindow lastToolWindow = (ToolWindow)TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection[lastToolKey].Tag;
                                            // The new window is placed 20 units from the anchor,
                                            // moving up and left where there is room. For example,
                                            // an anchor at (100, 300) gives (80, 280). An anchor
                                            // at (10, 300) gives (30, 280). An anchor at (100, 15)
                                            // gives (120, 35). A result of exactly 0 on either
                                            // axis also takes the last branch.
                                            double lastWindow_x = lastToolWindow.Location.Value.X;
                                            double lastWindow_y = lastToolWindow.Location.Value.Y;
                                            if (lastWindow_x - 20 > 0 && lastWindow_y - 20 > 0)
                                            {
                                                lolastToolWindow.Location = new Point(lastWindow_x - 20, lastWindow_y - 20);
                                            }
                                            else if ((lastWindow_x - 20) < 0 && (lastWindow_y - 20) > 0)
                                            {
                                                lolastToolWindow.Location = new Point(lastWindow_x + 20, lastWindow_y - 20);
                                            }
                                            else
                                            {
                                                lolastToolWindow.Location = new Point(lastWindow_x + 20, lastWindow_y + 20);
                                            }
                                            if (Constants.NewMarketDepth != string.Empty)
                                            {
                                                Constants.RecentlyFocusedMarketDepth = Constants.NewMarketDepth;
                                            }
                                        }
                                    }
                                }
                                // A window still without a location gets a fixed default position.
                                if (tw.Location == null)
                                {
                                    tw.Location = new Point(600, 150);
                                }

                                // The width is always 330. The height is 280 for the commodity
                                // exchanges, 260 for the derivative exchanges and 230 for all
                                // others.
                                if (exCode == Constants.MCXFO || exCode == Constants.MCXEQ || exCode == Constants.NCDEX)
                                {
                                    tw.ShowWindow(tw.Location.Value, new Size(330, 280));
                                }
                                else if (exCode == Constants.NSEFO || exCode == Constants.BSEFO || exCode == Constants.CDSEFO)
                                {
                                    tw.ShowWindow(tw.Location.Value, new Size(330, 260));
                                }
                                else
                                {
                                    tw.ShowWindow(tw.Location.Value, new Size(330, 230));
                                }
                            }


                            Constants.RecentlyOpenedMarketDepth = sb.Append(',').Append(lsMdkey).ToString();
                            // The new window becomes both the last opened window and the focused
                            // one, which makes it the anchor for the next cascade.
                            Constants.NewMarketDepth = lsMdkey;
                            Constants.RecentlyFocusedMarketDepth = lsMdkey;
                            UpdateRecentlyOpenedMarketDepth(tw, Constants.RecentlyOpenedMarketDepth);

                            // sb is cleared and reused. The title becomes the exchange and the
                            // footer separator, followed by the scrip name and ")" when the scrip
                            // is found in the scrip master.
                            StringBuilder hostFooterMessage = sb.Remove(0, sb.Length);
                            StringBuilder hostFooterMessageTest = hostFooterMessage.Append(exCode + Constants.MarketDepthFooterSeparator);
                            if (Utility.GetScripMasterBySecurity(exCode,scripCode) != null)
                            {
                                StringBuilder hostFooterMessageTest2 = hostFooterMessageTest.Append(Utility.GetScripMasterBySecurity(exCode, scripCode).ScripName).Append(")");
                            }

                            tw.Title = hostFooterMessage.ToString();
                            tw.TabText = hostFooterMessage.ToString();
                            // The name is built from the count after the window was registered, so
                            // it can differ from lsMdkey. For example, on a new window in an empty
                            // dictionary, the key is "MarketDepth_1_..." and the name is
                            // "MarketDepth_2_...".
                            tw.Name = "MarketDepth_" + (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.Count + 1).ToString() + "_" + exCode + "_" + scripCode;
                        }

                        switch(exCode)
                        {
                            case Constants.Exchanges.NSE:
                                sb.Append("NSE is open now");
                                break;
                            case Constants.BSEEQ:
                                sb.Append("BSE is open now");
                                break;
                            case Constants.MCXFO:
                                sb.Append("MCX is open now");
                                break;
                            case Constants.MCXEQ:
                                sb.Append("MCXEQ is open now");
                                break;
                            case Constants.NCDEX:
                                sb.Append("NCDEX is open now");
                                break;
                            case Constants.NSEFO:
                                sb.Append("NSEFO is open now");
                                break;
                            case Constants.BSEFO:
                                sb.Append("BSEFO is open now");
                                break;
                            case Constants.CDSEFO:
                                sb.Append("CDS is open now");
                                break;
                        }
                    }

                    // The UAT log records the exchange and scrip name with the source module. It
                    // happens only for scrips found in the scrip master, and the scrip code must
                    // parse as an integer.
                    if (GetScripMaster(exCode, Convert.ToInt32(scripCode)) != null)
                    {
                        UATMarketDepth_Data uatobj = new UATMarketDepth_Data();
                        uatobj.ScripInfo = exCode + Constants.delimiter + GetScripMaster(exCode, Convert.ToInt32(scripCode)).ScripName;
                        uatobj.SourceModule = ttModule.ToString();
                        UATLogger.Log(uatobj);
                    }

                }
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged. The method then returns normally,
                // so any window state already changed stays as it is.
                Logger.Logger.Instance.LogError(ex.Message + ex.StackTrace);
            }
        }


        #endregion
    }
}
