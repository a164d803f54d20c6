using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Chart names and keys the parts read from ChartConstants.
    /// </summary>
    public partial class ChartConstants
    {
        public static string ATRType = "ATRType";
        public static string AdvOptionsKeySuffix = "AdvOptionsKeySuffix";
        public static string AreaChart = "AreaChart";
        public static string BarChart = "BarChart";
        public static string CandleStick = "CandleStick";
        public static string Close = "Close";
        public static string ConventionalType = "ConventionalType";
        public static System.Drawing.Color DataWindowTextColor;
        public static string DateFormat = DateFormat;
        public static string DefaultStartDate = "DefaultStartDate";
        public static string DisplayName = "DisplayName";
        public static System.Drawing.Color GraphBackColor;
        public static System.Drawing.FontFamily GraphHeadFontFamily = System.Drawing.FontFamily.GenericSansSerif;
        public static float GraphHeadFontSize = 8.25f;
        public static System.Drawing.FontStyle GraphHeadFontStyle = System.Drawing.FontStyle.Regular;
        public static string HeikinAshi = "HeikinAshi";
        public static System.Drawing.Color IchimokuYellow;
        public static string LineChart = "LineChart";
        public static System.Drawing.Color MousepointerColor;
        public static string OHLCChart = "OHLCChart";
        public static string OptionsExchange = "OptionsExchange";
        public static string OptionsExchangeAlternate = "OptionsExchangeAlternate";
        public static string Range = "Range";
        public static string RenkoChart = "RenkoChart";
        public static string RenkoDeliveryPercentage = "RenkoDeliveryPercentage";
        public static string RenkoDeliveryQuantity = "RenkoDeliveryQuantity";
        public static string RenkoOI = "RenkoOI";
        public static string RenkoPutCallRatio = "RenkoPutCallRatio";
        public static string RenkoVolatility = "RenkoVolatility";
        public static string RenkoWeightedAverage = "RenkoWeightedAverage";
        public static string RibbonCandleStick = "RibbonCandleStick";
        public static string Study_Renko = "Study_Renko";
        public static string TimeFormat = TimeFormat;
        public static string TimeSpanFormat = "TimeSpanFormat";
        public static System.Drawing.Color UpcloseLineColor;
        public static System.Drawing.Color chartGreenColor;
        public static System.Drawing.Color chartRedColor;
        public static string inputType_cons = "inputType_cons";
        public static string renkoATRPeriod_cons = "renkoATRPeriod_cons";
        public static string renkoBrickSize_cons = "renkoBrickSize_cons";
        public static string renkoParcentage_cons = "renkoParcentage_cons";
        public static string renkoStyle_cons = "renkoStyle_cons";
    }
}
