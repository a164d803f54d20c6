using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RequestUtility
    {
        /// <summary>
        /// Static, so it reads the handlers through ReportData.oOrderData rather than the instance
        /// fields. Each field that ends up null or empty is shown as "--".
        /// </summary>
        public static RepGlobalEnum GetClientPosDetails()
        {
            decimal BrokerDp1 = 0;
            decimal BrokerDp2 = 0;
            var repE = new RepGlobalEnum();
            try
            {
                // The cash limits are read only when the limit table already has the expected
                // column, which keeps a half-built table from being queried.
                if (Constants.IsNewReport)
                {
                    lock (((PreRequest)ReportData.oOrderData.oLimitstatement).dtLimitReport)
                    {
                        if (((PreRequest)ReportData.oOrderData.oLimitstatement).dtLimitReport.Columns.Contains(ReportText(24880)))
                        {
                            try
                            {
                                // NSE comes from column 1 and BSE from column 2 of the same row.
                                // BSE is filled only for a second broker.
                                var lmtRows = ((PreRequest)ReportData.oOrderData.oLimitstatement).dtLimitReport.Select("Key93 = '0'");
                                if (lmtRows != null && lmtRows.Length > 0)
                                {
                                    repE.NSE = lmtRows[0][1].ToString();
                                }
                                if (ReportData.IsBroker2())
                                {
                                    lmtRows = ((PreRequest)ReportData.oOrderData.oLimitstatement).dtLimitReport.Select("Key93 = '0'");
                                    if (lmtRows != null && lmtRows.Length > 0)
                                    {
                                        repE.BSE = lmtRows[0][2].ToString();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference,
                                    "Error while finding limit details RequestUtility.GetClientPosDetails: ",
                                    ex.Message + " " + ex.StackTrace);
                            }
                        }
                    }
                }
                if (string.IsNullOrEmpty(repE.NSE))
                {
                    repE.NSE = "--";
                }
                if (string.IsNullOrEmpty(repE.BSE))
                {
                    repE.BSE = "--";
                }
                #region Finding Values For  NCDEX

                // The NCDEX figure is taken from the currency limit statement table.
                if (Constants.IsNewFOReport)
                {
                    if (((PreRequest)ReportData.oOrderData.oNCCurrencyLimit).dtNCCurLimitStatement.Columns.Contains(ReportText(24880)))
                    {
                        var lmtRows = ((PreRequest)ReportData.oOrderData.oNCCurrencyLimit).dtNCCurLimitStatement.Select(ReportText(6052));
                        if (lmtRows != null && lmtRows.Length > 0)
                        {
                            repE.NCDEX = lmtRows[0][1].ToString();
                        }
                    }
                }
                if (string.IsNullOrEmpty(repE.NCDEX))
                {
                    repE.NCDEX = "--";
                }
                #endregion

                #region Finding Values For  MCX

                if (Constants.IsNewFOReport)
                {
                    if (((PreRequest)ReportData.oOrderData.oMXLimitstatement).dtMXLimitStatement.Columns.Contains(ReportText(24880)))
                    {
                        var lmtRows = ((PreRequest)ReportData.oOrderData.oMXLimitstatement).dtMXLimitStatement.Select(ReportText(5182));
                        if (lmtRows != null && lmtRows.Length > 0)
                        {
                            repE.MCX = lmtRows[0][1].ToString();
                        }
                    }
                }
                if (string.IsNullOrEmpty(repE.MCX))
                {
                    repE.MCX = "--";
                }
                #endregion
                #region Finding Value Brok1 and Brok2 for F&O

                if (Constants.IsNewFOReport)
                {
                    #region Finding Margin and P&L details

                    // The F&O figures are filled only when net position rows exist. With no rows,
                    // every F&O field is set to "--" instead.
                    if (((PreRequest)ReportData.oOrderData.oNFNetPostion).dtNFNetPostionReport.Rows.Count > 0)
                    {
                        lock (((PreRequest)ReportData.oOrderData.oNFNetPostion).dtNFNetPostionReport)
                        {
                            var dtNetPos = ((PreRequest)ReportData.oOrderData.oNFNetPostion).dtNFNetPostionReport;
                            // These counts are row counts, so a report with no matching rows shows
                            // "0", not "--".
                            repE.BrokerFUTIDX = Convert.ToString(dtNetPos.Select(ReportText(27763) + "0" + "'").Length);
                            repE.BrokerFUTSTK = Convert.ToString(dtNetPos.Select(ReportText(27874) + "0" + "'").Length);
                            repE.BrokerOPTIDX = Convert.ToString(dtNetPos.Select(ReportText(27989) + "0" + "'").Length);

                            // Compute returns DBNull when no rows match the filter. Its text is
                            // then empty, TryParse fails and leaves 0, so the field shows "0".
                            decimal.TryParse(dtNetPos.Compute(ReportText(5346), ReportText(28108)).ToString(), out BrokerDp1);
                            decimal.TryParse(dtNetPos.Compute(ReportText(5609), ReportText(28108)).ToString(), out BrokerDp2);
                            repE.BrokerMIS = BrokerDp2.ToString();
                            repE.BrokerNRML = BrokerDp1.ToString();

                            // BrokerDp1 and BrokerDp2 are reused for each pair, so each pair must
                            // be read into its fields before the next Compute overwrites them.
                            decimal.TryParse(dtNetPos.Compute(ReportText(5346), ReportText(5363)).ToString(), out BrokerDp1);
                            decimal.TryParse(dtNetPos.Compute(ReportText(5609), ReportText(5626)).ToString(), out BrokerDp2);
                            repE.FUTIDX = BrokerDp2.ToString();
                            repE.FUTIDX1 = BrokerDp1.ToString();

                            decimal.TryParse(dtNetPos.Compute(ReportText(5346), ReportText(6135)).ToString(), out BrokerDp1);
                            decimal.TryParse(dtNetPos.Compute(ReportText(5609), ReportText(6385)).ToString(), out BrokerDp2);
                            repE.FUTSTK = BrokerDp2.ToString();
                            repE.FUTSTK1 = BrokerDp1.ToString();
                        }
                    }
                    else
                    {
                        repE.BrokerFUTIDX = "--";
                        repE.BrokerFUTSTK = "--";
                        repE.BrokerOPTIDX = "--";
                        repE.BrokerMIS = "--";
                        repE.BrokerNRML = "--";
                        repE.FUTIDX = "--";
                        repE.FUTIDX1 = "--";
                        repE.FUTSTK = "--";
                        repE.FUTSTK1 = "--";
                    }
                    #endregion
                }
                #endregion


                #region Finding B1 and B2 for intraday cash,commodity and currency.

                if (Constants.IsNewReport)
                {
                    if (((PreRequest)ReportData.oOrderData.oNetposition).dtNetTurnOverReport.Rows.Count > 0)
                    {
                        var dtTurnOver = ((PreRequest)ReportData.oOrderData.oNetposition).dtNetTurnOverReport;
                        // The gross exposure uses TryParse and falls back to 0.
                        decimal.TryParse(dtTurnOver.Compute(ReportText(4426), "").ToString(), out BrokerDp1);
                        repE.NetTurnOverGrossExposer = BrokerDp1.ToString();
                        // decimal.Parse throws on an empty sum. The outer catch then leaves the
                        // total and buy-sell count unset, and they are not replaced with "--".
                        var totalTurnover = decimal.Parse(dtTurnOver.Compute(ReportText(28189), "").ToString());
                        repE.TotalTurnoverValue = totalTurnover.ToString();
                        var buySellRows = dtTurnOver.Select(ReportText(28216));
                        repE.NetTurnOverTotalBuySell = buySellRows.Length.ToString();
                    }
                    else
                    {
                        repE.NetTurnOverGrossExposer = "--";
                        repE.TotalTurnoverValue = "--";
                        repE.NetTurnOverTotalBuySell = "--";
                    }


                }
                #endregion
            }
            catch (Exception ex)
            {

                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference,
                    "Error while finding client position details RequestUtility.GetClientPosDetails: ",
                    ex.Message + " " + ex.StackTrace);
            }
            return repE;
        }
    }
}
