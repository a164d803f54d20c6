namespace Pelralix.TradeTiger.MFMarketWatch
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using System;

    public partial class MFMarketWatchControl
    {
        /// <summary>
        /// Fetches the order information.
        /// </summary>
        /// <param name="orderType">Type of the order.</param>
        /// <param name="orderTradeType">Type of the order trade.</param>
        /// <returns></returns>
        public MFOrderInfo FetchOrderInfo(Constants.MFOrderType orderType, Constants.MFOrderTradeType orderTradeType)
        {
            try
            {
                MFOrderInfo ScripDetailInfo = new MFOrderInfo();
                // With no focused row the result is null and no message is shown.
                if (this.gridView1.FocusedRowHandle >= 0)
                {
                    ScripDetailInfo.SchemeCode = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.SchemeCodeColumn).ToString();
                    ScripDetailInfo.CustomerID = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.ClientCodeColumn).ToString();
                    ScripDetailInfo.ExchTypeName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.C).ToString();
                    ScripDetailInfo.FundName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.D).ToString();
                    ScripDetailInfo.OrderType = orderType;
                    ScripDetailInfo.LTP = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.T).ToString());
                    ScripDetailInfo.SchemeName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.G).ToString();
                    ScripDetailInfo.ScripCode = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.E).ToString();
                    ScripDetailInfo.Scheme = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.F).ToString();
                    ScripDetailInfo.FundName = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.G).ToString();
                    ScripDetailInfo.Units = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.I).ToString());
                    ScripDetailInfo.WeekNo = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.L).ToString());
                    ScripDetailInfo.DayHigh = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.J).ToString());
                    ScripDetailInfo.DayLow = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.M).ToString());
                    ScripDetailInfo.PERatio = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.R).ToString());
                    ScripDetailInfo.Week52High = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.L).ToString());
                    ScripDetailInfo.Week52Low = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.S).ToString());
                    ScripDetailInfo.AveragePrice = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.M).ToString());
                    ScripDetailInfo.PrevoiusClose = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.K).ToString();
                    ScripDetailInfo.UnallotedQty = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.U).ToString();
                    ScripDetailInfo.BEDate = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.Q).ToString());
                    ScripDetailInfo.ReurnsData = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.Y).ToString());
                    ScripDetailInfo.OpenPrice = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.W).ToString());
                    ScripDetailInfo.ClosePrice = Convert.ToDouble(this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.X).ToString());
                    // Only these optional cells are checked for null. A null in one of them gives
                    // an empty string instead of an exception.
                    if (this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.O) == null)
                    {
                        ScripDetailInfo.LotSize = string.Empty;
                    }
                    else
                    {
                        ScripDetailInfo.LotSize = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.O).ToString();
                    }

                    if (this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.N) == null)
                    {
                        ScripDetailInfo.FultureBasis = string.Empty;
                    }
                    else
                    {
                        ScripDetailInfo.FultureBasis = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.N).ToString();
                    }

                    if (this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.P) == null)
                    {
                        ScripDetailInfo.UnallotedAmt = string.Empty;
                    }
                    else
                    {
                        ScripDetailInfo.UnallotedAmt = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.V).ToString();
                    }

                    if (this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.V) == null)
                    {
                        ScripDetailInfo.UnallotedAmt = string.Empty;
                    }
                    else
                    {
                        ScripDetailInfo.UnallotedAmt = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.V).ToString();
                    }

                    ScripDetailInfo.MarketType = Constants.SCRIPS;
                    // For each listed order type a zero in the field it relies on shows a message
                    // and returns null. LTP is checked for market, limit and stop-loss limit
                    // orders, ClosePrice for after-market orders and Qty for stop-loss market
                    // orders. Other order types pass through unchecked.
                    switch (orderType)
                    {
                        case Constants.MFOrderType.MarketOrder:
                            if (ScripDetailInfo.LTP == 0)
                            {
                                CustomMessageBox.Show(Constants.CONFIRM_VALIDATION_MSG_LTP, Constants.CONFIRM_VALIDATION_CAPTION, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                ScripDetailInfo = null;
                            }

                            break;
                        case Constants.MFOrderType.LimitOrder:
                        case Constants.MFOrderType.StopLossLimit:
                            if (ScripDetailInfo.LTP == 0)
                            {
                                CustomMessageBox.Show(Constants.CONFIRM_VALIDATION_MSG_ORDER_TYPE, Constants.CONFIRM_VALIDATION_CAPTION, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                ScripDetailInfo = null;
                            }

                            break;
                        case Constants.MFOrderType.AfterMarketOrder:
                            if (ScripDetailInfo.ClosePrice == 0)
                            {
                                CustomMessageBox.Show(Constants.CONFIRM_VALIDATION_MSG_AFTER_MARKET, Constants.CONFIRM_VALIDATION_CAPTION, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                ScripDetailInfo = null;
                            }

                            break;
                        case Constants.MFOrderType.StopLossMarketOrder:
                            if (ScripDetailInfo.Units == 0)
                            {
                                CustomMessageBox.Show(Constants.CONFIRM_VALIDATION_MSG_STOPLOSS_MARKET_ORDER, Constants.CONFIRM_VALIDATION_CAPTION, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information);
                                ScripDetailInfo = null;
                            }

                            break;
                    }
                }
                else
                {
                    ScripDetailInfo = null;
                }

                return ScripDetailInfo;
            }
            catch (Exception ex)
            {
                // Failures return null to the caller after logging, never an exception.
                GeneralEvents.Reference.CatchException(this, string.Concat(Constants.FETCHORDERINFO, ex.ToString(), ex.StackTrace));
                return null;
            }
        }
    }
}
