/*
 * Snapshot of a chart's display state (scrip, interval, colours, font, line and panel toggles,
 * chart type, linking and mode) held as public fields, with the constructor fixing the transaction
 * code to 10853. No ToString override is declared here, so this class adds no pipe-delimited form
 * of its own.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Drawing;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATChartData : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string Interval;
        /// <summary>
        /// NoOfDays is a string here, unlike the int field of the same name in UATChangeInterval.
        /// </summary>
        public string NoOfDays;
        public string InvokeFrom;
        public Color BackColor;
        public Color ForeColor;
        /// <summary>
        /// Holds a reference to the Font it is given; nothing in this class creates or disposes it.
        /// </summary>
        public Font Font;
        public bool IsPreviousLineEnabled;
        public bool IsPreviousOpenLineEnabled;
        public bool IsPreviousHighLineEnabled;
        public bool IsPreviousLowLineEnabled;
        public bool IsAverageLineEnabled;
        public bool IsBidAskPanelEnabled;
        public bool IsToolMenuEnabled;
        public bool IsDataWindowEnabled;
        public bool MousePointer;
        public string ChartType;
        public string ChartLinking;
        public string ModeChange;
        public int TradeType;
        public string StrategyID;
        public bool IsResetCA;

        #endregion Fields

        #region Constructor

        public UATChartData()
            : base()
        {
            this.TranCode = 10853;
        }
        #endregion Constructor
    }

}
