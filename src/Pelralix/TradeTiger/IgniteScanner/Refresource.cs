namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner window's texts (ScannerConditionDetWnd reads them as Refresource.Name): each is the text of its own
    /// name as the key in the application's resources, read through Common.Resource like the scanner's other texts.
    /// </summary>
    public static class Refresource
    {
        public static string StrInvalidScanParam { get { return Common.Resource.Reference.GetString("StrInvalidScanParam"); } }
        public static string StrNearest_Resistence { get { return Common.Resource.Reference.GetString("StrNearest_Resistence"); } }
        public static string StrScanner_Conditions_Candlestick { get { return Common.Resource.Reference.GetString("StrScanner_Conditions_Candlestick"); } }
        public static string StrTI { get { return Common.Resource.Reference.GetString("StrTI"); } }
        public static string TxtCommIndSelect { get { return Common.Resource.Reference.GetString("TxtCommIndSelect"); } }
        public static string TxtCoparisionforP_ECondition { get { return Common.Resource.Reference.GetString("TxtCoparisionforP_ECondition"); } }
        public static string TxtCrossOver_CrossUnder_NotApplied { get { return Common.Resource.Reference.GetString("TxtCrossOver_CrossUnder_NotApplied"); } }
        public static string TxtDividerDoesNot_Apply { get { return Common.Resource.Reference.GetString("TxtDividerDoesNot_Apply"); } }
        public static string TxtInvalidLeftOpValue { get { return Common.Resource.Reference.GetString("TxtInvalidLeftOpValue"); } }
        public static string TxtSelect_ViewGrid_InClientBase { get { return Common.Resource.Reference.GetString("TxtSelect_ViewGrid_InClientBase"); } }
        public static string srt20Days_Avg { get { return Common.Resource.Reference.GetString("srt20Days_Avg"); } }
        public static string strClose { get { return Common.Resource.Reference.GetString("strClose"); } }
        public static string strDivide_By { get { return Common.Resource.Reference.GetString("strDivide_By"); } }
        public static string strDivide_By_20 { get { return Common.Resource.Reference.GetString("strDivide_By_20"); } }
        public static string strDivide_D_20 { get { return Common.Resource.Reference.GetString("strDivide_D_20"); } }
        public static string strGann { get { return Common.Resource.Reference.GetString("strGann"); } }
        public static string strGeneral { get { return Common.Resource.Reference.GetString("strGeneral"); } }
        public static string strGreen { get { return Common.Resource.Reference.GetString("strGreen"); } }
        public static string strNone { get { return Common.Resource.Reference.GetString("strNone"); } }
        public static string strNumber { get { return Common.Resource.Reference.GetString("strNumber"); } }
        public static string strPlease_Select { get { return Common.Resource.Reference.GetString("strPlease_Select"); } }
        public static string strRanges { get { return Common.Resource.Reference.GetString("strRanges"); } }
        public static string strRed { get { return Common.Resource.Reference.GetString("strRed"); } }
        public static string strScannerCandleStick { get { return Common.Resource.Reference.GetString("strScannerCandleStick"); } }
        public static string strToday_High { get { return Common.Resource.Reference.GetString("strToday_High"); } }
        public static string strToday_Low { get { return Common.Resource.Reference.GetString("strToday_Low"); } }
        public static string strVolume { get { return Common.Resource.Reference.GetString("strVolume"); } }
        public static string strVolume_1_weeks_low { get { return Common.Resource.Reference.GetString("strVolume_1_weeks_low"); } }
    }
}
