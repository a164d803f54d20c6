/*
 * Declares the chart enumerations: request kinds and chart type stored as short, and
 * ChartIntervalType, whose values count an interval's length in minutes.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger;






using DevExpress.Xpf.Charts;
using System.ComponentModel.DataAnnotations.Schema;


using DevExpress.Xpf.Grid;
using DevExpress.Data;


                

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// ChartRequestID 
    /// </summary>
    public enum ChartRequestID : short
    {
        None = 0,
        Intraday = 1,
        Daily = 2,
        History = 3,
        SpecificDaily = 4,
        SpecificHistory = 5,
        Pivot = 6,
        OpenInterest = 7,
        DeliveryQty = 8,
        PutCallRatio = 9,
        StockPerformanceData = 10,
        ChartData = 11,
        CorporateAction = 12,
        ChartTemplate = 13,
        Volatility = 14,
        IV = 15,
        DailyContract = 16,
        IntradayContract = 17,
        CustomerOIChart = 18,
        /// <summary>
        /// Form values carry on the sequence, 19 through 29, so every ChartRequestID stays
        /// distinct.
        /// </summary>
        Form1 = 19, Form12 = 20, Form14 = 21, Form15 = 22, Form16 = 23, Form18 = 24, Form2 = 25, Form3 = 26,
        Form7 = 27, Form8 = 28, Form9 = 29
    }

    /// <summary>
    /// ChartType 
    /// </summary>
    public enum ChartType : short
    {
        Intraday = 0,
        History = 1
    }

    /// <summary>
    /// ChartIntervalType 
    /// </summary>
    public enum ChartIntervalType
    {
        /// <summary>
        /// Ticks is 0 because a tick interval has no fixed length in minutes.
        /// </summary>
        Ticks = 0,
        OneMinute = 1,
        ThreeMinutes = 3,
        FiveMinutes = 5,
        TenMinutes = 10,
        FifteenMinutes = 15,
        ThirtyMinutes = 30,
        SixtyMinutes = 60,
        NinetyMinutes = 90,
        TwoHours = 120,
        ThreeHours = 180,
        FourHours = 240,
        /// <summary>
        /// Daily is 24 × 60 = 1440, and each longer period uses whole days: 7, 30, 90, 180 and 365
        /// × 1440.
        /// </summary>
        Daily = 1440,
        Weekly = 10080,
        Monthly = 43200,
        Quaterly = 129600,
        HalfYearly = 259200,
        Yearly = 525600,
        /// <summary>
        /// These follow Yearly (525600) by one each, so they stay above every minute-count value.
        /// </summary>
        Day = 525601, Minute = 525602, Tick = 525603
    }
}
