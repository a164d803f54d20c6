/*
 * Holds one row of a customer's trade summary. The array constructor reads ten text fields by
 * position and then works out the net amount and the count of trades with neither profit nor loss.
 * The brokerage, traded-day and profit-per-lot properties are not filled by that constructor and
 * must be set separately.
 */
using Pelralix.TradeTiger.Global.Common;
using System;

namespace Pelralix.TradeTiger.Global
{

    [Serializable]
    public class IgniteSummaryData
    {

        public IgniteSummaryData()
        {

        }

        /// <summary>
        /// The fields must be in this order: start date, customer, control plan, trade type, trade
        /// count, profit count, profit amount, loss count, loss amount, expiry. A short array or
        /// bad number is logged and stops parsing, so the derived Net and TradeInNoProNoLoss stay
        /// 0.
        /// </summary>
        public IgniteSummaryData(string[] actualData)
        {
            try
            {
                StartDate = Convert.ToInt32(actualData[0]);
                CustomerID = actualData[1];
                ControlPlanId = Convert.ToInt32(actualData[2]);
                TradeTypeId = Convert.ToInt32(actualData[3]);                
                NoTrade = Convert.ToInt32(actualData[4]);
                TradeInProfit = Convert.ToInt32(actualData[5]);
                ProfitAmount = Convert.ToDecimal(actualData[6]);
                TradeInLoss = Convert.ToInt32(actualData[7]);
                LossAmount = Convert.ToDecimal(actualData[8]);
                ExpiryDate = Convert.ToInt32(actualData[9]);

                // LossAmount is subtracted as a positive amount. A profit of 5000 and a loss of
                // 1200 give a Net of 3800.
                Net = Convert.ToDecimal(ProfitAmount - LossAmount);
                // Trades that are counted as neither profit nor loss are whatever remains. For
                // example, 10 trades with 6 in profit and 3 in loss leave 1.
                TradeInNoProNoLoss = NoTrade - (TradeInLoss + TradeInProfit);            
            }
            catch (Exception ex)
            {
                GlobalLogger.LogFiles(GeneralEvents.Reference, this, GlobalMethods.GetMethodName(DataRetrivalEvents.ConstructorRefferedWhileRetrivingMTDSummaryData) + ex.Message + ApplicationConstants.StringColon + ex.StackTrace);
            }
        }
        public int StartDate { get; set; }

        public string CustomerID { get; set; }

        public int ControlPlanId { get; set; }

        public int TradeTypeId { get; set; }
        

        public int NoTrade { get; set; }

        public int TradeInProfit { get; set; }

        public decimal ProfitAmount { get; set; }

        public int TradeInLoss { get; set; }

        public decimal LossAmount { get; set; }

        public decimal Net { get; set; }

        public int ExpiryDate { get; set; }

        public int TradeInNoProNoLoss { get; set; }

        // The brokerage summary's counts, brokerages and last traded day (yyyyMMdd) that
        // IgnitePerfData's client summary report totals per customer.
        public int NumberOfCFE { get; set; }

        public int NumberOfInstru { get; set; }

        public int NumberOfFNO { get; set; }

        public decimal CFEBrokerage { get; set; }

        public decimal CFInstrBrokerage { get; set; }

        public decimal FNOBrokerage { get; set; }

        public int LastTradedDate { get; set; }

        public int Traded { get; set; }

        // The profit per lot the Ignite client summary screen totals per customer.
        public decimal ProfitPerLot { get; set; }

    }
}
