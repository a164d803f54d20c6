using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner screen's texts, exchange names, option keys and scan expressions, as
    /// the screen uses them; each value is what its name says.
    /// </summary>
    public static class TTConstants
    {
        /// <summary>The scanner's indicator ids, as RohitScannerBusinessObjects numbers them (1 to 3).</summary>
        public enum Indicator { RS_MNF = 1, RS_Volume = 2, RS_Yest_Vol = 3 }

        public const string RohitScannerXMl = "RohitScanner.xml";
        public const string IgniteDataXml = "IgniteData.xml";
        public const string RohitScannerCallsXml = "RohitScannerCalls.xml";
        public const string RohitScannerDetailsXml = "RohitScannerDetails.xml";

        public const string LTP = "LTP";
        public const string SCRIP = "Scrip";
        public const string LTP_PREV_LTP = "(LTP-PREV_LTP)";
        public const string VOLUME_RATIO_AVG_VOL = "(VOLUME/AVG_VOL)";
        public const string VOLUME_RATIO_YEST_VOLUME = "(VOLUME/YEST_VOLUME)";
        public const string COMPARE_ABOVE_0 = ">0";
        public const string COMPARE_BELOW_0 = "<0";
        public const string NIFTY_FUT = "NIFTY FUT";

        public const string NSE = "NSE";
        public const string BSE = "BSE";
        public const string NSEFO = "NSEFO";
        public const string BSEFO = "BSEFO";
        public const string NCDEX = "NCDEX";
        public const string NSECDS = "NSECDS";
        public const string MCX = "MCX";
        public const string MCXSX = "MCXSX";
        public const string INTERNAL = "INTERNAL";
        public const string BSE_ADVANCE_ORDER = "BSE_ADVANCE_ORDER";
        public const string NCDEX_ADVANCE_ORDER = "NCDEX_ADVANCE_ORDER";
        public const string NSECDS_ADVANCE_ORDER = "NSECDS_ADVANCE_ORDER";
        public const string MCX_ADVANCE_ORDER = "MCX_ADVANCE_ORDER";
        public const string MCXSX_ADVANCE_ORDER = "MCXSX_ADVANCE_ORDER";

        public const string ExchangeDateFormat = "yyyy-MM-dd";
        public const string RohitScannerFileTimeFormat = "ddMMyyyy_HHmmss";
        public const string RohitScannerSaveFormat = "RohitScanner_";
        public const string RohitScannerXlsExportOptionsSheetName = "RohitScanner";
        public const string FileType = "Excel Files (*.xls)|*.xls";
        public const string FileExtension = ".xls";
        public const string ExportMenuItemHeaderSaveTofile = "Save To File";
        public const string ExportMenuItemHeaderSaveTofileMsg = "The file is saved. Do you want to open it?";
        public const string RohitScannerProductCode = "RS";
        public const string RohitScannerDefinition = "Rohit Scanner";
        public const string RohitScannerIngiteDefinition = "Rohit Scanner lists the scrips whose selected indicator gives the selected signal. ";
        public const string RohitScannerBtnShowRunAlwaysinfo = "Show runs the scan again for the selected index. ";
        public const string SUFFIX_BOLD = "<B>";
        public static readonly string NEWLINE = Environment.NewLine;
        public const string STACK_TRACE = " StackTrace: ";

        public const string WindowClosed = "RohitScanner --WindowClosed--";
        public const string LoadPreUISaveErrorLog = "RohitScanner --LoadPreUISave-- ";
        public const string BtnShowErrorLog = "RohitScanner --btnShow_Click-- ";
        public const string GetExpressionErrorLog = "RohitScanner --GetExpression-- ";
        public const string GetExpressionForCommonHeadersErrorLog = "RohitScanner --GetExpressionForCommonHeaders-- ";
        public const string RefreshDataErrorLog = "RohitScanner --RefreshData-- ";
        public const string NoteHyperlink_ClickErrorLog = "RohitScanner --NoteHyperlink_Click-- ";
        public const string MnuItemShortSellErrorLog = "RohitScanner --mnuItemShortSell_Click-- ";
        public const string MnuBktTSLOrderSellErrorLog = "RohitScanner --mnuBktTSLOrderSell_Click-- ";
        public const string MnuBktTSLOrderBuyErrorLog = "RohitScanner --mnuBktTSLOrderBuy_Click-- ";
        public const string MnuBracketOrderSellErrorLog = "RohitScanner --mnuBracketOrderSell_Click-- ";
        public const string MnuBracketOrderErrorLog = "RohitScanner --mnuBracketOrder_Click-- ";
        public const string MnuSellBigTradePlusTSLErrorLog = "RohitScanner --mnuSellBigTradePlusTSL_Click-- ";
        public const string MnuBuyBigTradePlusTSLErrorLog = "RohitScanner --mnuBuyBigTradePlusTSL_Click-- ";
        public const string MnuBuyBigtradeplusErrorLog = "RohitScanner --mnuBuyBigTradePlus_Click-- ";
        public const string MnuSellBigTradePlusErrorLog = "RohitScanner --mnuSellBigTradePlus_Click-- ";
        public const string MnuSellEMFErrorLog = "RohitScanner --mnuSellEMF_Click-- ";
        public const string MnuEnergyMoveSellErrorLog = "RohitScanner --mnuEnergyMoveSell_Click-- ";
        public const string MnuEnergyMoveBuyErrorLog = "RohitScanner --mnuEnergyMoveBuy_Click-- ";
        public const string MnuBuyEMFErrorLog = "RohitScanner --mnuBuyEMF_Click-- ";
        public const string MnuSellMaxsErrorLog = "RohitScanner --mnuSellMax_Click-- ";
        public const string MnuSellErrorLog = "RohitScanner --mnuSell_Click-- ";
        public const string MnuBuyErrorLog = "RohitScanner --mnuBuy_Click-- ";
        public const string MnuBuyMaxErrorLog = "RohitScanner --mnuBuyMax_Click-- ";
        public const string MnuItemSaveToFileErrorLog = "RohitScanner --mnuItemSaveToFile_Click-- ";
        public const string mnuItemHeatMap_ClickErrorLog = "RohitScanner --mnuItemHeatMap_Click-- ";
        public const string mnuItemAddToChartBook_ClickErrorLog = "RohitScanner --mnuItemAddToChartBook_Click-- ";
        public const string mnuItemSetAsTopBar_Click = "RohitScanner --mnuItemSetAsTopBar_Click-- ";
        public const string ExportDataToExcelErrorLog = "RohitScanner --ExportDataToExcel-- ";
        public const string RTNFSTV_MOUSELEFT = "tvConditions_MouseLeftButtonUp-- ";
        public const string RTNFSTV_MOUSE = "tvConditions_MouseDoubleClick-- ";
    }

    /// <summary>The scanner's call details: its signal ids as RohitScannerBusinessObjects numbers them.</summary>
    public static class RScanCallDetails
    {
        public enum Signal { Bullish = 1, Bearish = 2 }
    }

    /// <summary>A saved scanner layout: the window, its signal, indicator and index, written as a RohitScannerTemplate.</summary>
    public class FilePathInfo
    {
        private readonly RohitScannerTemplate template;

        public FilePathInfo(string title, string toolwndName, Signal signal, Indicator indicator, object index, string filepath)
        {
            template = new RohitScannerTemplate { windowKey = toolwndName, signal = signal, indicator = indicator, index = Convert.ToString(index) };
        }

        public void Serialize(string filepath)
        {
            using (StreamWriter writer = new StreamWriter(filepath))
                new XmlSerializer(typeof(RohitScannerTemplate)).Serialize(writer, template);
        }
    }

    /// <summary>An exchange's trading days (Monday to Friday) and session times (09:15 to 15:30), in minutes of the day.</summary>
    public static class ExchangeDetails
    {
        public static DateTime GetTradingDate(string exchange, DateTime date)
        {
            while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                date = date.AddDays(-1);
            return date.Date;
        }

        public static int MinFromMarketOpenTime(string exchange) { return 9 * 60 + 15; }

        public static int MinFromMarketcloseTime(string exchange) { return 15 * 60 + 30; }
    }
}
