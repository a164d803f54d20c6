using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// Fills w with the screening conditions for exchn. Exchanges other than BSE and NSE get
        /// the full set. BSE and NSE get only the four price items. Every item gets its grid columns
        /// from B before it is added to w.
        /// </summary>
        public void LoadConditionsBasedOnExchange(string exchn, string prevExchn)
        {
            var ci = new ConditionItem();

            // The list is rebuilt only when the exchange moves between the BSE/NSE group and any
            // other exchange. A switch inside the same group, such as NSE to BSE, leaves w as it
            // is. The same holds for a switch between two other exchanges.
            if (exchn != "BSE" && exchn != "NSE")
            {
                if (prevExchn == "BSE" || prevExchn == "NSE")
                {
                    // The old set is dropped so the full set does not sit on top of the short
                    // BSE/NSE set.
                    w.Clear();

                    ci = new ConditionItem();
                    // Id 0 is shared by the four plain price items, so an Id lookup cannot tell
                    // them apart.
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "NSE Close";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day High";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day Low";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 1;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP is fall below NSE Close";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Day Low");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("High_LTP");
                    ci.ConditionButtonImage.Add("Low_LTP");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);



                    ci = new ConditionItem();
                    ci.Id = 2;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP is Above NSE Close";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Day Low");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("High_LTP");
                    ci.ConditionButtonImage.Add("Up_Low");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);



                    ci = new ConditionItem();
                    ci.Id = 3;
                    ci.TimeInterval = TimeIntervalType.All;
                    ci.ConditionName = "Day(30 min History)";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Volume");
                    ci.ConditionButtonImage.Add("Bu_Qty");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 5;
                    ci.TimeInterval = TimeIntervalType.Daily;
                    ci.ConditionName = "Daily";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Daily High");
                    ci.ConditionButtonImage.Add("Daily Low");
                    ci.ConditionButtonImage.Add("Daily Volume");
                    ci.ConditionButtonImage.Add("Total Bu Qty");
                    ci.ConditionButtonImage.Add("Total Sell Qty");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 6;
                    ci.TimeInterval = TimeIntervalType.Daily;
                    // Yesterday Data reuses the Daily button list, so Daily (Id 5) must already be
                    // in w here. Without it, FirstOrDefault returns null and the next line throws.
                    // The first item with Id 5 is the one taken.
                    ConditionItem itemConditionSortYesData = w.FirstOrDefault(item => item.Id == 5);
                    // A new list is made so that changes to this item's buttons do not reach the
                    // Daily item.
                    ci.ConditionButtonImage = new List<string>(itemConditionSortYesData.ConditionButtonImage);
                    ci.ConditionName = "Yesterday Data";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 7;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Circuit";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.Id = 8;
                    ci.ConditionName = "52Week High";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.Id = 9;
                    ci.ConditionName = "52Week Low";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 10;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Stock and Index";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("LTP Pc Index");
                    ci.ConditionButtonImage.Add("Top More");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 11;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Index and Stock";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("LTP Pc Index");
                    ci.ConditionButtonImage.Add("Top More");
                    ci.ConditionButtonImage.Add("Day High");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);


                    ci = new ConditionItem();
                    // Ids 10 and 11 are also used by Stock and Index and Index and Stock above. A
                    // lookup by Id returns whichever of them comes first in w.
                    ci.Id = 10;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Buy Order";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 11;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Sell Order";
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 12;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Buy SL Order";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Trg_Prc");
                    ci.ConditionButtonImage.Add("Disc_QTY");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 13;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Sell SL Order";
                    ci.ConditionButtonImage = new List<string>();
                    ci.ConditionButtonImage.Add("Trg_Prc");
                    ci.ConditionButtonImage.Add("Disc_QTY");
                    ci.ConditionButtonImage.Add("Sell_Qty");
                    ci.ConditionButtonImage.Add("Ratio");
                    ci.ConditionButtonImage.Add("%Chg");
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 14;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Portfolio Exposure";
                    B(ci);
                    w.Add(ci);

                    // RCAS is offered only to users whose module list holds the RCAS access
                    // module.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RCAS))
                    {
                        ci = new ConditionItem();
                        ci.Id = 15;
                        ci.TimeInterval = TimeIntervalType.None;
                        ci.ConditionName = "RCAS";
                        ci.ConditionButtonImage = new List<string>();
                        ci.ConditionButtonImage.Add("FirstCrossTime");
                        ci.ConditionButtonImage.Add("CrossOverCount");
                        ci.ConditionButtonImage.Add("TopBuyerCount");
                        ci.ConditionButtonImage.Add("TopSellerCount");
                        ci.ConditionButtonImage.Add("ExchangeIns");
                        B(ci);
                        w.Add(ci);
                    }
                    return;
                }
            }
            else if (exchn == "BSE" || exchn == "NSE")
            {
                // Coming from an exchange outside the group, the full set is replaced by the four
                // price items only.
                if (prevExchn != "BSE" && prevExchn != "NSE")
                {
                    w.Clear();

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "LTP";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "NSE Close";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);


                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day High";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);

                    ci = new ConditionItem();
                    ci.Id = 0;
                    ci.TimeInterval = TimeIntervalType.None;
                    ci.ConditionName = "Day Low";
                    ci.IsJustSubmited = false;
                    ci.ConditionButtonImage = new List<string>();
                    B(ci);
                    w.Add(ci);
                }
            }
            return;
        }

        /// <summary>
        /// Returns a new list of the indices of exchangeName, sorted by name, with a placeholder on
        /// top. For example, indices B and A give %Chg, A, B. An exchange with no indices still
        /// gives the one placeholder entry.
        /// </summary>
        public static List<MarketIndex> FetchIndexValues(string exchangeName)
        {
            // IndexValues is shared, so it is read under its own lock.
            lock (MarketData.IndexValues)
            {
                var list = MarketData.IndexValues.Values.Where(IndexValue => IndexValue.ExchangeName == exchangeName).OrderBy(Q => Q.Name).ToList();
                // The placeholder is inserted after sorting so that it always stays first,
                // whatever its name.
                list.Insert(0, new MarketIndex { Name = "%Chg", ExchangeName = "Index" });
                return list;
            }
        }

        void SummaryGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // Tooltips over the summary show at once rather than after the usual delay.
            ToolTipService.SetInitialShowDelay(this, 0);
        }

        /// <summary>
        /// Clears the result table and sends a query request for Strdata to the trading server. Any
        /// failure is logged and not rethrown.
        /// </summary>
        private void IndexDataUpdate(string Strdata)
        {
            try
            {
                // A null request does nothing, and the rows already shown are kept.
                if (Strdata == null)
                {
                    return;
                }

                // af is locked so the clear does not run while something else holding the same
                // lock works on the table.
                lock (af)
                {
                    af.Rows.Clear();
                }

                // The selected item's text must be a name of ExpiryDt, or Enum.Parse throws. The
                // request then goes unsent, but the rows are already cleared.
                var index = (int)(ExpiryDt)Enum.Parse(typeof(ExpiryDt), cmbExpiry.SelectedItem.ToString());
                StringBuilder ResquestMsg = new StringBuilder();
                ResquestMsg.Append("PELRALIXTRADETIGER\n" + Constants.SessionID + "\n3034" + "\n");
                int tranCode = Constants.RequestTranCode.QueryRequest.GetHashCode();
                string requestId;
                // The request id is the transaction code followed by Strdata. For example, code 5
                // and "NI" give "5NI". It is stored and registered before sending.
                RequestId = requestId = tranCode.ToString() + Strdata;
                RegisterRequest(requestId);
                // The message is a fixed sequence of newline-separated fields, so their order must
                // not change.
                ResquestMsg.Append(this.ToString() + "\n" + "0" + "\n" + Strdata + "\n");
                ResquestMsg.Append(this.GetSelectedValuesListString() + "\n");
                // Only an "NI" request carries the expiry value. Every other request puts 0 in
                // that field.
                if (Strdata == "NI")
                    ResquestMsg.Append(index + "\n");
                else
                    ResquestMsg.Append("0\n");
                // The three zeros after the tab id and the last one below fill their fields with 0
                // in every request.
                ResquestMsg.Append(ActiveTabId + "\n" + 0 + "\n" + 0 + "\n" + 0);
                ResquestMsg.Append("\n" + "0");
                SendData(ResquestMsg.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogWrite(this, ex);
            }
        }
    }
}
