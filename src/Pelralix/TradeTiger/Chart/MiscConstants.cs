using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Keys, formats and file extensions that GraphContainer.mnuGraph_SaveChart_Click uses when it writes a
    /// chart and its side files.
    /// </summary>
    internal static class MiscConstants
    {
        /// <summary>The native saved-chart extension: WinFormChartConstant.FillDicSavedCharts lists the charts
        /// folder's "*.cwt" files beside the templates.</summary>
        public const string SUPPORT_EXT = ".cwt";
        /// <summary>Date part of the saved-setting keys (exchange + scrip code + date), digits only.</summary>
        public const string GRAPH_DATE_FORMAT = "yyyyMMdd";

        /// <summary>Keys of GraphContainer.dicAdvOptions, which holds each study's pooled data under the
        /// study type's name (GraphContainer.Property: dicAdvOptions[type.ToString()]).</summary>
        public const string EX_DEFAULT = nameof(Constants.StudyType.EquityDelivery);
        public const string EX_FNO = nameof(Constants.StudyType.FNO);
        public const string EX_CURR = nameof(Constants.StudyType.Currency);
        public const string EX_AGRI = nameof(Constants.StudyType.Agri);
        public const string EX_seed = nameof(Constants.StudyType.Seed);
        public const string EX_CASH = nameof(Constants.StudyType.CommCash);
        public const string EX_SERV_CHARGES = nameof(Constants.StudyType.ServiceCharges);

        /// <summary>Tool strip panel on which the chart's tool bar stands, saved with the chart.</summary>
        public const string DOCK_LEFT = nameof(DockStyle.Left);
        public const string DOCK_RIGHT = nameof(DockStyle.Right);
        public const string DOCK_TOP = nameof(DockStyle.Top);
        public const string DOCK_BOTTOM = nameof(DockStyle.Bottom);

        /// <summary>Side files written beside a saved chart: OI support/resistance and trending OI results
        /// (read back by GraphContainer.LoadOISRDataForSaveChart), the chart's settings and its extra tick bars.</summary>
        public const string OI_SUPPORT_RESISTANCE_EXT = ".oisr";
        public const string TRENDING_OI_EXT = ".toi";
        public const string UATCA = ".uatca";
        public const string UATETCA = ".uatetca";

        /// <summary>The chart's main price graph key (the key GraphContainer's main graph is held under).</summary>
        public static string GRAPH_BASEKEY { get { return ChartConstants.CandleStick; } }
        /// <summary>Graph key of the XLT zone marker study.</summary>
        public const string XLT_GRAPH_KEY = nameof(Pelralix.TradeTiger.Indicators.XLTZoneMarker);
        /// <summary>Setting key under which the additional tick-and-bar values are kept in the local database.</summary>
        public const string ATB_SETTING_KEY = "ATB";
        /// <summary>Text of the chart's Save Chart menu item, as GraphContainer_Class sets it (a StringResources entry).</summary>
        public static string SAVE_CHART_MENU { get { return StringResources.Get(100560); } }
    }
}
