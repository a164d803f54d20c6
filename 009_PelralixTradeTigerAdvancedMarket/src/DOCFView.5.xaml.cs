using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using DevExpress.Xpf.Editors.Settings;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView : UserControl, INotifyPropertyChanged
    {
        //Fill ResultSet List

        /// <summary>
        /// This method parse all search string and fill resultset based on final search string
        /// </summary>
        /// <param name="searchStringList"></param>
        /// <param name="filterSource"></param>
        /// <param name="selectedItem"></param>
        private void FillResultSet(List<string> searchStringList, FIlterSource filterSource, ResultSet selectedItem = null)
        {
            ResultSet rest = selectedItem;
            try
            {
                string firstLetterOfSearch = string.Empty;
                string tempSearchString = string.Empty;

                if (filterSource == FIlterSource.MainFilter)
                {
                    foreach (string searchString in searchStringList)
                    {
                        firstLetterOfSearch = searchString.Split(' ')[0];
                        tempSearchString = string.Concat('_', firstLetterOfSearch);

                        if (string.IsNullOrEmpty(tempSearchString) || string.IsNullOrEmpty(firstLetterOfSearch))
                        {
                            if (firstLetterOfSearch.Equals("%"))
                            {
                                tempSearchString = string.Concat('_', "PerChange");

                                if (string.IsNullOrEmpty(tempSearchString) || string.IsNullOrEmpty(firstLetterOfSearch))
                                {
                                    continue;
                                }
                            }
                        }

                        // Scrips whose condition map holds this key are collected before the
                        // registration check, because both branches below merge them into gj.
                        List<ResultSet> filterList = gk.Where(x =>
                            x.CondtionSingleValue != null && x.CondtionSingleValue.ContainsKey(firstLetterOfSearch)).ToList();

                        // The condition is already registered in gl, so only its scrips are merged
                        // and no second condition scrip is added.
                        if (gl.Any(a => a.Contains(firstLetterOfSearch)))
                        {
                            lock (gi)
                            {
                                foreach (ResultSet res in filterList)
                                {
                                    // gj keeps one entry per ScripCode; a scrip already present is
                                    // not added again.
                                    if (!gj.Any(a => a.ScripCode == res.ScripCode))
                                    {
                                        gj.Add(res);
                                    }
                                }
                            }

                            continue;
                        }

                        if (!gl.Any(a => a.Contains(firstLetterOfSearch)))
                        {
                            lock (gi)
                            {
                                foreach (ResultSet res in filterList)
                                {
                                    if (!gj.Any(a => a.ScripCode == res.ScripCode))
                                    {
                                        gj.Add(res);
                                    }
                                }
                            }

                            // Registers the condition once: AddCondtionScrip adds it to gl, so a
                            // later search for the same key takes the branch above.
                            AddCondtionScrip(firstLetterOfSearch, tempSearchString);
                        }
                    }
                }
                else if (filterSource == FIlterSource.UpdateSummary)
                {
                    // For UpdateSummary the selectedItem must be given; a null item throws here,
                    // and the catch below logs the error.
                    firstLetterOfSearch = rest.ScripName.Split(' ')[0];
                    tempSearchString = string.Concat('_', firstLetterOfSearch);

                    if (string.IsNullOrEmpty(tempSearchString) || string.IsNullOrEmpty(firstLetterOfSearch))
                    {
                        if (firstLetterOfSearch.Equals("%"))
                        {
                            tempSearchString = string.Concat('_', "PerChange");

                            if (string.IsNullOrEmpty(tempSearchString) || string.IsNullOrEmpty(firstLetterOfSearch))
                            {
                                return;
                            }
                        }
                    }

                    if (!gl.Any(a => a.Contains(firstLetterOfSearch)))
                    {
                        lock (gi)
                        {
                            if (!gj.Any(a => a.ScripCode == rest.ScripCode))
                            {
                                gj.Add(rest);
                            }
                        }

                        // A newly registered condition is evaluated at once against the item's
                        // last traded price, using the segment string fy.
                        UpdateAIOforScrip(tempSearchString, rest.LTP, fy);
                    }
                    else if (gl.Any(a => a.Contains(firstLetterOfSearch)))
                    {
                        lock (gi)
                        {
                            if (!gj.Any(a => a.ScripCode == rest.ScripCode))
                            {
                                gj.Add(rest);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("FillResultSet - Error in FillResultSet on TextChange/EditValueChanged of Search TextBox : " + ex));
            }
        }

        /// <summary>
        /// This method adds the condition as a scrip to the result set and stores the condition name
        /// </summary>
        /// <param name="condtionName"></param>
        /// <param name="condtionKey"></param>
        private void AddCondtionScrip(string condtionName, string condtionKey)
        {
            try
            {
                MarketWatchItem marketWatchItem = new MarketWatchItem();
                // The condition is shown as a pseudo scrip with "_" as exchange and instrument,
                // its name as ScripCode and the "_"-prefixed key as ScripName.
                marketWatchItem.ExchangeCode = "_".ToUpper();
                marketWatchItem.InstrumentIdentifier = "_";
                marketWatchItem.ScripCode = condtionName;
                marketWatchItem.ScripName = condtionKey;

                List<MarketWatchItem> lstMarketWatchItem = new List<MarketWatchItem>();
                lstMarketWatchItem.Add(marketWatchItem);
                AddScripsToResultSet(lstMarketWatchItem);

                // gl is changed under the same lock as gj, so readers holding gi see both in step.
                lock (gi)
                {
                    gl.Add(condtionName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("AddCondtionScrip - Error in adding condtion scrip : " + ex));
            }
        }


        /// <summary>
        /// This method process the condition after minutes are reached to respective OI counter
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="ltp"></param>
        /// <param name="_instrumentIdentifier"></param>
        private void UpdateAIOforScrip(string scripCode, float ltp, string _instrumentIdentifier)
        {
            try
            {
                // Only runs when the segment string equals "NSECM" and a scrip code is given;
                // otherwise nothing is changed.
                if (_instrumentIdentifier != "NSECM" || string.IsNullOrEmpty(scripCode))
                    return;

                // A non-positive LTP leaves all state untouched, so the scrip stays pending in gj
                // and is processed on a later tick.
                if (ltp <= 0)
                {
                    GeneralEvents.Reference.Log(this, string.Concat("UpdateAIOforScrip : ltp value is zero for scripcode " + scripCode + ". Will retry in next tick"));
                    return;
                }

                CashScripMaster cashScripData = MarketData.NCScripmaster.Values.Where(s => s.ScripCode == scripCode).FirstOrDefault();

                string underlying = cashScripData.UnderLying;

                // "PerChange" maps back to "%", the reverse of the mapping used when the search
                // text starts with "%".
                if (underlying == "PerChange")
                    underlying = "%";

                // Only scrips still pending in gj are evaluated; one already moved or removed is
                // skipped.
                if (!gj.Any(a => a.ScripCode == scripCode))
                    return;

                float[] lstCPR = null;
                // gb, gc, gd and ge are shared fields, reset on every call so values from an
                // earlier scrip do not carry over.
                gb.Clear();
                gc.Clear();
                gd = 0;
                ge = 0;

                List<DerScripMaster> lstFutureScrip = MarketData.NFScripmaster.Values.Where(c => c.UnderLying == underlying).ToList();

                for (int i = 0; i < lstFutureScrip.Count(); i++)
                {
                    // The segment is lowercased for the comparison, so only entries whose
                    // InstrumentIdentifier is stored in lowercase can match.
                    if (_instrumentIdentifier.ToLower() != lstFutureScrip[i].InstrumentIdentifier)
                        continue;

                    if (lstFutureScrip[i].OptionType.ToLower().Equals("fut"))
                    {
                        // Futures prices are split at the LTP: gb holds prices at or below it, gc
                        // prices above it.
                        if (lstFutureScrip[i].CallPrice <= ltp)
                            gb.Add(lstFutureScrip[i].CallPrice);

                        if (lstFutureScrip[i].CallPrice > ltp)
                            gc.Add(lstFutureScrip[i].CallPrice);
                    }
                }

                // gd is the nearest price at or below the LTP and ge the nearest above; each stays
                // 0 when its side is empty.
                if (gb.Count() > 0)
                    gd = gb.Max();

                if (gc.Count() > 0)
                    ge = gc.Min();

                // gf is the gap between the two bounds and gg half of it, so gd + gg is the
                // midpoint. With gd = 100 and ge = 110, gf = 10 and gg = 5, so the midpoint is
                // 105. An LTP of 103 keeps {100}, 107 keeps {110}, and exactly 105 keeps both.
                gf = (float)Math.Abs(ge) - (float)Math.Abs(gd);

                gg = gf * 50 / 100;

                if (ltp < gd + gg)
                {
                    lstCPR = new float[] { gd };
                }
                else if (ltp > gd + gg)
                {
                    lstCPR = new float[] { ge };
                }
                else
                {
                    lstCPR = new float[] { gd, ge };
                }

                // gh is a percentage band around the LTP. With an LTP of 200 and gh = 2 the band
                // is 196 to 204; a chosen level outside it yields no match.
                float higherValue = ltp + ((ltp * gh) / 100);
                float lowerValue = ltp - ((ltp * gh) / 100);

                #region CPR Implementation

                List<MarketWatchItem> filteredMrktscrip = null;

                // The branches apply the same filter and differ only in the ExchangeCode given to
                // the matches, which must equal the ResultSet ExchangeCode for the comparison
                // below.
                if (_instrumentIdentifier != "BSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier != "NSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = t.InstrumentIdentifier
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier == "NSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier != "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "NSEFO"
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier != "NSEFO" && _instrumentIdentifier == "MCX" && _instrumentIdentifier != "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "MCX"
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier != "NSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier == "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "BSEFO"
                                                                 }).ToList();
                }

                // With no match, gj and gl stay unchanged and the scrip is evaluated again on a
                // later call.
                if (filteredMrktscrip != null)
                    if (filteredMrktscrip.Count > 0)
                    {
                        // Results are chosen by the underlying key, so every scrip in gj waiting
                        // on this condition is settled together.
                        List<ResultSet> selectedScrip = gj.Where(a => a.CondtionSingleValue != null && a.CondtionSingleValue.ContainsKey(underlying)).ToList();

                        lock (gi)
                        {
                            foreach (ResultSet t1 in selectedScrip)
                            {
                                // A result whose symbol and exchange both match moves to
                                // CondtionValueList. Either way it leaves gj and the condition
                                // leaves gl, so a later search registers the condition afresh.
                                if (filteredMrktscrip.Any(fltr => fltr.ScripCode == t1.ScripCode && fltr.ExchangeCode == t1.ExchangeCode))
                                {
                                    CondtionValueList.Add(t1);
                                    gj.Remove(t1);
                                    gl.Remove(underlying);
                                }
                                else
                                {
                                    gj.Remove(t1);
                                    gl.Remove(underlying);
                                }
                            }
                        }
                    }
                #endregion CPR Implementation
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("UpdateAIOforScrip - Error in updating CPR condtions after 5 mins are reached : " + ex));
            }
        }

        /// <summary>
        /// This is the event handler for the condition check box where selected items are processed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void Chk_Condtion_Check(object sender, RoutedEventArgs e)
        {
            // The list box selection is applied first so that FIlterCondtionResultSet sees the
            // updated checked conditions.
            FIlterListBoxOnSelectionChanged<ListBox>(sender, CommonFunctions.GenerateYamlFilterChecklBoxContentControl(), "Condition");
            FIlterCondtionResultSet();
        }

        /// <summary>
        /// This method checks the number of condtions used and sets the condtion message
        /// </summary>
        private void SetCondtionMessage()
        {
            try
            {
                // Picks the settings entry whose key matches the current DOCFNameValueYaml.
                List<DOCFSetting> a = fi.lstCondtionList.Where(s => s.Key.ToString() == DOCFNameValueYaml).ToList();

                if (a != null)
                {
                    if (a.Count() > 0)
                    {
                        if (a.FirstOrDefault().Value != null)
                        {
                            // One checked condition shows its own name, more than one show a fixed
                            // message, and none or no matching entry clear the message.
                            int query = a.FirstOrDefault().Value.lstCondtionName.Where(q => q.IsChecked).Count();

                            if (query == 1)
                            {
                                CondtionMessage = a.FirstOrDefault().Value.lstCondtionName.Where(q => q.IsChecked)
                                    .FirstOrDefault().CondtionName;
                                return;
                            }

                            if (query > 1)
                            {
                                CondtionMessage = "Multiple Condtions are used";
                                return;
                            }
                        }
                    }
                }

                CondtionMessage = string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("FIlterCondtionResultSet - Error in checking number of condtions used : " + ex));
            }
        }

        /// <summary>
        /// This method set market segment/ symbol root filter strings for both 
        /// </summary>
        public void setMarketSegFilterString()
        {
            try
            {
                if (fi.DOCFMarketSegment.DOCFlstMrktSeg.Any(a => a.IsSelected == true))
                {
                    // Only the entry named "Segment" is read. If no entry has that name, the next
                    // line throws and the catch below logs it.
                    MarketSegment mrktSegment = fi.DOCFMarketSegment.DOCFlstMrktSeg.Where(e => e.Description == "Segment").FirstOrDefault();

                    if (mrktSegment.Children.Where(x => x.IsSelected == true).Count() > 0)
                    {
                        // The result has the form "Segment:" followed by each checked name and a
                        // colon, for example "Segment:NSECM:". It is empty when nothing is
                        // checked.
                        fx = string.Concat(mrktSegment.Description, ":");

                        foreach (MarketSegment ms in mrktSegment.Children)
                        {
                            if (ms.IsSelected == true)
                            {
                                fx = string.Concat(fx, ms.Description, ":");
                            }
                        }
                    }
                    else
                        fx = string.Empty;
                }
                else
                    fx = string.Empty;

                // fy is built exactly like fx from the same checked segments; UpdateAIOforScrip
                // reads fy as the segment.
                if (fi.DOCFMarketSegment.DOCFlstMrktSeg.Any(a => a.IsSelected == true))
                {
                    MarketSegment mrktSegment = fi.DOCFMarketSegment.DOCFlstMrktSeg.Where(e => e.Description == "Segment").FirstOrDefault();

                    if (mrktSegment.Children.Where(x => x.IsSelected == true).Count() > 0)
                    {
                        fy = string.Concat(mrktSegment.Description, ":");

                        foreach (MarketSegment ms in mrktSegment.Children)
                        {
                            if (ms.IsSelected == true)
                            {
                                fy = string.Concat(fy, ms.Description, ":");
                            }
                        }
                    }
                    else
                        fy = string.Empty;
                }
                else
                    fy = string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("setMarketSegFilterString - Error in setting market segment filter strings : " + ex));
            }
        }

        /// <summary>
        /// Opens or closes the condition drop down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCondition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click flips the drop-down, so a second click closes it.
            hd.IsDropDownOpen = !hd.IsDropDownOpen;
        }

        private void ListBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Opens or closes the market segment drop down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMKS_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each press flips the drop-down, so a second press closes it.
            ic.IsDropDownOpen = !ic.IsDropDownOpen;
        }
    }
}
