/*
 * Serializable data records for a two-leg trading strategy, its orders, fills and order
 * cancellations. The only behaviour is CAmiStrategyDetails.ToString, which flattens the strategy
 * record into one separator-delimited line. The records are public fields with zero or null
 * defaults, so callers fill and read them directly. Any reader of the ToString output must split
 * on the shared static separator and follow the field order that method writes.
 */
using System;
using System.Text;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    [Serializable]
    public class CAmiStrategyDetails
    {
        public long StgyId = 0;
        public int Token1 = 0;
        public int Token2 = 0;
        public string ScripName1 = null;
        public string ScripName2 = null;
        public string StgyName = null;
        public string OrderType = null;
        public int Scrip1Depth = 0;
        public int Scrip2Depth = 0;
        public bool isNewOrderAllowed = false;
        public bool isSqOffAllowed = false;
        public int OrderFlag = 0;

        public double NewOrderDiff = 0;
        public double SqOffDiff = 0;
        public int MaxQty = 0;
        public int ExistingQty = 0;
        public int BlockedQty = 0;
        public int BlockedSqOffQty = 0;
        public double AvgExistingDiff =0;
        public double CurrDiff = 0;
        public int TotSqOffQty = 0;
        public double PL = 0;
        public double OrderTolScrip1 = 0;
        public double OrderTolScrip2 = 0;
        public bool isActive = false;
        public int LotSize = 0; 
        public double M2M = 0.0;
        
        /// <summary>
        /// Shared by every instance and not readonly, so assigning it anywhere changes the
        /// delimiter of all later ToString output. The separator is the single character whose code
        /// is 300.
        /// </summary>
        public static string sep = Convert.ToChar(300).ToString();

        /// <summary>
        /// Writes a leading sep and then 27 values, each followed by sep, so splitting the result
        /// on sep gives 29 pieces with the first and last empty. StgyName is written before
        /// ScripName1 and ScripName2, which is not declaration order. Null strings come out as
        /// empty pieces and booleans as True or False. Doubles go through the current culture, so
        /// 1.5 may appear as 1,5 on some machines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append(sep + StgyId.ToString() + sep);
            str.Append(Token1.ToString() + sep);
            str.Append(Token2.ToString() + sep);
            str.Append(StgyName + sep);
            str.Append(ScripName1 + sep);
            str.Append(ScripName2 + sep);
            str.Append(OrderType + sep);
            str.Append(Scrip1Depth.ToString() + sep);
            str.Append(Scrip2Depth.ToString() + sep);
            str.Append(isNewOrderAllowed.ToString() + sep);
            str.Append(isSqOffAllowed.ToString() + sep);
            str.Append(OrderFlag.ToString() + sep);
            str.Append(NewOrderDiff.ToString() + sep);
            str.Append(SqOffDiff.ToString() + sep);
            str.Append(MaxQty.ToString() + sep);
            str.Append(ExistingQty.ToString() + sep);
            str.Append(BlockedQty.ToString() + sep);
            str.Append(BlockedSqOffQty.ToString() + sep);
            str.Append(AvgExistingDiff.ToString() + sep);
            str.Append(CurrDiff.ToString() + sep);
            str.Append(TotSqOffQty.ToString() + sep);
            str.Append(PL.ToString() + sep);
            str.Append(OrderTolScrip1.ToString() + sep);
            str.Append(OrderTolScrip2.ToString() + sep);
            str.Append(isActive.ToString() + sep);
            str.Append(LotSize.ToString() + sep);
            str.Append(M2M.ToString() + sep);
            
            return str.ToString();
        }
    }

    /// <summary>
    /// An order covering two legs, each with its own token, scrip name, side, price and quantity.
    /// </summary>
    [Serializable]
    public class Order
    {
        public int Transcode = 0;
        public int ReqId = 0;
        public int SheruOrderId = 0;
        public long ExchOrderId = 0;
        public int Token1 = 0;
        public string ScripName1 = null;
        public int BuySell1 = 0;
        public double OrderPrice1 = 0;
        public int Qty1 = 0;
        public int Token2 = 0;
        public string ScripName2 = null;
        public int BuySell2 = 0;
        public double OrderPrice2 = 0;
        public int Qty2 = 0;
    }

    /// <summary>
    /// Fill report for a single leg; OrderCancel1L below has the same fields.
    /// </summary>
    public class Trade
    {
        public int Transcode = 0;
        public int SheruOrderId = 0;
        public long ExchOrderId = 0;
        public int Token = 0;
        public string ScripName = null;
        public int BuySell = 0;
        public double FillPrice = 0;
        public int FillQty = 0;
        public int VolFilledTody = 0;
        public int TotVolRem = 0;
    }

    [Serializable]
    public class OrderCancel1L
    {
        public int Transcode = 0;
        public int SheruOrderId = 0;
        public long ExchOrderId = 0;
        public int Token = 0;
        public string ScripName = null;
        public int BuySell = 0;
        public double FillPrice = 0;
        public int FillQty = 0;
        public int VolFilledTody = 0;
        public int TotVolRem = 0;
    }
}
