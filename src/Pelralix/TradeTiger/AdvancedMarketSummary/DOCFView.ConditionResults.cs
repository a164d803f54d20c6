/*
 * Builds and filters the condition entries of the DOCF view's result set, and keeps the segment
 * filter strings and the condition label in step with the user's selections. FillResultSet takes
 * the first word of each search string as a condition key and copies matching items from gk into
 * gj, skipping duplicate scrip codes. For a key not yet in gl, it calls AddCondtionScrip, which
 * adds a placeholder scrip through AddScripsToResultSet and then records the key in gl. Every
 * change to gj and gl is made while holding the lock on gi. setMarketSegFilterString rebuilds fx
 * and fy from the selected segment children, and the UpdateSummary path of FillResultSet passes fy
 * to UpdateAIOforScrip.
 */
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
            // rest is read only on the UpdateSummary path; if it is null there, reading ScripName
            // throws and the catch below logs the error.
            ResultSet rest = selectedItem;
            try
            {
                string firstLetterOfSearch = string.Empty;
                string tempSearchString = string.Empty;

                // Any filter source other than MainFilter or UpdateSummary leaves gj and gl
                // unchanged.
                if (filterSource == FIlterSource.MainFilter)
                {
                    foreach (string searchString in searchStringList)
                    {
                        // Only the first space-separated word is used as the key, so "RSI above
                        // 70" gives the key "RSI" and the tempSearchString "_RSI". An empty search
                        // string gives an empty key.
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

                        // Candidates are picked before the lock is taken. Items with no
                        // CondtionSingleValue dictionary are skipped instead of throwing.
                        List<ResultSet> filterList = gk.Where(x =>
                            x.CondtionSingleValue != null && x.CondtionSingleValue.ContainsKey(firstLetterOfSearch)).ToList();

                        // The entries in gl are strings, so this is a substring test: the key "RS"
                        // counts as present once "RSI" has been added.
                        if (gl.Any(a => a.Contains(firstLetterOfSearch)))
                        {
                            lock (gi)
                            {
                                foreach (ResultSet res in filterList)
                                {
                                    // ScripCode is the identity used in gj, so an item that is
                                    // already present, or a second item with the same code, is not
                                    // added again.
                                    if (!gj.Any(a => a.ScripCode == res.ScripCode))
                                    {
                                        gj.Add(res);
                                    }
                                }
                            }

                            // A key that is already known only merges its matches, and continue
                            // skips registering it a second time.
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

                            // This runs after the lock is released. AddCondtionScrip takes the
                            // lock on gi again, but only for its gl update.
                            AddCondtionScrip(firstLetterOfSearch, tempSearchString);
                        }
                    }
                }
                else if (filterSource == FIlterSource.UpdateSummary)
                {
                    // Here the key comes from the first word of the selected item's ScripName
                    // rather than from a search string.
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

                    // For an unregistered key, the item is added to gj and then evaluated. Unlike
                    // the main filter path, this path does not add the key to gl.
                    if (!gl.Any(a => a.Contains(firstLetterOfSearch)))
                    {
                        lock (gi)
                        {
                            if (!gj.Any(a => a.ScripCode == rest.ScripCode))
                            {
                                gj.Add(rest);
                            }
                        }

                        // A newly registered condition is evaluated at once for the item's scrip
                        // against its last traded price, using the segment string fy.
                        UpdateAIOforScrip(rest.ScripCode, rest.LTP, fy);
                    }
                    else if (gl.Any(a => a.Contains(firstLetterOfSearch)))
                    {
                        // A registered key only makes sure the item is in gj, with no evaluation
                        // call.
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
                // The condition becomes a placeholder MarketWatchItem, with "_" in the exchange
                // and instrument fields, the condition name as ScripCode and the
                // underscore-prefixed key as ScripName, for example RSI and _RSI.
                MarketWatchItem marketWatchItem = new MarketWatchItem();
                marketWatchItem.ExchangeCode = "_".ToUpper();
                marketWatchItem.InstrumentIdentifier = "_";
                marketWatchItem.ScripCode = condtionName;
                marketWatchItem.ScripName = condtionKey;

                List<MarketWatchItem> lstMarketWatchItem = new List<MarketWatchItem>();
                lstMarketWatchItem.Add(marketWatchItem);
                AddScripsToResultSet(lstMarketWatchItem);

                lock (gi)
                {
                    // The name is recorded only after AddScripsToResultSet returns. If that call
                    // throws, the catch logs it and gl stays unchanged, so a later FillResultSet
                    // call for the same key tries to register it again.
                    gl.Add(condtionName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("AddCondtionScrip - Error in adding condtion scrip : " + ex));
            }
        }



        /// <summary>
        /// This is the event handler for the condition check box where selected items are processed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void Chk_Condtion_Check(object sender, RoutedEventArgs e)
        {
            // The selection change is applied to the list box first, and the condition result set
            // is then filtered against it.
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
                // Only settings whose key, as a string, equals DOCFNameValueYaml are considered,
                // and only the first of them is read.
                List<DOCFSetting> a = fi.lstCondtionList.Where(s => s.Key.ToString() == DOCFNameValueYaml).ToList();

                if (a != null)
                {
                    if (a.Count() > 0)
                    {
                        if (a.FirstOrDefault().Value != null)
                        {
                            // Exactly one checked condition shows that condition's own name, and
                            // two or more show a fixed text. No checked condition, or no matching
                            // setting, falls through to an empty message.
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
                // fx is set only when some top-level segment is selected and the entry described
                // as "Segment" has at least one selected child; otherwise it is emptied.
                if (fi.DOCFMarketSegment.DOCFlstMrktSeg.Any(a => a.IsSelected == true))
                {
                    // If no entry is described as "Segment", mrktSegment is null and the next line
                    // throws. The catch logs this and leaves fx and fy as they were.
                    MarketSegment mrktSegment = fi.DOCFMarketSegment.DOCFlstMrktSeg.Where(e => e.Description == "Segment").FirstOrDefault();

                    if (mrktSegment.Children.Where(x => x.IsSelected == true).Count() > 0)
                    {
                        fx = string.Concat(mrktSegment.Description, ":");

                        foreach (MarketSegment ms in mrktSegment.Children)
                        {
                            if (ms.IsSelected == true)
                            {
                                // Each selected child appends its description and a colon, so
                                // selected children A and B give "Segment:A:B:".
                                fx = string.Concat(fx, ms.Description, ":");
                            }
                        }
                    }
                    else
                        fx = string.Empty;
                }
                else
                    fx = string.Empty;

                // fy is built by the same rules as fx, from the same selections.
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
            // Each click flips the state, so clicking the text again closes the list it opened.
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
            // This is the same toggle as for the condition text, applied to ic.
            ic.IsDropDownOpen = !ic.IsDropDownOpen;
        }
    }
}
