/*
 * Holds one chart bar or tick point and builds it from many raw feed shapes: pipe-separated text,
 * string fields, typed numbers, or a DateTime with one price. Most constructors clear IsParsed,
 * convert inside a try, and set IsParsed only after their last assignment. A failed conversion
 * therefore leaves IsParsed false, keeps the fields assigned before the failure, and leaves the
 * rest at defaults. Consumers read prices through the OHLC fields, their alias properties, the
 * derived median, typical and weighted prices, or GetValueByName by column name. CommonFunctions,
 * Functions and GeneraFunctions are three aliases of the same Utility class.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Text;
    using CommonFunctions = Pelralix.TradeTiger.Global.Utility;
    using Functions = Pelralix.TradeTiger.Global.Utility;
    using GeneraFunctions = Pelralix.TradeTiger.Global.Utility;

    [Serializable]
    public partial class GraphDataItem
    {
        /// <summary>
        /// Marks a synthetic bar. Of the constructors shown, only the DateTime one sets it, and
        /// that bar has zero quantity and turnover with all four prices equal.
        /// </summary>
        public bool IsDummy;
        /// <summary>Set by ChartBuffer when a tick is folded into the last bar (its only use).</summary>
        public bool PIG { get; set; }
        /// <summary>
        /// Leaves every other field at its default, so IsParsed is false and all prices are zero;
        /// Result gets the same 0F it would hold anyway.
        /// </summary>
        public GraphDataItem()
        {
            this.Result = 0F;
        }

        /// <summary>
        /// Copies the time fields, the four prices, quantity and turnover from gdi, then takes
        /// gdi's IsParsed last, so the copy counts as parsed only when the source did. AvgPrice,
        /// Interest, ScripCode and IsDummy keep their defaults, and Result goes back to 0. A null
        /// gdi throws inside the try and leaves IsParsed false.
        /// </summary>
        public GraphDataItem(GraphDataItem gdi)
        {
            this.IsParsed = false;
            try
            {
                this.Date = gdi.Date;
                this.Time = gdi.Time;
                this.ITime = gdi.ITime;
                this.OPrice = gdi.OPrice;
                this.HPrice = gdi.HPrice;
                this.LPrice = gdi.LPrice;
                this.CPrice = gdi.CPrice;
                this.Quantity = gdi.Quantity;
                this.TimeInSec = gdi.TimeInSec;
                this.TrdValue = gdi.TrdValue;
                this.Result = 0F;
                this.IsParsed = gdi.IsParsed;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }

        /// <summary>
        /// Clode Graph Data item
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="price"></param>
        /// <param name="qty"></param>
        public GraphDataItem(String date, String time, String price, String qty)
        {
            this.IsParsed = false;
            try
            {
                // Builds a single-price bar, with the one price string filling open, high, low and
                // close alike. Date must be a plain integer string. ITime is the time with
                // Constants.TIME_DELIMITERS removed, parsed as an integer, so the time must
                // contain only digits once those delimiters are gone.
                this.Date = Convert.ToInt32(date);
                this.Time = Convert.ToString(time);
                this.ITime = Convert.ToInt32(time.Replace(Constants.TIME_DELIMITERS, ""));
                this.OPrice = Convert.ToSingle(price);
                this.HPrice = Convert.ToSingle(price);
                this.LPrice = Convert.ToSingle(price);
                this.CPrice = Convert.ToSingle(price);
                this.Quantity = Convert.ToInt64(qty);
                this.TimeInSec = CommonFunctions.GetTimeInSec(this.Time);
                // Turnover is computed as close times quantity, with close converted to decimal
                // before the multiplication so large products such as 1234.55 × 1000000 keep
                // their digits.
                this.TrdValue = Convert.ToDecimal(this.CPrice) * this.Quantity;
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }

        /// <summary>
        /// Clode Graph Data item
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="price"></param>
        /// <param name="qty"></param>
        /// <param name="avg"></param>
        public GraphDataItem(String date, String time, String price, String qty, String avg)
        {
            this.IsParsed = false;
            try
            {
                this.Date = Convert.ToInt32(date);
                this.Time = Convert.ToString(time);
                this.ITime = Convert.ToInt32(time.Replace(Constants.TIME_DELIMITERS, ""));
                this.OPrice = Convert.ToSingle(price);
                this.HPrice = Convert.ToSingle(price);
                this.LPrice = Convert.ToSingle(price);
                this.CPrice = Convert.ToSingle(price);
                this.Quantity = Convert.ToInt64(qty);
                this.TimeInSec = CommonFunctions.GetTimeInSec(this.Time);
                this.TrdValue = Convert.ToDecimal(this.CPrice) * this.Quantity;
                // Same steps as the four-string constructor, plus AvgPrice. Avg is parsed just
                // before the flag, so a non-numeric avg leaves every price and the turnover set
                // but IsParsed false.
                this.AvgPrice = Convert.ToSingle(avg);
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }
    

        /// <summary>
        /// Builds a flat bar from a DateTime and one price, with zero quantity and turnover;
        /// isDummy is stored exactly as passed.
        /// </summary>
        public GraphDataItem(DateTime date, decimal price, bool isDummy = false)
        {
            this.IsParsed = false;

            try
            {
                this.Date = Convert.ToInt32(date.ToString("yyyyMMdd"));
                // In a custom format string ':' stands for the current culture's time separator,
                // so the text can carry a different character. Any '#' it produces is turned into
                // ':' before ITime and TimeInSec are derived from Time.
                this.Time = date.ToString("HH:mm:ss").Replace('#', ':');
                this.ITime = Convert.ToInt32(this.Time.Replace(Constants.TIME_DELIMITERS, ""));
                this.TimeInSec = CommonFunctions.GetTimeInSec(this.Time);
                this.OPrice = Convert.ToSingle(price);
                // Unlike the other constructors, Result here takes the price itself instead of 0;
                // for a price of 250.5, H, L, C and Result all become 250.5. The decimal price is
                // narrowed to float first, so digits beyond float precision are dropped.
                this.HPrice = this.LPrice = this.CPrice = this.Result = this.OPrice;
                this.IsDummy = isDummy;
                this.Quantity = 0;
                this.TrdValue = 0;
                this.IsParsed = true;
            }
            catch (Exception ex)
            {
                IsParsed = false;
                // Among the constructors, only this one logs its failure; the others just clear
                // IsParsed.
                QueuedLogger.logMessage(GeneralEvents.Reference, Constants.LINE_DELIMETER, ex.ToString());
            }
        }

        /// <summary>
        /// OHLC Graph Data Item
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="price"></param>
        /// <param name="qty"></param>
        /// <param name="avg"></param>
        /// <param name="open"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="close"></param>
        public GraphDataItem(String date, String time, String price, String qty,
            String avg, String open, String high, String low, String close)
        {
            this.IsParsed = false;
            try
            {
                this.Date = Convert.ToInt32(date);
                this.Time = Convert.ToString(time);
                this.ITime = Convert.ToInt32(time.Replace(Constants.TIME_DELIMITERS, ""));
                // An empty open, high or low falls back to close, so a row carrying only a close
                // of 101.5 becomes a flat bar at 101.5. Only the exact empty string triggers the
                // fallback, and close itself has none.
                this.OPrice = Convert.ToSingle(open == "" ? close : open);
                this.HPrice = Convert.ToSingle(high == "" ? close : high);
                this.LPrice = Convert.ToSingle(low == "" ? close : low);
                this.CPrice = Convert.ToSingle(close);
                this.Quantity = Convert.ToInt64(qty);
                this.TimeInSec = CommonFunctions.GetTimeInSec(this.Time);
                this.TrdValue = Convert.ToDecimal(this.CPrice) * this.Quantity;
                this.AvgPrice = Convert.ToSingle(avg);
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }


        /// <summary>
        /// Best5 Graph Data Item
        /// </summary>
        /// <param name="date"></param>
        /// <param name="open"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="close"></param>
        /// <param name="qty"></param>
        public GraphDataItem(String date, String open, String high, String low,
            String close, String qty, String trdValue)
        {
            this.IsParsed = false;
            try
            {
                // Builds a bar with no time part: Time is empty and ITime and TimeInSec are zero.
                // Turnover comes from the raw trdValue text through CalculateTurnOver, not from
                // close times quantity.
                this.Date = Convert.ToInt32(date);
                this.Time = "";
                this.ITime = 0;
                this.OPrice = Convert.ToSingle(open);
                this.HPrice = Convert.ToSingle(high);
                this.LPrice = Convert.ToSingle(low);
                this.CPrice = Convert.ToSingle(close);
                this.Quantity = Convert.ToInt64(qty);
                this.TimeInSec = 0;
                this.TrdValue = GeneraFunctions.CalculateTurnOver(trdValue);
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }


        /// <summary>
        /// Graph Data Item with AVG
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="open"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="close"></param>
        /// <param name="qty"></param>
        /// <param name="trdValue"></param>
        /// <param name="avgPrice"></param>
        public GraphDataItem(int date, String time, float open, float high, float low,
            float close, long qty, decimal trdValue, float avgPrice = 0f)
        {
            this.IsParsed = false;
            try
            {
                // The numbers arrive already converted, so the first step that can throw is the
                // integer parse of time at ITime; a null time throws there too. A failure at that
                // point leaves Date and Time set but IsParsed false.
                this.Date = date;
                this.Time = Convert.ToString(time);
                this.ITime = Convert.ToInt32(time.Replace(Constants.TIME_DELIMITERS, ""));
                this.OPrice = open;
                this.HPrice = high;
                this.LPrice = low;
                this.CPrice = close;
                this.Quantity = qty;
                this.TimeInSec = CommonFunctions.GetTimeInSec(this.Time);
                this.TrdValue = trdValue;
                this.AvgPrice = avgPrice;
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }

        /// <summary>
        /// Clode Graph Data item
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="open"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="close"></param>
        /// <param name="qty"></param>
        /// <param name="trdValue"></param>
        /// <param name="avgPrice"></param>
        public GraphDataItem(String date, String time, String open, String high, String low,
            String close, String qty, String trdValue, float avgPrice = 0f)
        {
            this.IsParsed = false;
            try
            {
                // Every field goes through the Utility parsers instead of Convert, so how those
                // parsers treat blank or malformed text decides whether this constructor fails.
                // AvgPrice arrives already as a float.
                this.Date = CommonFunctions.ParseDateAsString(date);
                this.Time = time;
                // ITime is computed only for a non-empty time, so a date-only row keeps ITime at
                // 0. Time still holds the raw value, which may be null or empty, and that same raw
                // value is passed to GetTimeInSec.
                if (!Functions.ISNullOREmpty(time))
                {
                    this.ITime = CommonFunctions.ParseDateAsString(time.Replace(Constants.TIME_DELIMITERS, ""));
                }
                this.OPrice = CommonFunctions.ParseFloat(open);
                this.HPrice = CommonFunctions.ParseFloat(high);
                this.LPrice = CommonFunctions.ParseFloat(low);
                this.CPrice = CommonFunctions.ParseFloat(close);
                this.Quantity = CommonFunctions.ParseLong(qty);
                this.TimeInSec = CommonFunctions.GetTimeInSec(time);
                this.TrdValue = CommonFunctions.ParseDecimal(trdValue);
                this.AvgPrice = avgPrice;
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }
        
        /// <summary>
        /// Graph Data Item with AVG
        /// </summary>
        /// <param name="date"></param>
        /// <param name="open"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="close"></param>
        /// <param name="qty"></param>
        /// <param name="trdValue"></param>
        /// <param name="avgPrice"></param>
        public GraphDataItem(int date, float open, float high, float low,
            float close, long qty, decimal trdValue, float avgPrice = 0f)
        {
            this.IsParsed = false;
            try
            {
                // Time-less counterpart of the typed constructor. Every step is a plain
                // assignment, so IsParsed always ends true, with Time empty and ITime and
                // TimeInSec zero.
                this.Date = date;
                this.Time = "";
                this.ITime = 0;
                this.OPrice = open;
                this.HPrice = high;
                this.LPrice = low;
                this.CPrice = close;
                this.Quantity = qty;
                this.TimeInSec = 0;
                this.TrdValue = trdValue;
                this.AvgPrice = avgPrice;
                this.Result = 0F;
                this.IsParsed = true;
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }

        /// <summary>
        /// Open Interest Graph Data Item
        /// </summary>
        public GraphDataItem(String date, String interest)
        {
            // Starts from true, and only a failed conversion clears it. If date fails, Interest
            // stays 0. Every field besides Date and Interest, including all prices, keeps its
            // default.
            this.IsParsed = true;
            try
            {
                this.Date = Convert.ToInt32(date);
                this.Interest = Convert.ToInt32(interest);
            }
            catch (Exception)
            {
                this.IsParsed = false;
            }
        }

        /// <summary>
        /// Reads a record whose first seven '|' fields are date, open, high, low, close, quantity
        /// and turnover; any further fields are ignored. Fewer than seven fields leave IsParsed
        /// false without throwing, but data must not be null, because Split runs before any check.
        /// Time, ITime and TimeInSec are never set, so they stay null or zero.
        /// </summary>
        public GraphDataItem(String data)
        {
            this.IsParsed = false;
            String[] items = data.Split('|');
            if (items.Length > 6)
            {
                try
                {
                    this.Date = Convert.ToInt32(items[0]);
                    this.OPrice = Convert.ToSingle(items[1]);
                    this.HPrice = Convert.ToSingle(items[2]);
                    this.LPrice = Convert.ToSingle(items[3]);
                    this.CPrice = Convert.ToSingle(items[4]);
                    this.Quantity = Convert.ToInt64(items[5]);
                    this.TrdValue = GeneraFunctions.CalculateTurnOver(items[6]);
                    this.Result = 0F;
                    this.IsParsed = true;
                }
                catch (Exception)
                {
                    this.IsParsed = false;
                }
            }
        }
        public bool IsParsed { get; set; }
        public string ScripCode { get; set; }
        public int Date { get; set; }
        public int ITime { get; set; }
        public int TimeInSec { get; set; }
        public String Time { get; set; }
        public float OPrice { get; set; }
        public float HPrice { get; set; }
        public float LPrice { get; set; }
        public float CPrice { get; set; }
        /// <summary>
        /// Open, OpenPrice, High, Low and Close read and write the same backing values as OPrice,
        /// HPrice, LPrice and CPrice, so a write through either name changes both.
        /// </summary>
        public float Open { get { return OPrice; } set { OPrice = value; } }
        public float OpenPrice { get { return OPrice; } set { OPrice = value; } }
        public float High { get { return HPrice; } set { HPrice = value; } }
        public float Low { get { return LPrice; } set { LPrice = value; } }
        public float Close { get { return CPrice; } set { CPrice = value; } }
        /// <summary>A bar read as one value (the index and relative-price lines of the chart's panes): its close.</summary>
        public static explicit operator float(GraphDataItem item) { return item.CPrice; }
        public float AvgPrice { get; set; }
        public long Quantity { get; set; }
        public decimal TrdValue { get; set; }
        /// <summary>
        /// Zero after every constructor except the DateTime one, which sets it to the bar's price.
        /// </summary>
        public float Result { get; set; }
        /// <summary>A tick's point (TickInfo.GetGraphData): its time and trading date as the tick gives them, and its price.</summary>
        public double LastTradeTime { get; set; }
        public string TradingDate { get; set; }
        public double LastTradedPrice { get; set; }
        /// <summary>
        /// Open Interest
        /// </summary>
        public int Interest { get; set; }

        /// <summary>
        /// Gets the MPrice (Excluding Close)
        /// </summary>
        public float MPrice
        {
            get
            {
                // Midpoint of the bar's range, ignoring open and close: high 110 and low 100 give
                // 105.
                return ((HPrice + LPrice) / 2f);
            }
        }

        /// <summary>
        /// Gets the TPrice (Excluding Open)
        /// </summary>
        public float TPrice
        {
            get
            {
                // Mean of high, low and close: 110, 100 and 108 give 318 / 3 = 106.
                return ((HPrice + LPrice + CPrice) / 3f);
            }
        }

        /// <summary>
        /// Gets the WPrice
        /// </summary>
        public float WPrice
        {
            get
            {
                // Close is counted twice so it weighs double: 110 + 100 + 108 + 108 = 426, and 426
                // / 4 = 106.5.
                return ((HPrice + LPrice + CPrice + CPrice) / 4f);
            }
        }

        public float GetValueByName(String name)
        {
            try
            {
                if (name != null)
                {
                    // The name is upper-cased before matching, so "close" and "CLOSE" select the
                    // same field. A null name, or one matching no case, falls through to 0.0f,
                    // which callers cannot tell apart from a real zero price.
                    switch (Convert.ToString(name).ToUpper())
                    {
                        case Constants.PROP_NAME_CLOSE:
                        case Constants.PROP_SHORT_NAME_CLOSE:
                        case Constants.PROP_NAME_LTP:
                            {
                                return this.CPrice;
                            }
                        case Constants.PROP_NAME_OPEN:
                        case Constants.PROP_SHORT_NAME_OPEN:
                            {
                                return this.OPrice;
                            }
                        case Constants.PROP_NAME_LOW:
                        case Constants.PROP_SHORT_NAME_LOW:
                            {
                                return this.LPrice;
                            }
                        case Constants.PROP_NAME_HIGH:
                        case Constants.PROP_SHORT_NAME_HIGH:
                            {
                                return this.HPrice;
                            }
                        case Constants.PROP_NAME_VOLUME:
                            {
                                // Quantity is a long converted to float here, so volumes above
                                // 16,777,216 can lose their lowest digits.
                                return this.Quantity;
                            }
                        case Constants.PROP_NAME_AVG:
                            {
                                return this.AvgPrice;
                            }
                        case Constants.PROP_NAME_MEDIAN:
                        case Constants.PROP_SHORT_NAME_MEDIAN:
                            {
                                return this.MPrice;
                            }
                        case Constants.PROP_NAME_TYPICAL:
                        case Constants.PROP_SHORT_NAME_TYPICAL:
                            {
                                return this.TPrice;
                            }
                        case Constants.PROP_NAME_WEIGHTED:
                        case Constants.PROP_SHORT_NAME_WEIGHTED:
                            {
                                return this.WPrice;
                            }
                    }
                }
                return 0.0f;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method answers 0.0f instead of rethrowing.
                QueuedLogger.logMessage(GeneralEvents.Reference, null, ex.ToString());
                return 0.0f;
            }
        }

        public override string ToString()
        {
            StringBuilder strBld = new StringBuilder();
            // Produces one line such as "Date - <date>, Time - <time>, O - 101.5, H - 110, L -
            // 100, C - 108, Qty - 500"; average price, turnover and the flags are left out.
            return strBld.Append("Date - ").Append(this.Date).Append(", Time - ").Append(this.Time).
                Append(", O - ").Append(this.OPrice).
                Append(", H - ").Append(this.HPrice).
                Append(", L - ").Append(this.LPrice).
                Append(", C - ").Append(this.CPrice).
                Append(", Qty - ").Append(this.Quantity).ToString();
        }
    }
}
