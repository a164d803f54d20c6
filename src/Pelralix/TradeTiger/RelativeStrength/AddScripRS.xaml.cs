/*
 * Lets the user pick scrips from four scanner lists held by TradeCalc (bullish, bearish and their
 * reversal lists) and hands the picks to the OnAddScrip subscriber as plain MarketWatchItem
 * copies. LoadScrip must run first: it copies each TradeCalc list into a backing list of
 * RSMarketWatchItem rows and binds it to its list view. Each tab has a header check box that
 * selects or clears all rows. Each view's selection handler sets that box back to match the
 * selection, using isSelectAll to keep the box's own handlers from reacting. Add converts the
 * selected rows of the current tab only and raises OnAddScrip, and every handler except the header
 * box ones logs its errors through GeneralEvents instead of rethrowing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class AddScripRS : UserControl
    {
        /// <summary>
        /// Backing rows for the four list views. LoadScrip clears and refills them in place, and
        /// each selection handler compares its list's Count with the view's selected count to
        /// decide whether the header box is ticked.
        /// </summary>
        List<RSMarketWatchItem> lstBullish = new List<RSMarketWatchItem>();
        List<RSMarketWatchItem> lstBearish = new List<RSMarketWatchItem>();
        List<RSMarketWatchItem> lstBullishRev = new List<RSMarketWatchItem>();
        List<RSMarketWatchItem> lstBearishRev = new List<RSMarketWatchItem>();

        /// <summary>
        /// Raised by the Add button with a new list of MarketWatchItem copies of the rows selected
        /// on the current tab. It is never raised with an empty list.
        /// </summary>
        public delegate void OnAddScripHandler(List<MarketWatchItem> lstScrip);
        public event OnAddScripHandler OnAddScrip;

        /// <summary>
        /// Raised only from btnClose_Click, with no arguments. The shown code leaves closing itself
        /// to the subscriber.
        /// </summary>
        public delegate void OnCloseAddScripHandler();
        public event OnCloseAddScripHandler OnCloseAddScrip;

        /// <summary>
        /// True only around the selection handlers' own writes to a header box's IsChecked. Those
        /// writes raise Checked or Unchecked at once, and the flag makes those handlers return
        /// early. Without it, unticking the box because 3 of 5 rows are selected would call
        /// UnselectAll and wipe the user's 3 selections.
        /// </summary>
        private Boolean isSelectAll = false;
        public AddScripRS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds all four tabs from the current TradeCalc scanner lists. Any ticks made
        /// earlier are lost, because every row is a new object. An empty source list gives an empty
        /// tab. Errors are logged and swallowed, so a failure partway can leave some tabs filled
        /// and others empty.
        /// </summary>
        public void LoadScrip()
        {
            try
            {
                lstBearish.Clear();
                lstBullish.Clear();
                lstBullishRev.Clear();
                lstBearishRev.Clear();

                // ItemsSource is nulled before the same list objects are assigned again. Setting a
                // dependency property to the object it already holds is not a change, so without
                // this the views would keep showing the old rows.
                lvBullish.ItemsSource = lvBearish.ItemsSource = null;
                lvBullishReversal.ItemsSource = lvBearishReversal.ItemsSource = null;

                // Each row is copied into a new RSMarketWatchItem, so ticking a row never changes
                // the objects held by TradeCalc.
                lstBullish.AddRange(from f in TradeCalc.GetBullishScrip select convertMarketToRSMarketWatchItem(f));
                lvBullish.ItemsSource = lstBullish;

                lstBullishRev.AddRange(from f in TradeCalc.GetBullishRevScrip select convertMarketToRSMarketWatchItem(f));
                lvBullishReversal.ItemsSource = lstBullishRev;


                lstBearish.AddRange(from f in TradeCalc.GetBearishScrip select convertMarketToRSMarketWatchItem(f));
                lvBearish.ItemsSource = lstBearish;


                lstBearishRev.AddRange(from f in TradeCalc.GetBearishRevScrip select convertMarketToRSMarketWatchItem(f));
                lvBearishReversal.ItemsSource = lstBearishRev;


            }

            catch (Exception ex2)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS LoadScrip => " + ex2.Message + " in " + ex2.StackTrace);
            }

        }

        /// <summary>
        /// Copies the five identifying fields into a new row with Check cleared. Any other
        /// MarketWatchItem members keep their defaults.
        /// </summary>
        private static RSMarketWatchItem convertMarketToRSMarketWatchItem(MarketWatchItem mw)
        {
            RSMarketWatchItem item = new RSMarketWatchItem { Check = false };
            item.Segment = mw.Segment;
            item.Series = mw.Series;
            item.Symbol = mw.Symbol;
            item.Token = mw.Token;
            item.Description = mw.Description;
            return item;
        }

        /// <summary>
        /// Reverse copy used by Add. Subscribers get base MarketWatchItem objects that carry only
        /// these five fields, not the rows bound to the views, so later changes on either side do
        /// not reach the other.
        /// </summary>
        private static MarketWatchItem convertRSMarketWatchItemToMarket(RSMarketWatchItem mw)
        {
            MarketWatchItem item = new MarketWatchItem();
            item.Segment = mw.Segment;
            item.Series = mw.Series;
            item.Symbol = mw.Symbol;
            item.Token = mw.Token;
            item.Description = mw.Description;
            return item;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no subscriber nothing is built or raised.
                if (OnAddScrip != null)
                {


                    List<MarketWatchItem> lstScrip = new List<MarketWatchItem>();

                    // Only the view on the visible tab contributes, even if other tabs also have
                    // selections. Tab indexes map to bullish, bearish, bullish reversal and
                    // bearish reversal in that order. Any other index, such as -1 when no tab is
                    // selected, leaves the list empty. Rows come from SelectedItems, not from each
                    // row's Check flag.
                    switch (tabCntLForSpotScanner.SelectedIndex)
                    {
                        case 0:
                            {
                                foreach (RSMarketWatchItem mw in lvBullish.SelectedItems)
                                    lstScrip.Add(convertRSMarketWatchItemToMarket(mw));

                                break;
                            }

                        case 1:
                            {
                                foreach (RSMarketWatchItem mw in lvBearish.SelectedItems)
                                    lstScrip.Add(convertRSMarketWatchItemToMarket(mw));

                                break;
                            }

                        case 2:
                            {
                                foreach (RSMarketWatchItem mw in lvBullishReversal.SelectedItems)
                                    lstScrip.Add(convertRSMarketWatchItemToMarket(mw));

                                break;
                            }

                        case 3:
                            {
                                foreach (RSMarketWatchItem mw in lvBearishReversal.SelectedItems)
                                    lstScrip.Add(convertRSMarketWatchItemToMarket(mw));

                                break;
                            }

                    }


                    // An empty pick raises nothing, for example when the current tab has no
                    // selection but another tab does.
                    if (lstScrip.Count > 0)
                    {
                        OnAddScrip(lstScrip);
                    }
                }
            }
            catch (Exception ex2)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS btnAdd_Click => " + ex2.Message + " in " + ex2.StackTrace);
            }
        }

        /// <summary>
        /// Header box of the bullish tab: ticking selects every row of lvBullish and unticking
        /// clears its selection. Both handlers do nothing while isSelectAll marks the change as
        /// coming from a selection handler.
        /// </summary>
        private void chkSBullish_Checked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBullish.SelectAll();

        }

        private void chkSBullish_Unchecked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBullish.UnselectAll();
        }

        /// <summary>
        /// Same pattern as the bullish header box, for lvBullishReversal.
        /// </summary>
        private void chkSBullishReversal_Checked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBullishReversal.SelectAll();

        }

        private void chkSBullishReversal_Unchecked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBullishReversal.UnselectAll();
        }


        /// <summary>
        /// Same pattern as the bullish header box, for lvBearish.
        /// </summary>
        private void chkSBearish_Checked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBearish.SelectAll();

        }

        private void chkSBearish_Unchecked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBearish.UnselectAll();
        }

        /// <summary>
        /// Same pattern as the bullish header box, for lvBearishReversal.
        /// </summary>
        private void chkSBearishReversal_Checked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBearishReversal.SelectAll();

        }

        private void chkSBearishReversal_Unchecked(object sender, RoutedEventArgs e)
        {
            if (isSelectAll)
                return;

            lvBearishReversal.UnselectAll();
        }

        /// <summary>
        /// Keeps the bullish header box and the Add button in step with the selection. It reads
        /// only the views' SelectedItems and ignores its arguments, which is why chkBullish_Click
        /// can call it with made-up ones. Example: with 5 rows and all 5 selected the box is
        /// ticked; with 3 selected it is unticked.
        /// </summary>
        private void lvBullish_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When the selection is empty the header box is left as it is. Clearing through
                // the header box already leaves it unticked.
                if (lvBullish.SelectedItems.Count != 0)
                {
                    if (lstBullish.Count == lvBullish.SelectedItems.Count)
                    {
                        isSelectAll = true;
                        chkSBullish.IsChecked = true;
                        isSelectAll = false;
                    }
                    else
                    {
                        isSelectAll = true;
                        chkSBullish.IsChecked = false;
                        isSelectAll = false;
                    }
                }



                // The button depends on all four views, so a selection on any tab enables it.
                if ((lvBullish.SelectedItems.Count > 0) || (lvBearish.SelectedItems.Count > 0) ||
                    (lvBullishReversal.SelectedItems.Count > 0) || (lvBearishReversal.SelectedItems.Count > 0))
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }

            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS lvBullish_SelectionChanged => " + ex1.Message + " in " + ex1.StackTrace);
            }
            finally
            {
                // Each handler is removed before it is added back, so it ends up subscribed if it
                // had been detached. A handler that was subscribed once stays subscribed once, so
                // repeated selection changes do not stack extra calls.
                chkSBullish.Checked -= chkSBullish_Checked;
                chkSBullish.Unchecked -= chkSBullish_Unchecked;
                chkSBullish.Checked += chkSBullish_Checked;
                chkSBullish.Unchecked += chkSBullish_Unchecked;
            }
        }

        /// <summary>
        /// Same steps as lvBullish_SelectionChanged, for the bullish reversal view and its header
        /// box.
        /// </summary>
        private void lvBullishReversal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvBullishReversal.SelectedItems.Count != 0)
                {

                    if (lstBullishRev.Count == lvBullishReversal.SelectedItems.Count)
                    {
                        isSelectAll = true;
                        chkSBullishReversal.IsChecked = true;
                        isSelectAll = false;
                    }
                    else
                    {
                        isSelectAll = true;
                        chkSBullishReversal.IsChecked = false;
                        isSelectAll = false;
                    }

                }



                if ((lvBullish.SelectedItems.Count > 0) || (lvBearish.SelectedItems.Count > 0) ||
                    (lvBullishReversal.SelectedItems.Count > 0) || (lvBearishReversal.SelectedItems.Count > 0))
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }


            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS lvBullishReversal_SelectionChanged => " + ex1.Message + " in " + ex1.StackTrace);
            }
            finally
            {
                chkSBullishReversal.Checked -= chkSBullishReversal_Checked;
                chkSBullishReversal.Unchecked -= chkSBullishReversal_Unchecked;
                chkSBullishReversal.Checked += chkSBullishReversal_Checked;
                chkSBullishReversal.Unchecked += chkSBullishReversal_Unchecked;
            }
        }


        /// <summary>
        /// Same steps as lvBullish_SelectionChanged, for the bearish reversal view and its header
        /// box.
        /// </summary>
        private void lvBearishReversal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvBearishReversal.SelectedItems.Count != 0)
                {
                    if (lstBearishRev.Count == lvBearishReversal.SelectedItems.Count)
                    {
                        isSelectAll = true;
                        chkSBearishReversal.IsChecked = true;
                        isSelectAll = false;
                    }
                    else
                    {
                        isSelectAll = true;
                        chkSBearishReversal.IsChecked = false;
                        isSelectAll = false;
                    }

                }



                if ((lvBullish.SelectedItems.Count > 0) || (lvBearish.SelectedItems.Count > 0) ||
                    (lvBullishReversal.SelectedItems.Count > 0) || (lvBearishReversal.SelectedItems.Count > 0))
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }
            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS lvBearishReversal_SelectionChanged => " + ex1.Message + " in " + ex1.StackTrace);
            }
            finally
            {
                chkSBearishReversal.Checked -= chkSBearishReversal_Checked;
                chkSBearishReversal.Unchecked -= chkSBearishReversal_Unchecked;
                chkSBearishReversal.Checked += chkSBearishReversal_Checked;
                chkSBearishReversal.Unchecked += chkSBearishReversal_Unchecked;
            }
        }

        /// <summary>
        /// Same steps as lvBullish_SelectionChanged, for the bearish view and its header box.
        /// </summary>
        private void lvBearish_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lvBearish.SelectedItems.Count != 0)
                {
                    if (lstBearish.Count == lvBearish.SelectedItems.Count)
                    {
                        isSelectAll = true;
                        chkSBearish.IsChecked = true;
                        isSelectAll = false;
                    }
                    else
                    {
                        isSelectAll = true;
                        chkSBearish.IsChecked = false;
                        isSelectAll = false;
                    }

                }



                if ((lvBullish.SelectedItems.Count > 0) || (lvBearish.SelectedItems.Count > 0) ||
                    (lvBullishReversal.SelectedItems.Count > 0) || (lvBearishReversal.SelectedItems.Count > 0))
                {
                    btnAdd.IsEnabled = true;
                }
                else
                {
                    btnAdd.IsEnabled = false;
                }
            }
            catch (Exception ex1)
            {

                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS lvBearish_SelectionChanged => " + ex1.Message + " in " + ex1.StackTrace);
            }
            finally
            {
                chkSBearish.Checked -= chkSBearish_Checked;
                chkSBearish.Unchecked -= chkSBearish_Unchecked;
                chkSBearish.Checked += chkSBearish_Checked;
                chkSBearish.Unchecked += chkSBearish_Unchecked;
            }
        }

        /// <summary>
        /// Handles a click on a row's own check box. The box's Parent must be a ContentPresenter
        /// whose Content is the row; otherwise the method returns without changes. If sender is not
        /// a CheckBox, the cast gives null and the resulting exception is caught and logged.
        /// </summary>
        private void chkBullish_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cPresenter = (sender as CheckBox).Parent as ContentPresenter;
                if (cPresenter == null)
                {
                    return;
                }
                var itms = cPresenter.Content as RSMarketWatchItem;
                if (itms == null)
                    return;

                // Flips the row's Check flag and then calls the selection handler directly so the
                // header box and Add button are recomputed. That handler looks only at
                // SelectedItems, so the flag itself does not change what Add sends.
                itms.Check = !itms.Check;
                var sel = new List<RSMarketWatchItem>();
                sel.Add(itms);

                // The arguments list nothing removed and only this row added, and they are passed
                // to a direct call rather than raised as a routed event.
                var rea = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<RSMarketWatchItem>(), sel);
                lvBullish_SelectionChanged(this.lvBullish, rea);

            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS chkBullish_Click => " + ex1.Message + " in " + ex1.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as chkBullish_Click, for a row of the bearish view.
        /// </summary>
        private void chkBearish_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cPresenter = (sender as CheckBox).Parent as ContentPresenter;
                if (cPresenter == null)
                {
                    return;
                }
                var itms = cPresenter.Content as RSMarketWatchItem;
                if (itms == null)
                    return;

                itms.Check = !itms.Check;
                var sel = new List<RSMarketWatchItem>();
                sel.Add(itms);

                var rea = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<RSMarketWatchItem>(), sel);
                lvBearish_SelectionChanged(this.lvBearish, rea);

            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS chkBearish_Click => " + ex1.Message + " in " + ex1.StackTrace);
            }
        }

        /// <summary>
        /// Same steps as chkBullish_Click, for a row of the bullish reversal view.
        /// </summary>
        private void chkBullishReversal_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                var cPresenter = (sender as CheckBox).Parent as ContentPresenter;
                if (cPresenter == null)
                {
                    return;
                }
                var itms = cPresenter.Content as RSMarketWatchItem;
                if (itms == null)
                    return;

                itms.Check = !itms.Check;
                var sel = new List<RSMarketWatchItem>();
                sel.Add(itms);

                var rea = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<RSMarketWatchItem>(), sel);
                lvBullishReversal_SelectionChanged(this.lvBullishReversal, rea);

            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS chkBullishReversal_Click => " + ex1.Message + " in " + ex1.StackTrace);
            }

        }

        /// <summary>
        /// Same steps as chkBullish_Click, for a row of the bearish reversal view.
        /// </summary>
        private void chkBearishReversal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var cPresenter = (sender as CheckBox).Parent as ContentPresenter;
                if (cPresenter == null)
                {
                    return;
                }
                var itms = cPresenter.Content as RSMarketWatchItem;
                if (itms == null)
                    return;

                itms.Check = !itms.Check;
                var sel = new List<RSMarketWatchItem>();
                sel.Add(itms);

                var rea = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<RSMarketWatchItem>(), sel);
                lvBearishReversal_SelectionChanged(this.lvBearishReversal, rea);

            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS chkBearishReversal_Click => " + ex1.Message + " in " + ex1.StackTrace);
            }
        }

        /// <summary>
        /// Any exception thrown by the subscriber is caught and logged here.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (OnCloseAddScrip != null)
                {
                    OnCloseAddScrip();
                }
            }
            catch (Exception ex1)
            {
                GeneralEvents.SendLogEvent(GeneralEvents.Reference, this, "Error in AddScripRS btnClose_Click => " + ex1.Message + " in " + ex1.StackTrace);
            }
        }

    }

}
