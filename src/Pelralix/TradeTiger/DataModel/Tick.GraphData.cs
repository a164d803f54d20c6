using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.DataModel
{
    public abstract partial class Tick
    {
        public GraphDataItem GetGraphData()
        {
            // UseInGraph becomes true only after every field is filled. If any step throws, the
            // caller receives a partly filled item flagged as not for graphing.
            GraphDataItem ret = new GraphDataItem();
            ret.UseInGraph = false;
            try
            {
                ret.ExpiryDate = Utility.GetDateFromCimInt(LTDate.ToString("dd-MM-yyyy"));
                // The format string " 00:00:00" contains only literal zeros and separators, so it
                // yields the constant " 00:00:00" whatever LTDate is. The minute of day comes from
                // TimeInMinutes instead.
                ret.ExpiryTime = LTDate.ToString(" 00:00:00");
                ret.ExpiryDateTime = Utility.GetDateFromCimInt(ret.ExpiryTime.Replace(":", ""));
                // Truncates to whole minutes since midnight. Example: 09:15:40 gives 555.
                ret.TimeInMinutes = (int)LTDate.TimeOfDay.TotalMinutes;
                float price = GetGraphData(PrevDayHigh, PrevDayLow, LTPrice, High, Low);
                ret.Open = price;
                // A single-tick bar: open, high, low and close all equal the chosen price.
                ret.High = price;
                ret.Low = price;
                ret.Close = price;
                ret.Volume = TradedQuantity;
                ret.Price = AvgTrdPrice;
                // The product is computed before converting to decimal, so it keeps that type's
                // precision.
                ret.Value = Convert.ToDecimal(ret.Volume * ret.Price);
                ret.UseInGraph = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            return ret;
        }

        public GraphDataItem GetDailyGraphData()
        {
            // Builds a whole-day bar from session fields. It uses the last price as Close rather
            // than the stored Close, which UpdateOHLC sets to the previous day's close.
            GraphDataItem ret = new GraphDataItem();
            ret.UseInGraph = false;
            try
            {
                ret.ExpiryDate = Utility.GetDateFromCimInt(LTDate.ToString("dd-MM-yyyy"));
                ret.Open = Open;
                ret.High = High;
                ret.Low = Low;
                ret.Close = LTPrice;
                ret.Volume = TotalTradedQty;
                ret.Price = AvgTrdPrice;
                ret.Value = TurnOver;
                ret.UseInGraph = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.MsgGenFunc(GeneralEvents.Reference, this, ex.ToString());
            }
            return ret;
        }
    }
}
