using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        public void SetIVScannerCondition()
        {
            try
            {
                // With no condition named after the IV scanner, FirstOrDefault yields null and the
                // selection is cleared rather than an exception being raised.
                bl.SelectedItem = w.Where(condition => condition.ConditionName == enumconditionId.IvScanner.ToString()).FirstOrDefault();
            }
            catch (Exception exc)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, exc.GetFullException());
            }
        }

        private void Window_Loaded()
        {
            // Refresh first so the item lookups below see the current item list.
            bi.Items.Refresh();
            if (Constants.AppID == Constants.AppIDs.Desktop)
            {
                if (Constants.e_IVAccess != Constants.TradeStatus.None)
                {
                    int nIVItemIndex = bi.Items.IndexOf(ag);
                }

                if (Constants.e_52WeekAccess != Constants.TradeStatus.None)
                {
                    int n52WeekItemIndex = bi.Items.IndexOf(ah);
                }

                if (Constants.e_ScannerAccess != Constants.TradeStatus.None)
                {
                    int nRollOverItemIndex = bi.Items.IndexOf(ai);
                    int nCorWiseRollOverItemIndex = bi.Items.IndexOf(aj);
                }

                if (Constants.e_VolumeAccess != Constants.TradeStatus.None)
                {
                    int nVolumenIndex = bi.Items.IndexOf(ak);
                }

                // On desktop the first item is selected by index before ag is marked selected.
                bi.SelectedIndex = 0;
                ag.IsSelected = true;
            }
            else if (Constants.AppID == Constants.AppIDs.MobileWeb2_AdvanceMarketSummuryFlow)
            {
                if (Constants.e_IVAccess != Constants.TradeStatus.None)
                {
                    int nIVAccessIndex = bi.Items.IndexOf(ag);
                }

                if (Constants.e_52WeekAccess != Constants.TradeStatus.None)
                {
                    int n52WeekAccessIndex = bi.Items.IndexOf(ah);
                }

                if (Constants.e_ScannerAccess != Constants.TradeStatus.None)
                {
                    int nRollOverAccessIndex = bi.Items.IndexOf(ai);
                    int nCorWiseRollOverAccessIndex = bi.Items.IndexOf(aj);
                }

                // Here only ag is marked selected, and SelectedIndex is left as it was.
                ag.IsSelected = true;
            }
            else if (Constants.AppID == Constants.AppIDs.TTWEBHTML5)
            {
                if (Constants.e_VolumeAccess != Constants.TradeStatus.None)
                {
                    int nVolumeAccessIndex = bi.Items.IndexOf(ak);
                }
                // The HTML5 build starts on ak.
                ak.IsSelected = true;

                if (Constants.AppID == Constants.AppIDs.TTWEBHTML5)
                {
                    dj.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    dj.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Sends every item in v with the flag false. The list is cleared only after a handler took
        /// a non-empty batch. With no subscriber attached, v is kept so a later call can still send
        /// the same items.
        /// </summary>
        public void SendUnSubscriptionForFeed(string excName, bool isBasic = true)
        {
            try
            {
                List<MarketWatchItem> lstRequests = new List<MarketWatchItem>();
                ConditionItem objSelectedItem = (ConditionItem)bl.SelectedItem;
                if (v.Count > 0)
                {
                    // The exchange code is the first space-separated word of the exchange
                    // selector's text, so that text must begin with the code.
                    string sExchangeCode = bi.Text.Split(' ').ToArray().FirstOrDefault();

                    foreach (Global.MarketSummaryData objMarketSummary in v)
                    {
                        MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                        objMarketWatchItem.Scrip = objMarketSummary.Scrip;
                        objMarketWatchItem.ExchangeCode = sExchangeCode;
                        lstRequests.Add(objMarketWatchItem);
                    }
                    if (aw != null)
                    {
                        if (lstRequests.Count > 0)
                        {
                            aw(lstRequests, false);
                            v.Clear();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, e.Message);
            }
        }

        /// <summary>
        /// Does nothing unless s is true. All rows of t are sent, not only visible ones.
        /// </summary>
        public void SendRequestForUpdation()
        {
            try
            {
                if (s == true)
                {

                    DataRow[] drcItems = t.Select();
                    List<MarketWatchItem> i_lstMarketWatch = new List<MarketWatchItem>();
                    foreach (DataRow drc in drcItems)
                    {
                        MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                        objMarketWatchItem.ExchangeCode = exchangeCode;
                        // Column 1 of t must hold a value convertible to an int scrip code.
                        // Otherwise the conversion throws, the catch logs it, and nothing is sent.
                        objMarketWatchItem.Scrip = Convert.ToInt32(drc[1]);
                        i_lstMarketWatch.Add(objMarketWatchItem);
                    }
                    // With no condition selected this cast yields null and the ConditionId read
                    // throws. The exception is logged and no request goes out.
                    ConditionItem objSelectedItem = (ConditionItem)bl.SelectedItem;
                    // Only the index, sectorial and anytime volume gainer/loser conditions ask for
                    // updates. The true flag marks this as the advance-data request, unlike the
                    // false flag used for unsubscription.
                    if (objSelectedItem.ConditionId == Convert.ToInt32(enumconditionId.MarketIndexWatch) || objSelectedItem.ConditionId == Convert.ToInt32(enumconditionId.MarketSectorialWatch) || objSelectedItem.ConditionId == Convert.ToInt32(enumconditionId.Anytime_Volume_Gainer) || objSelectedItem.ConditionId == Convert.ToInt32(enumconditionId.Anytime_Volume_Loser))
                    {
                        if (aw != null)
                        {
                            aw(i_lstMarketWatch, true);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, exc.GetFullException());
            }
        }

        /// <summary>
        /// Each count may come as a bare number or with a tag prefix. For example, "3#120" gives
        /// 120 advances and "120" also gives 120.
        /// </summary>
        private void UpdateADSData(MarketADS objADS)
        {
            try
            {
                int i_Adv__ = 0;
                int i_Dec__ = 0;
                int i_Unch__ = 0;
                // A string of one character cannot hold a prefix, so it is converted whole. A
                // non-numeric value throws a FormatException, which the catch below logs. The
                // method then stops before bc is touched, so the last counts stay on screen.
                if (objADS.Advance.Length > 1)
                {
                    if (objADS.Advance.Substring(0, 2) == "3#")//count for advances
                    {
                        i_Adv__ = Convert.ToInt32(objADS.Advance.Substring(2));
                    }
                    else
                    {
                        i_Adv__ = Convert.ToInt32(objADS.Advance);
                    }
                }
                else
                {
                    i_Adv__ = Convert.ToInt32(objADS.Advance);
                }
                if (objADS.Decline.Length > 1)
                {
                    if (objADS.Decline.Substring(0, 2) == "4#")// count for Declines)
                    {
                        i_Dec__ = Convert.ToInt32(objADS.Decline.Substring(2));
                    }
                    else
                    {
                        i_Dec__ = Convert.ToInt32(objADS.Decline);
                    }
                }
                else
                {
                    i_Dec__ = Convert.ToInt32(objADS.Decline);
                }
                if (objADS.Same.Length > 1)
                {
                    if (objADS.Same.Substring(0, 2) == "5#")// count for unchanged
                    {
                        i_Unch__ = Convert.ToInt32(objADS.Same.Substring(2));
                    }
                    else
                    {
                        i_Unch__ = Convert.ToInt32(objADS.Same);
                    }
                }
                else
                {
                    i_Unch__ = Convert.ToInt32(objADS.Same);
                }
                bc.intAdvanceCount = i_Adv__.ToString();
                bc.intDeclineCount = i_Dec__.ToString();
                bc.intNotTradedCount = i_Unch__.ToString();
                bc.stringExchangeName = objADS.EXchangeName;
                // Total is the sum of the three parsed counts, e.g. 120 advances + 80 declines +
                // 15 unchanged = 215.
                int iTotalCount = i_Adv__ + i_Dec__ + i_Unch__;
                bc.intTotalCount = iTotalCount.ToString();
                // bc is one shared instance overwritten on every update, which is why SetADSData
                // must rebind rather than rely on a reference change.
                SetADSData(bc);
            }
            catch (Exception exc)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, exc.GetFullException());
            }
        }
    }
}
