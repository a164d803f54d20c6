/*
 * Holds the state of a market summary user control. It is a partial class, so any other part of it
 * shares these fields. The fields cover colours kept as text, the chosen exchange, segment and
 * instrument, row and rank counters, and bindable time lists. They also cover condition ranges,
 * index data and the WPF and DevExpress controls. No code here reads or changes them, so their
 * starting values are what the class begins with.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Grid;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for AdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    { 
        #region Varables

        /// <summary>
        /// Colours are kept as hex text rather than as brushes, so they must be converted before
        /// they can be set on a Brush property.
        /// </summary>
        string redcolor = "#FFB22222";
        string comColor = "#FF191A1C";
        string ColorGreen = "#FF227700";
        string selectedExchange;
        string selectedSegment;
        string selectedInstrument;
        /// <summary>
        /// Starts at 1 rather than 0, as RankID below does.
        /// </summary>
        int RowID = 1;
        /// <summary>
        /// Has no initializer, so it is null until assigned, as are the other list fields in this
        /// region that have none.
        /// </summary>
        List<string> allScrips;
        /// <summary>
        /// Both flags start false, so neither mode is set until something assigns one, and being
        /// public they can be set from outside the control.
        /// </summary>
        public bool IsBasic = false;
        public bool IsAdvance = false;
        bool isCheckChanged = false;
        
        /// <summary>
        /// BindingList raises ListChanged when items are added or removed, so a control bound to
        /// one of these lists sees those changes. All three stay null until assigned.
        /// </summary>
        public BindingList<TimeInterVal> lstTimeInterval;
        public BindingList<TimeInterVal> lstTimeIntervalVolume;
        public BindingList<TimeInterVal> lstTimeIntervalHighest;

        /// <summary>
        /// Created once with the control, so the same request object is reused until the field is
        /// replaced.
        /// </summary>
        Constants.MktRequest Request = new Constants.MktRequest();

        private List<ConditionItem> volumeRange;
        private List<ConditionItem> moneyRange;
        private List<ConditionItem> priceRange;

        private CashIndexMaster IndexInfo;
        private List<CashIndexMaster> ListIndexInfo;
        private List<CashIndexMaster> filteredIndexInfo;
        private List<ConditionItem> PriceChangeRange;
        public List<string> Expiry;

        private BindingList<TimeFrame> lstTimeFrame;
        private int RankID = 1;
        /// <summary>
        /// Like isCheckChanged, these click flags start false.
        /// </summary>
        bool isPriceClick = false;
        bool isMoneyClick = false;
        /// <summary>
        /// Both totals start at zero. TotalVolume is a double, so sums above 2^53 lose whole-number
        /// precision.
        /// </summary>
        int TotalRows = 0;
        double TotalVolume = 0.0;
        #endregion

        #region Controls

        /// <summary>
        /// These are internal, so other code in the same assembly can reach them, and each is null
        /// until assigned.
        /// </summary>
        internal StackPanel pnlSegment;
        internal Label lblSegment;
        internal ComboBox cmbSegment;
        internal StackPanel pnlIndex;
        internal Label lblExpiry;
        internal ComboBox cmbExpiry;
        internal StackPanel pnlParameter;
        internal Label lblParameter;
        internal ComboBox cmbParameter;
        internal StackPanel pnlTimeFrame;
        internal Label lblTimeFrame;
        internal ComboBox cmbTimeFrame;
        internal Grid grdCondition;
        internal Label lblCondition;
        internal Border brdCondition;
        internal StackPanel pnlCondition;
        internal RadioButton rdoPrice;
        internal RadioButton rdoMoney;
        internal ComboBox cmbOperator;
        internal ComboBoxItem cmbOperatorItem1;
        internal ComboBoxItem cmbOperatorItem2;
        internal ComboBoxItem cmbOperatorItem3;
        internal TextBox txtFrom;
        internal TextBlock txtbTo;
        internal TextBox txtTo;
        internal ComboBox cmbRange;
        internal ComboBoxItem cmbRangeItem1;
        internal ComboBoxItem cmbRangeItem2;
        internal ComboBoxItem cmbRangeItem3;
        internal ComboBoxItem cmbRangeItem4;
        internal ComboBoxItem cmbRangeItem5;
        internal Button btnGo;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuAdvanceItem1;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuAdvanceItem2;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuAdvanceItem3;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuAdvanceItem4;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuAdvanceItem5;
        internal GridControl grdBasic;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuBasicItem1;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuBasicItem2;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuBasicItem3;
        internal DevExpress.Xpf.Bars.BarButtonItem mnuBasicItem4;
        internal GridColumn colBasicScrip;
        internal TextBlock txtbTotalRows;
        internal TextBlock txtbTotalVolume;
        internal StackPanel pnlMode;
        internal TextBlock txtbMode;
        internal RadioButton rdoMode1;
        internal RadioButton rdoMode2;
        internal RadioButton rdoMode3;
        internal Label lblMode;
        internal DockPanel pnlStatus;
        internal TextBlock txtbStatus1;
        internal TextBlock txtbStatus2;
        internal Button btnStatus1;
        internal Button btnStatus2;
        internal TextBox txtSearch;
        internal Label lblSearch;
        internal Button btnSearch1;
        internal Button btnSearch2;

        #endregion

    }
}
