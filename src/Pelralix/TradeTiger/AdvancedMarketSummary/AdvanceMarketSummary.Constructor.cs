/*
 * Builds the advanced market summary control: the constructor creates the exchange selector items,
 * fills lstConditions with the run conditions offered in cmbRunCondition, and loads the
 * time-interval, expiry and index pickers. Which conditions exist depends on Constants.AppID and,
 * for the basis OI item, on the user's module access. After the list is built it is split into
 * primary and secondary subsets, certain entries are removed again, and a snapshot is taken into
 * Filtercondition. These steps must keep that order, because each later step reads the list as the
 * earlier ones left it. Last, it sets grid options and the disclaimer row, and stamps Tag and Uid.
 */
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for AdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    {
        #region variable declaration

        DataTable dData = new DataTable();
        BindingList<MarketSummaryData> lstSummaryData = new BindingList<MarketSummaryData>();
        /// <summary>
        /// Holds every run condition built in the constructor, in the order shown in
        /// cmbRunCondition. RowValue is not unique: the LTP, LTQ/ATP, Open and High items all use
        /// 0, and 10 and 11 are each used twice. Any lookup by RowValue (FirstOrDefault, Count, the
        /// removal loop) therefore acts on the first or on every item sharing that value, not on
        /// one specific entry.
        /// </summary>
        BindingList<ConditionItem> lstConditions = new BindingList<ConditionItem>();

        /// <summary>
        /// The sort rule names the grid property "VariationPer" and orders it from largest to
        /// smallest.
        /// </summary>
        GridSortInfo sortInfo = new GridSortInfo("VariationPer", ListSortDirection.Descending);
        DataTable eData = new DataTable();
        /// <summary>
        /// The exchange selector items are created in code rather than in XAML. The constructor
        /// sets their captions and hooks their Selected events.
        /// </summary>
        private ComboBoxItem rbNseCash = new ComboBoxItem();
        private ComboBoxItem rbBseCash = new ComboBoxItem();
        private ComboBoxItem rbNseFut = new ComboBoxItem();
        private ComboBoxItem rbNseOpt = new ComboBoxItem();
        private ComboBoxItem rbMcx = new ComboBoxItem();
        private ComboBoxItem rbNCdex = new ComboBoxItem();
        #endregion

        MarketADS data = new MarketADS();
        double rowheight = 17;
        public AdvanceMarketSummary()
        {
            // InitializeComponent must run first, because the constructor then uses named XAML
            // elements such as cmbRunCondition, cmbTimeInterval and SummaryGrid. Setting
            // DataContext to the control itself makes XAML bindings resolve against this class's
            // own properties.
            InitializeComponent();
            this.DataContext = this;

            // Constants.lastMKTRequest is reached through the type, so it is shared state.
            // Creating a new control replaces whatever request an earlier instance left there with
            // a fresh MktRequest.
            Constants.lastMKTRequest = new Constants.MktRequest();

            lstMKTRequest = new Constants.MktRequest();

            // x is one scratch variable reused for every condition. Each block assigns a new
            // ConditionItem before filling it, so no two list entries are the same object; filling
            // an old instance again would change an item already in the list.
            ConditionItem x = new ConditionItem();

            // FromArgb(255, 255, 0, 0) is fully opaque red, and only the MCX item gets a custom
            // background.
            rbMcx.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, 0));

            rbNseCash.Content = Constants.str_MyAlerts_NSE;
            rbBseCash.Content = Constants.str_MyAlerts_BSE;
            rbNseFut.Content = Constants.str_NSEFNO_Future;
            rbNseOpt.Content = Constants.str_NSEFNO_Option;
            rbMcx.Content = Constants.str_MCX;
            rbNCdex.Content = Constants.str_NCDEX;


            // The Selected handlers are attached only after this call. Any selection this call
            // makes on the six items therefore does not run the matching _Checked handler.
            SetComboBoxValueFromBroadCast();
            rbNseCash.Selected += rbNseCash_Checked;
            rbBseCash.Selected += rbBseCash_Checked;
            rbNseFut.Selected += rbNseFut_Checked;
            rbNseOpt.Selected += rbNseOpt_Checked;
            rbMcx.Selected += rbMcx_Checked;
            rbNCdex.Selected += rbNCdex_Checked;

            // Trader builds the longest list: the row-0 items, rows 1 to 19, and rows 20 to 29
            // added after binding. Analyser and any other application ID take the else branch.
            if (Constants.AppID == Constants.AppIDs.Trader)
            {
                // The four row-0 items (LTP, LTQ/ATP, Open, High) turn off RequireParameter and
                // get an empty LTPFilter, so they offer no sub-filter choices.
                x = new ConditionItem();
                x.RowValue = 0;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_myAlert_LTP;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 0;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_LTQ_ATP;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);



                x = new ConditionItem();
                x.RowValue = 0;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_Open;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 0;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_High;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                // Item order in lstConditions is the order shown in cmbRunCondition. It is not sorted by
                // RowValue: the basis OI item (15) is added after 16 and 17.
                x.RowValue = 1;
                x.TimeInterValUsed = TimeIntervalType.None;
                // Each filter list that ends with "All" offers its individual choices plus a
                // combined option. The two close items differ only in their fourth choice:
                // Prev4_Close4 for Close1 and Prev3_Close3 for Close2.
                x.Name = Constants.strADSummary_Close1;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_Close);
                x.LTPFilter.Add(Constants.strADSummary_PClose);
                x.LTPFilter.Add(Constants.str_Prev2_Close2);
                x.LTPFilter.Add(Constants.str_Prev4_Close4);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 2;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_Close2;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_Close);
                x.LTPFilter.Add(Constants.strADSummary_PClose);
                x.LTPFilter.Add(Constants.str_Prev2_Close2);
                x.LTPFilter.Add(Constants.str_Prev3_Close3);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 3;
                // This is the only item with TimeIntervalType.All. Unlike the other items that
                // have filter lists, its list ends without an "All" entry.
                x.TimeInterValUsed = TimeIntervalType.All;
                x.Name = Constants.strADSummary_CloseChange_Abs;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_AbsLTPChange);
                x.LTPFilter.Add(Constants.strADSummary_CloseChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 5;
                // Total volume and the value item below are the only items given
                // TimeIntervalType.Daily.
                x.TimeInterValUsed = TimeIntervalType.Daily;
                x.Name = Constants.strADSummary_TotVol;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.str_MyAlert_Vol_);
                x.LTPFilter.Add(Constants.strADSummary_vdYest);
                x.LTPFilter.Add(Constants.strADSummary_vsAvg5);
                x.LTPFilter.Add(Constants.strADSummary_vsAvg20);
                x.LTPFilter.Add(Constants.strADSummary_vAtp);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 6;
                x.TimeInterValUsed = TimeIntervalType.Daily;
                x.Name = Constants.str_Alerts_Value + "(s)";
                // The filter list is copied from the first condition already in lstConditions
                // whose RowValue equals eAdvanceMarketColums.Value. Because new List<string>(...)
                // makes a separate list, editing this item's filters later leaves the source
                // item's list unchanged. The lookup only sees items added above this line.
                x.LTPFilter = new List<string>(this.lstConditions.FirstOrDefault(x1 => x1.RowValue == (int)eAdvanceMarketColums.Value).LTPFilter);
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 7;
                x.TimeInterValUsed = TimeIntervalType.None;
                // Items like this one set neither LTPFilter nor RequireParameter. Both keep
                // whatever ConditionItem's own initializers or SetConditionDefaults give them.
                x.Name = Constants.str_NSEFNO_Index_BidQty;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.TimeInterValUsed = TimeIntervalType.None;
                x.RowValue = 8;
                x.Name = Constants.str_Alerts_BuyPressure_;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.TimeInterValUsed = TimeIntervalType.None;
                x.RowValue = 9;
                x.Name = Constants.str_Alerts_SellPressure_;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 10;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_BQty;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_Qty);
                x.LTPFilter.Add(Constants.strADSummary_QtyChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 11;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_AQty;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_Qty);
                x.LTPFilter.Add(Constants.strADSummary_QtyChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                // This level-5 bid quantity item reuses RowValue 10 from the bid quantity item
                // above, and the ask item below reuses 11. Both pairs fall into
                // lstPrimaryConditions later, and a lookup by 10 or 11 returns the first item of
                // each pair.
                x.RowValue = 10;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_HQHUhdation_BQty5;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 11;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_HQHUhdation_AQty5;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 12;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_BidQty_Per;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_QtyPer);
                x.LTPFilter.Add(Constants.strADSummary_QtyPerChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 13;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_AskQty_Per;
                x.LTPFilter = new List<string>();
                x.LTPFilter.Add(Constants.strADSummary_QtyPer);
                x.LTPFilter.Add(Constants.strADSummary_QtyPerChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                x.LTPFilter.Add("All");
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 16;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_TotalBuyQty;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 17;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_TotalAskQty;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                // Only users whose DicModule entry for SpotAndCommisoditySummary is true get the
                // basis OI item (RowValue 15).
                if (UserInfo.DicModule[Constants.eAccessModule.SpotAndCommisoditySummary])
                {
                    x = new ConditionItem();
                    x.RowValue = 15;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_Alerts_Basis_OI;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);
                }

                x = new ConditionItem();
                x.RowValue = 18;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_OI_Highest;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 19;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_OI_Lowest;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                cmbRunCondition.ItemsSource = lstConditions;
                // The ComboBox is bound to the BindingList itself, so the items appended below
                // still show up in cmbRunCondition through list-change notifications. Index 0 is the LTP
                // condition in both branches.
                cmbRunCondition.SelectedIndex = 0;

                // Rows 20 to 29 are created only in the Trader branch and after the ComboBox is
                // bound. Of these, rows 24, 25, 28 and 29 later form lstSecondaryConditions.
                x = new ConditionItem();
                x.RowValue = 20;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_convSVolume;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 21;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_HQHUhdation_AvgVol;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 22;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_SVol__y__;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 23;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_FutOIVolChange;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                // This item and the next set RequireParameter but leave LTPFilter unset, unlike
                // the neighbouring items, which assign an empty list.
                x = new ConditionItem();
                x.RowValue = 24;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_Price_OI;
                x.RequireParameter = false;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 25;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_ClosePriceChange__OI;
                x.RequireParameter = false;
                SetConditionDefaults(x);
                lstConditions.Add(x);

                // No item uses RowValue 26 or 27, and RowValue 14 is created only for the removal
                // list further down.
                x = new ConditionItem();
                x.RowValue = 28;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.str_MyAlerts_Vol30Min_Diff;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);

                x = new ConditionItem();
                x.RowValue = 29;
                x.TimeInterValUsed = TimeIntervalType.None;
                x.Name = Constants.strADSummary_CallOIChange;
                x.RequireParameter = false;
                x.LTPFilter = new List<string>();
                SetConditionDefaults(x);
                lstConditions.Add(x);
            }
            else
            {
                // lstConditions is still empty when this branch starts, so the LTP guard always
                // adds its item. Each later guard counts items whose RowValue equals that enum
                // column's value. Every item added so far has RowValue 0, so whether LTQ, Open and
                // High are added depends on those enum values.
                x = new ConditionItem();
                //LTP
                if (lstConditions.Count(x1 => x1.RowValue == (int)eAdvanceMarketColums.LTP) == 0)
                {
                    x = new ConditionItem();
                    x.RowValue = 0;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_myAlert_LTP;
                    x.RequireParameter = false;
                    x.LTPFilter = new List<string>();
                    SetConditionDefaults(x);
                    lstConditions.Add(x);
                }

                //LTQ
                if (lstConditions.Count(x1 => x1.RowValue == (int)eAdvanceMarketColums.LTQ) == 0)
                {
                    x = new ConditionItem();
                    x.RowValue = 0;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_LTQ_ATP;
                    x.RequireParameter = false;
                    x.LTPFilter = new List<string>();
                    SetConditionDefaults(x);
                    lstConditions.Add(x);
                }

                //Open
                if (lstConditions.Count(x1 => x1.RowValue == (int)eAdvanceMarketColums.Open) == 0)
                {
                    x = new ConditionItem();
                    x.RowValue = 0;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_Open;
                    x.RequireParameter = false;
                    x.LTPFilter = new List<string>();
                    SetConditionDefaults(x);
                    lstConditions.Add(x);
                }

                //High
                if (lstConditions.Count(x1 => x1.RowValue == (int)eAdvanceMarketColums.High) == 0)
                {
                    x = new ConditionItem();
                    x.RowValue = 0;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_High;
                    x.RequireParameter = false;
                    x.LTPFilter = new List<string>();
                    SetConditionDefaults(x);
                    lstConditions.Add(x);
                }

                // Analyser gets the same rows 1 to 19 as Trader, but none of rows 20 to 29. Any
                // other application ID ends up with only the row-0 items from the guards above.
                if (Constants.AppID == Constants.AppIDs.Analyser)
                {
                    x = new ConditionItem();
                    x.RowValue = 1;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_Close1;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_Close);
                    x.LTPFilter.Add(Constants.strADSummary_PClose);
                    x.LTPFilter.Add(Constants.str_Prev2_Close2);
                    x.LTPFilter.Add(Constants.str_Prev4_Close4);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 2;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_Close2;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_Close);
                    x.LTPFilter.Add(Constants.strADSummary_PClose);
                    x.LTPFilter.Add(Constants.str_Prev2_Close2);
                    x.LTPFilter.Add(Constants.str_Prev3_Close3);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 3;
                    x.TimeInterValUsed = TimeIntervalType.All;
                    x.Name = Constants.strADSummary_CloseChange_Abs;
                    x.RequireParameter = false;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_AbsLTPChange);
                    x.LTPFilter.Add(Constants.strADSummary_CloseChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 5;
                    x.TimeInterValUsed = TimeIntervalType.Daily;
                    x.Name = Constants.strADSummary_TotVol;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.str_MyAlert_Vol_);
                    x.LTPFilter.Add(Constants.strADSummary_vdYest);
                    x.LTPFilter.Add(Constants.strADSummary_vsAvg5);
                    x.LTPFilter.Add(Constants.strADSummary_vsAvg20);
                    x.LTPFilter.Add(Constants.strADSummary_vAtp);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 6;
                    x.TimeInterValUsed = TimeIntervalType.Daily;
                    x.Name = Constants.str_Alerts_Value + "(s)";
                    x.LTPFilter = new List<string>(this.lstConditions.FirstOrDefault(x1 => x1.RowValue == (int)eAdvanceMarketColums.Value).LTPFilter);
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 7;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_NSEFNO_Index_BidQty;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.RowValue = 8;
                    x.Name = Constants.str_Alerts_BuyPressure_;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.RowValue = 9;
                    x.Name = Constants.str_Alerts_SellPressure_;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 10;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_BQty;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_Qty);
                    x.LTPFilter.Add(Constants.strADSummary_QtyChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 11;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_AQty;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_Qty);
                    x.LTPFilter.Add(Constants.strADSummary_QtyChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 10;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_HQHUhdation_BQty5;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 11;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_HQHUhdation_AQty5;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 12;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_BidQty_Per;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_QtyPer);
                    x.LTPFilter.Add(Constants.strADSummary_QtyPerChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 13;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_AskQty_Per;
                    x.LTPFilter = new List<string>();
                    x.LTPFilter.Add(Constants.strADSummary_QtyPer);
                    x.LTPFilter.Add(Constants.strADSummary_QtyPerChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2LTPChange);
                    x.LTPFilter.Add(Constants.strADSummary_PClose2ChangePer);
                    x.LTPFilter.Add("All");
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 16;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_TotalBuyQty;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 17;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.strADSummary_TotalAskQty;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 18;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_MyAlerts_OI_Highest;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    x = new ConditionItem();
                    x.RowValue = 19;
                    x.TimeInterValUsed = TimeIntervalType.None;
                    x.Name = Constants.str_MyAlerts_OI_Lowest;
                    SetConditionDefaults(x);
                    lstConditions.Add(x);

                    // Here the basis OI item is appended after rows 18 and 19. In the Trader
                    // branch it comes before them, so its position in cmbRunCondition differs
                    // between the two applications.
                    if (UserInfo.DicModule[Constants.eAccessModule.SpotAndCommisoditySummary])
                    {
                        x = new ConditionItem();
                        x.RowValue = 15;
                        x.TimeInterValUsed = TimeIntervalType.None;
                        x.Name = Constants.str_Alerts_Basis_OI;
                        SetConditionDefaults(x);
                        lstConditions.Add(x);
                    }
                }

                // Here binding happens after the list is complete, so index 0 is the first item
                // the guards added.
                cmbRunCondition.ItemsSource = lstConditions;
                cmbRunCondition.SelectedIndex = 0;
            }

            // Elements created on the same thread share one Dispatcher. This handler therefore
            // receives unhandled exceptions from anything that dispatcher runs, not just from this
            // control, and every new instance adds one more subscription.
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;

            // VariableTimeFrame starts empty here.
            VariableTimeFrame = new BindingList<TimeFrame>();
            lstTimeInterval = new BindingList<TimeInterVal>();
            // Minutes are kept as text; each entry's caption names its own number of minutes.
            lstTimeInterval.Add(new TimeInterVal { Value = "1", Caption = Constants.str_1_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "5", Caption = Constants.str_5_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "10", Caption = Constants.str_10_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "15", Caption = Constants.str_15_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "30", Caption = Constants.str_30_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "60", Caption = Constants.str_60_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "120", Caption = Constants.str_120_Min });
            lstTimeInterval.Add(new TimeInterVal { Value = "180", Caption = Constants.str_180_Min });
            cmbTimeInterval.ItemsSource = lstTimeInterval;

            // The volume and highest interval lists are built here but not assigned to any control
            // in this constructor. The volume list offers only two entries, and the highest list
            // four of the eight general intervals.
            lstTimeIntervalVolume = new BindingList<TimeInterVal>();
            lstTimeIntervalVolume.Add(new TimeInterVal { Value = "5", Caption = Constants.str_5_Min });
            lstTimeIntervalVolume.Add(new TimeInterVal { Value = "60", Caption = Constants.str_10_Min });

            lstTimeIntervalHighest = new BindingList<TimeInterVal>();
            lstTimeIntervalHighest.Add(new TimeInterVal { Value = "1", Caption = Constants.str_1_Min });
            lstTimeIntervalHighest.Add(new TimeInterVal { Value = "5", Caption = Constants.str_5_Min });
            lstTimeIntervalHighest.Add(new TimeInterVal { Value = "10", Caption = Constants.str_10_Min });
            lstTimeIntervalHighest.Add(new TimeInterVal { Value = "60", Caption = Constants.str_60_Min });

            // "1" matches the first entry of lstTimeInterval, so the one-minute interval starts
            // selected. FirstOrDefault would give null if no entry had that Value.
            TimeInterVal Interval = lstTimeInterval.FirstOrDefault(a => a.Value == "1");
            cmbTimeInterval.SelectedItem = Interval;



            // "All" is placed first, so SelectedIndex 0 starts the expiry filter on all months
            // rather than a single one.
            Expiry = new List<string>();
            Expiry.Add("All");
            Expiry.Add(Constants.str_Current_Month);
            Expiry.Add(Constants.str_Next_Month);
            Expiry.Add(Constants.str_Third_Month);
            cmbExpiry.ItemsSource = Expiry;
            cmbExpiry.SelectedIndex = 0;


            // ItemStock is a placeholder index entry built from str_CashIndex_Null. It is offered
            // in the index picker alongside the real NSE and BSE index masters.
            ItemStock = new CashIndexMaster(Constants.str_CashIndex_Null);
            // ToList copies the master dictionary's values into a new list, so inserting the
            // placeholder below does not add it to MarketData.NCIndexMaster or BCIndexMaster.
            NseStocks = MarketData.NCIndexMaster.Values.ToList();
            cmbIndexWise.ItemsSource = NseStocks;
            cmbIndexWise.SelectedItem = NseStocks.FirstOrDefault(x1 => x1.SecurityToken == 22);

            BseStocks = MarketData.BCIndexMaster.Values.ToList();
            // The same ItemStock instance goes to position 0 of both the NSE and the BSE list, so
            // it is the first choice whichever exchange list the picker shows.
            NseStocks.Insert(0, ItemStock);
            BseStocks.Insert(0, ItemStock);
            cmbIndexWise.DisplayMemberPath = "IndexName";
            cmbIndexWise.SelectedIndex = 0;


            SelectedColumnIndex = -1;

            var ProductType = Constants.TTProductType;

            // The partition runs before the removals below, so it reads the full list. An item
            // taken out of lstConditions later can still remain in these subsets.
            lstPrimaryConditions = new System.Collections.Generic.List<ConditionItem>();
            lstSecondaryConditions = new System.Collections.Generic.List<ConditionItem>();
            foreach (ConditionItem item in lstConditions)
            {
                // Each item is checked against every test, and the three ranges do not overlap, so
                // an item joins at most one subset. For example, both items with RowValue 10 (bid
                // quantity and level-5 bid quantity) land in lstPrimaryConditions.
                if (item.RowValue == 1 || item.RowValue == 2 || item.RowValue == 10 || item.RowValue == 11 || item.RowValue == 7
                    || item.RowValue == 16 || item.RowValue == 17)
                {
                    lstPrimaryConditions.Add(item);
                }
                if (item.RowValue == 18 || item.RowValue == 19)
                {
                    lstPrimaryConditions.Add(item);
                }
                // The range 24 to 29 matches the Trader-only items 24, 25, 28 and 29. In the
                // Analyser or other branches no item falls in it, and lstSecondaryConditions stays
                // empty.
                if (item.RowValue >= 24 && item.RowValue <= 29)
                {
                    lstSecondaryConditions.Add(item);
                }
            }

            // Every condition whose RowValue equals eAdvanceMarketColums.Svolume is collected,
            // including each duplicate. The Level-1 basic item (RowValue 14) is then appended,
            // although it was never added to lstConditions.
            lstRemovedConditions = lstConditions.Where(x1 => (x1.RowValue == (int)eAdvanceMarketColums.Svolume)).ToList<ConditionItem>();
            x = new ConditionItem();
            x.RowValue = 14;
            x.TimeInterValUsed = TimeIntervalType.None;
            x.Name = Constants.strADSummary_Level1DataBasic;
            SetConditionDefaults(x);
            if (lstRemovedConditions != null) lstRemovedConditions.Add(x);

            // The loop walks lstRemovedConditions, not lstConditions, so removing from
            // lstConditions does not disturb the enumeration. Each entry removes the first
            // remaining item with its RowValue. If two items shared the Svolume value, the two
            // collected entries would remove both, one per pass. The RowValue 14 entry finds no
            // match and removes nothing. Because lstConditions is a BindingList bound to
            // cmbRunCondition, each removal also drops the entry from the ComboBox.
            foreach (ConditionItem item in lstRemovedConditions)
            {
                ConditionItem existing = lstConditions.Where(x1 => x1.RowValue == item.RowValue).FirstOrDefault();
                if (existing != null)
                {
                    lstConditions.Remove(existing);
                }
            }

            // Every RowValue assigned here is 29 or less, so the filter keeps every remaining
            // condition. ToList makes Filtercondition a separate snapshot taken after the
            // removals, so later changes to lstConditions do not appear in it.
            Filtercondition = lstConditions.Where(x1 => x1.RowValue < 100).ToList();

            grdAdvanceView.AllowGrouping = false;
            this.Cursor = Cursors.Arrow;
            grdAdvanceView.ClearRemovedProperties();

            // When GeneralSettings.Instance is null, row 4 keeps the height set in XAML. Otherwise
            // the disclaimer row is shown at 24 units or collapsed to 0. Indexing
            // RowDefinitions[4] requires SummaryGrid to declare at least five rows.
            if (GeneralSettings.Instance != null)
            {
                if (GeneralSettings.Instance.ShowDisclaimer)
                    SummaryGrid.RowDefinitions[4].Height = new GridLength(24);
                else
                    SummaryGrid.RowDefinitions[4].Height = new GridLength(0);
            }

            // Tag and Uid are set last, after the grid setup, and identify this control through
            // fixed Constants strings.
            this.Tag = Constants.strADSummary_All;
            this.Uid = Constants.strADSummary_Uid;

            // UnGroup is called after AllowGrouping was turned off, so the grid starts with no
            // grouping applied.
            grdAdvanceView.UnGroup(false);
        }
    }
}
