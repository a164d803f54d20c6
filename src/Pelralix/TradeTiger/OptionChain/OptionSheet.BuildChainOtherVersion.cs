/*
 * Sets up the option sheet's grid column widths and picks which scrip-master record becomes the
 * chain's underlying future. SetOptionSheetColumnWidth sets fixed column widths and binds the main
 * grid's column widths to the puts grid. BuildOptionChain(string) filters the segment's scrip
 * masters by head scrip and picks one record by expiry or instrument type. It then passes the old
 * underlying and then the new one to ToggleScollBar, and writes the choice into
 * spotOptionChain.Underlying. BulidMarketWatchItem collects the head scrip's strike tokens, passes
 * them to ToggleScollBar and rebuilds through the criteria overload, while CheckOptionChain
 * returns true only when a strike is not part of the head scrip shown.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global.UAT;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Sets column width for option sheet
        /// </summary>
        private void SetOptionSheetColumnWidth()
        {
            try
            {
                this.colPriceAlert.Width = 60;
                this.colLTP.Width = 90;
                this.colChange.Width = 90;
                this.colChangePer.Width = 60;
                this.colVolume.Width = 80;

                this.colOI.Width = 110;
                this.colOIChangePer.Width = 60;
                this.colOIDiff.Width = 90;
                this.colImpliedVol.Width = 60;
                this.colQty.Width = 60;
                this.colBid.Width = 135;
                this.colAsk.Width = 100;
                this.colBidQty.Width = 80;
                this.colAskQty.Width = 80;
                this.colBuyQty.Width = 80;
                this.colSellQty.Width = 80;

                // The chained assignment gives all five columns the same width of 90.
                this.colStrikePrice.Width = this.colScripCode.Width = this.colExpiryDate.Width = this.colOpenPrice.Width = this.colClosePrice.Width = 90;

                // Both views get the same minimum of 22, so rows in the call and put views are
                // equal in height.
                this.grdViewOptionChainPuts.RowMinHeight = 22d;
                this.grdViewOptionChainCall.RowMinHeight = 22d;

                // The loop starts at index 1, so column 0 of grdOptionChain keeps its own width,
                // and every later column follows the puts column at the same index. If the puts
                // grid has fewer columns, indexing throws, and the catch below logs it while
                // keeping the bindings already made.
                for (int iColcount = 1; iColcount < this.grdOptionChain.Columns.Count; iColcount++)
                {
                    // With OneWay, a width change on the puts column flows to the main grid column
                    // and never back.
                    this.grdOptionChain.Columns[iColcount].SetBinding(BaseColumn.WidthProperty, new Binding("Width") { Source = this.grdOptionChainPuts.Columns[iColcount], Mode = BindingMode.OneWay });
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and never rethrown.
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet SetOptionSheetColumnWidth -" + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// builds the market watch items for the strikes of the head scrip and rebuilds the option chain
        /// </summary>
        private void BulidMarketWatchItem()
        {
            try
            {
                // With no chain rows, nothing is collected and no rebuild happens.
                if (this.optionChainData.Count > 0)
                {
                    List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                    // Each row can add up to two items, one for LToken and one for UToken, and
                    // both use the row's SelectedOption as their code.
                    foreach (DerivativeOptionChain optionChain in this.optionChainData)
                    {
                        if (optionChain != null)
                        {
                            if (optionChain.LToken != null)
                            {
                                // Only strikes whose instrument name exactly equals the head scrip
                                // name are kept; string Equals is case-sensitive.
                                if (optionChain.LToken.InstrumentName.Equals(this.headSecurityName))
                                {
                                    GeneralEvents.Reference.Log(this, "Option Call Selected Token" + optionChain.LToken.InstrumentName + "time stamp :" + optionChain.vertualLTPTime.ToString() + "ScrioName" + this.headSecurityName);
                                    marketWatchItems.Add(new MarketWatchItem { Token = optionChain.LToken.Token.ToString(), PelraLixCode = optionChain.SelectedOption, ProductToken = g.MarketData.GetProductToken(optionChain.SelectedOption) });
                                }
                            }
                            if (optionChain.UToken != null)
                            {
                                if (optionChain.UToken.InstrumentName.Equals(this.headSecurityName))
                                {
                                    GeneralEvents.Reference.Log(this, "Option Puts Selected Token" + optionChain.UToken.InstrumentName + "time stamp :" + optionChain.vertualLTPTime.ToString() + "ScrioName" + this.headSecurityName);
                                    marketWatchItems.Add(new MarketWatchItem { Token = optionChain.UToken.Token.ToString(), PelraLixCode = optionChain.SelectedOption, ProductToken = g.MarketData.GetProductToken(optionChain.SelectedOption) });
                                }
                            }
                        }
                    }

                    // Example: if only one row matches, and on both its LToken and UToken, two
                    // items are collected; with zero matches the rebuild and the message below are
                    // skipped.
                    if (marketWatchItems.Count > 0)
                    {
                        // The collected strike items go to ToggleScollBar with false before the
                        // chain is rebuilt.
                        this.ToggleScollBar(false, marketWatchItems);
                        // The criteria carry the sheet's current segment, scrip, expiry and range,
                        // set ForFilterQuote and record the current module. They go to the
                        // criteria overload of BuildOptionChain, not the string overload below.
                        OptionChainFilterCriteria criteria = new OptionChainFilterCriteria();
                        criteria.Segment = this.segment;
                        criteria.ScripName = this.headSecurityName;
                        criteria.Expiry = this.selectedExpiryDate;
                        criteria.Range = this.selectedRange;
                        criteria.ForFilterQuote = true;
                        criteria.PreviousTabModule = this.GetTTModule().ToString();
                        this.BuildOptionChain(criteria);
                        // The information message appears only after the rebuild call returns.
                        CustomMessageBox.MessageBoxResult MsgBoxResult = CustomMessageBox.Show(g.TTResourceManagerr.GetString("ADDBASKET"), g.TTResourceManagerr.GetString("CM_INFO"), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.Second);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet BulidMarketWatchItem-" + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks whether the strike belongs to the shown head scrip; if so a warning message is given
        /// </summary>
        /// <param name="currentoptionChain">Derivative Option Chain object</param>
        /// <param name="tTModules">abbreviation of TTM</param>
        /// <returns>boolean value</returns>
        private bool CheckOptionChain(DerivativeOptionChain currentoptionChain, TTModules tTModules)
        {
            try
            {
                // A null row, a null twCallOption or a null HeadScripName skips to the final
                // return false.
                if (currentoptionChain != null)
                {
                    if (this.twCallOption != null)
                    {
                        if (this.twCallOption.HeadScripName != null)
                        {
                            string optionScripName = this.twCallOption.HeadScripName;

                            // A side counts only when its grid has an ItemsSource and its token is
                            // present; a match on either the call side (LToken) or the put side
                            // (UToken) is enough.
                            if (((this.grdOptionChain.ItemsSource != null && currentoptionChain.LToken != null && currentoptionChain.LToken.InstrumentName.Equals(optionScripName)) ||
                               (this.grdOptionChainPuts.ItemsSource != null && currentoptionChain.UToken != null && currentoptionChain.UToken.InstrumentName.Equals(optionScripName))))
                            {
                                string sMessage = string.Empty;
                                // Only these four modules have a message; any other module still
                                // returns false, just without showing anything.
                                switch (tTModules)
                                {
                                    case TTModules.T28:
                                        sMessage = g.TTResourceManagerr.GetString("T28");
                                        break;

                                    case TTModules.T39:
                                        sMessage = g.TTResourceManagerr.GetString("T39");
                                        break;

                                    case TTModules.T26:
                                        sMessage = g.TTResourceManagerr.GetString("T26");
                                        break;

                                    case TTModules.T35:
                                        sMessage = g.TTResourceManagerr.GetString("T35");
                                        break;
                                }

                                if (!string.IsNullOrEmpty(sMessage))
                                {
                                    CustomMessageBox.MessageBoxResult CustomMessageBoxResult = CustomMessageBox.Show(sMessage, g.TTResourceManagerr.GetString("CM_INFO"), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.Second);
                                    // The strike name in the log comes from UToken when
                                    // grdOptionChain has no ItemsSource, and otherwise from
                                    // LToken.
                                    GeneralEvents.Reference.Log(this, @"In OptionSheet CheckOptionChain. Insufficient status for client code """ + optionScripName + @""" having change in " + ((this.grdOptionChain.ItemsSource == null) ? currentoptionChain.UToken.InstrumentName + "strike" : currentoptionChain.LToken.InstrumentName + "strike ") + currentoptionChain.vertualLTPTime.ToString() + sMessage);
                                }

                                return false;
                            }
                            else
                            {
                                // True means the strike is not part of the shown head scrip, so
                                // the caller may go on.
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception counts as a failed check, so the caller gets false.
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet CheckOptionChain-" + ex.Message + " " + ex.StackTrace);
                return false;
            }
            return false;
        }

        /// <summary>
        /// when user selects the head scrip and range it will build the option chain with the help of this logic
        /// </summary>
        /// <param name="securityName"> Head scrip</param>
        private void BuildOptionChain(string securityName)
        {
            try
            {
                // Without a selected expiry there is no date to compare against, so the method
                // returns early and MKList is left as it was.
                if (string.IsNullOrEmpty(this.selectedExpiryDate))
                {
                    return;
                }

                // MKList is reused across calls: it is created once and then cleared each time, so
                // entries from a previous scrip do not carry over.
                if (this.MKList == null)
                {
                    this.MKList = new List<string>();
                }

                if (this.MKList.Count > 0)
                {
                    this.MKList.Clear();
                }

                // Parsing uses the DATEFORMAT resource and the sheet's culture; a string that does
                // not match throws FormatException, and the method stops at the catch.
                DateTime excdate = DateTime.ParseExact(this.selectedExpiryDate, g.TTResourceManagerr.GetString("DATEFORMAT"), OptionSheet.GetCultureInfo());

                List<ScripMaster> l_securityObj = new List<ScripMaster>();
                ScripMaster securityobj = null;
                // Each segment pair reads its own scrip-master dictionary and keeps entries with
                // exactly this head scrip. A segment not listed leaves the list empty, and the
                // rest of the method then does nothing.
                switch (this.segment)
                {
                    case "NFO":
                    case "NFUTIDX":
                        l_securityObj = MarketData.NFScripmaster.Values.Where(delegate(DerScripMaster obj)
                        {
                            return obj.HeadScripName == securityName;
                        }).Select(obj => (ScripMaster)obj).ToList();
                        break;
                    case "BFO":
                    case "BFUTSTK":
                        l_securityObj = MarketData.BFScripmaster.Values.Where(delegate(DerScripMaster obj)
                        {
                            return obj.HeadScripName == securityName;
                        }).Select(obj => (ScripMaster)obj).ToList();
                        break;
                    case "NFL":
                    case "NFUTLCK":
                    case "NFLOPTLCK":
                        l_securityObj = MarketData.NRScripmaster.Values.Where(delegate(CurrencyScripMaster obj)
                        {
                            return obj.HeadScripName == securityName;
                        }).Select(obj => (ScripMaster)obj).ToList();
                        break;
                    case "MX":
                    case "MFUTCOMDT":
                        l_securityObj = MarketData.MXScripmaster.Values.Where(delegate(CommScripMaster obj)
                        {
                            return obj.HeadScripName == securityName;
                        }).Select(obj => (ScripMaster)obj).ToList();
                        break;
                }

                if (l_securityObj.Count > 0)
                {
                    switch (this.segment)
                    {
                        case "MX":
                        case "MFUTCOMDT":
                            // Commodity records are grouped by InstrumentType instead of expiry;
                            // securityobj ends up as the last record with a non-empty type.
                            foreach (CommScripMaster comScrip in l_securityObj)
                            {
                                if (!string.IsNullOrEmpty(comScrip.InstrumentType))
                                {
                                    this.MKList.Add(comScrip.InstrumentType);
                                    securityobj = comScrip;
                                }
                            }

                            // When more than one type was collected, duplicates are removed and
                            // the first record of the first type is chosen instead. Example: types
                            // A, A, B become A, B, and the first record of type A wins.
                            if (this.MKList.Count > 1)
                            {
                                this.MKList = this.MKList.Distinct().ToList();
                                string firstMK = this.MKList.ElementAt(0);

                                securityobj = l_securityObj.Cast<CommScripMaster>().FirstOrDefault<CommScripMaster>(obj => obj.InstrumentType == firstMK);
                            }
                            break;
                        default:
                            foreach (DerScripMaster derScrip in l_securityObj)
                            {
                                // Records without an expiry are skipped; the others must expire on
                                // or after the selected date and in the same month and year.
                                if (!string.IsNullOrEmpty(derScrip.ExpiryDate))
                                {
                                    DateTime tempScripExp = DateTime.ParseExact(derScrip.ExpiryDate, g.TTResourceManagerr.GetString("DATEFORMAT"), OptionSheet.GetCultureInfo());
                                    // Example: with a selected expiry on day 25 of a month, a
                                    // contract on day 25 of that month passes, day 18 fails the
                                    // date test, and any later month fails the month test.
                                    if (tempScripExp >= excdate.Date)
                                    {
                                        if (tempScripExp.Month == excdate.Month)
                                        {
                                            if (tempScripExp.Year == excdate.Year)
                                            {
                                                this.MKList.Add(derScrip.ExpiryDate);
                                                securityobj = derScrip;
                                            }
                                        }
                                    }
                                }
                            }
                            // After removing duplicates, the last expiry in collection order is
                            // taken, and securityobj becomes the first record with that expiry.
                            // Collection order follows the dictionary's enumeration, not date
                            // order.
                            if (this.MKList.Count > 1)
                            {
                                this.MKList = this.MKList.Distinct().ToList();
                                string lastMK = this.MKList.ElementAt(this.MKList.Count - 1);

                                securityobj = l_securityObj.Cast<DerScripMaster>().FirstOrDefault<DerScripMaster>(obj => obj.ExpiryDate == lastMK);
                            }
                            else if (this.MKList.Count == 0)
                            {
                                DerScripMaster tempscrip = MarketData.NFScripmaster.Values.FirstOrDefault<DerScripMaster>(obj => obj.HeadScripName == securityName);
                                if (tempscrip != null)
                                {
                                    this.MKList.Add(tempscrip.ExpiryDate);
                                    securityobj = tempscrip;
                                }
                            }
                            break;
                    }

                    // The underlying left from the previous build goes to ToggleScollBar with
                    // false before it is overwritten below.
                    CallsNPuts tempInstrument = this.spotOptionChain.Underlying;
                    if (tempInstrument != null)
                    {
                        // A token of 0 marks an empty underlying, and nothing is passed for it.
                        if (tempInstrument.Token > 0)
                        {
                            string pelralixCode = this.GetPelraLixCode(this.spotOptionChain.SelectedOption);
                            bool isExpired = false;
                            var headMW = new List<MarketWatchItem>();
                            headMW.Add(new MarketWatchItem { PelraLixCode = pelralixCode, ProductToken = g.MarketData.GetProductToken(pelralixCode), Token = tempInstrument.Token.ToString(), ScripName = tempInstrument.InstrumentName });
                            this.ToggleScollBar(isExpired, headMW);
                        }
                    }

                    // When no record was chosen, every underlying field is reset to zero or empty
                    // and Status shows "-".
                    if (securityobj == null)
                    {
                        this.spotOptionChain.Underlying.Token = 0;
                        this.spotOptionChain.Underlying.InstrumentName = string.Empty;
                        this.spotOptionChain.Underlying.LTP = 0f;
                        this.spotOptionChain.Underlying.Change = 0f;
                        this.spotOptionChain.Underlying.ChangePercentage = 0f;
                        this.spotOptionChain.Underlying.ImpliedVolatility = 0f;
                        this.spotOptionChain.Underlying.Turnover = decimal.Zero;
                        this.spotOptionChain.Underlying.Volume = 0L;
                        this.spotOptionChain.Underlying.OpenInterest = 0L;
                        this.spotOptionChain.Status = "-";
                    }
                    else
                    {
                        // The record's Token is converted to an integer; a non-numeric token
                        // throws and is logged by the catch.
                        int iCheckMarketData = Convert.ToInt32(securityobj.Token);
                        this.spotOptionChain.Underlying.Token = iCheckMarketData;
                        this.spotOptionChain.Underlying.InstrumentName = securityName;
                        // The new item is built before the token check, but it is passed to
                        // ToggleScollBar, with true, only when its token is positive.
                        MarketWatchItem futureItem = new MarketWatchItem { Token = securityobj.Token, ScripName = securityobj.ScripName, PelraLixCode = securityobj.GetPelraLixCode(), ProductToken = g.MarketData.GetProductToken(securityobj.GetPelraLixCode()) };
                        if (iCheckMarketData > 0)
                        {
                            bool isExpired = true;
                            var marketWatchItemList = new List<MarketWatchItem>();
                            marketWatchItemList.Add(futureItem);
                            this.ToggleScollBar(isExpired, marketWatchItemList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // All failures, including date-parse and conversion errors, end here without a
                // rethrow, possibly after MKList or the underlying were partly updated.
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet BuildOptionChain-" + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
