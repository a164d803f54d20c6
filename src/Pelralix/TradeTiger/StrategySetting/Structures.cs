/*
 * Plain field-only records. Order carries a two-leg request with a token, scrip name, side, price
 * and quantity for each leg. Trade and OrderCancel1L share an identical single-leg fill layout.
 */
using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    [Serializable]
    public class Order
    {
        public int Transcode;
        public int ReqId;
        public int SheruOrderId;
        public long ExchOrderId;
        public int Token1;
        public string ScripName1;
        public int BuySell1;
        public double OrderPrice1;
        public int Qty1;

        public int Token2;
        public string ScripName2;
        public int BuySell2;
        public double OrderPrice2;
        public int Qty2;
    }

    /// <summary>
    /// Unlike Order and OrderCancel1L, Trade has no [Serializable] attribute, so binary
    /// serialization rejects it.
    /// </summary>
    public class Trade
    {
        public int Transcode;
	    public int SheruOrderId;
	    public long ExchOrderId;
	    public int Token;
	    public string ScripName;
        public int BuySell;
	    public double FillPrice;
	    public int FillQty;
	    public int VolFilledTody;
	    public int TotVolRem;
    }

    [Serializable]
    public class OrderCancel1L
    {
        public int Transcode;
        public int SheruOrderId;
        public long ExchOrderId;
        public int Token;
        public string ScripName;
        public int BuySell;
        public double FillPrice;
        public int FillQty;
        public int VolFilledTody;
        public int TotVolRem;
    }
}
