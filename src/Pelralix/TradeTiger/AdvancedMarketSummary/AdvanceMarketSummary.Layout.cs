/*
 * Builds the advanced market summary control's visual tree in code and handles its filter bar,
 * footer show/hide link, grid clicks and hourly time-frame list. InitializeComponent lays out a
 * six-row grid: top selectors, filter bar, advanced grid, basic grid, a summary strip and a paging
 * footer, and wires each control's events to handlers. The filter handlers show or hide the second
 * number box and its "and" label according to the chosen comparison, and the number boxes route
 * keystrokes through ValidationTextBox with limits set by the selected run condition. TimeInterval
 * refills lstHourlyTimeFrame whenever the hour drop-down opens or "Hours" is chosen, and the hour
 * combo is bound to that same list object.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using System;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Xml.Serialization;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.XtraPrinting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Runtime.InteropServices;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for AdvanceMarketSummary.xaml
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    {
        #region Layout
        private StackPanel pnlExchange;
        private Label lblExchange;
        private ComboBox cmbExchange;
        private StackPanel pnlRunCondition;
        private Label lblRunCondition;
        private ComboBox cmbRunCondition;
        private StackPanel pnlIndexWise;
        private Label lblIndexWise;
        private Label lblIndex;
        private ComboBox cmbIndexWise;
        private ComboBox cmbIndex;
        private StackPanel pnlTimeInterval;
        private Label lblTimeInterval;
        private ComboBox cmbTimeInterval;
        private StackPanel lblHourInt;
        private Label lblHourInterval;
        private ComboBox cmbHourInterval;
        private Grid grdFilter;
        private Grid grdFilterOptions;
        private Label lblFilter;
        private Border brdFilter;
        private StackPanel pnlFilter;
        private RadioButton rdAll;
        private RadioButton rdByPercent;
        private ComboBox cmbOptions;
        private ComboBoxItem rbGrThnEq;
        private ComboBoxItem rbLsThnEq;
        private ComboBoxItem rbInBet;
        private TextBox txtNumOne;
        private TextBlock txtAnd;
        private TextBox txtNumTwo;
        private ComboBox cmbRecordCount;
        private ComboBoxItem cmbItemCount1;
        private ComboBoxItem cmbItemCount2;
        private ComboBoxItem cmbItemCount3;
        private ComboBoxItem cmbItemCount4;
        private ComboBoxItem cmbItemCount5;
        private Button btnApply;
        private GridControl grdAdvance;
        private DevExpress.Xpf.Bars.BarButtonItem mnuAddScrip;
        private DevExpress.Xpf.Bars.BarButtonItem mnuAddAllScrip;
        private DevExpress.Xpf.Bars.BarButtonItem mnuAddOptionChain;
        private DevExpress.Xpf.Bars.BarButtonItem mnuExportToExcel;
        private DevExpress.Xpf.Bars.BarButtonItem mnuViewInHeatMap;
        private GridControl lvBasicMktSummaryData;
        private DevExpress.Xpf.Bars.BarButtonItem mnuBasicAddScrip;
        private DevExpress.Xpf.Bars.BarButtonItem mnuBasicAddAllScrip;
        private DevExpress.Xpf.Bars.BarButtonItem mnuBasicAddOptionChain;
        private DevExpress.Xpf.Bars.BarButtonItem mnuBasicExportToExcel;
        private GridColumn colSymbol;
        private TextBlock txtHeaderTitle;
        private TextBlock txtHeaderInfo;
        private StackPanel pnlHeader;
        private TextBlock txtHeaderCaption;
        private RadioButton rdHeader1;
        private RadioButton rdHeader2;
        private RadioButton rdHeader3;
        private Label lblStatus;
        private DockPanel pnlFooter;
        private TextBlock IsexpendShow;
        private TextBlock txtPageInfo;
        private Button btnFirst;
        private Button btnPrev;
        private TextBox txtNav;
        private Label lblPageCount;
        private Button btnNext;
        private Button btnLast;

        /// <summary>
        /// Creates every control field in code and must run before any handler here touches them.
        /// All six rows start at auto height except rows 2 and 3, which take star height so the two
        /// grids split the spare space equally. Row 4, the summary strip, later gets a fixed height
        /// from SHbtn_Click. Both grids share the context-menu, export, option-chain and heat-map
        /// handlers. The basic grid keeps the Symbol column and auto-adds columns for other fields.
        /// </summary>
        public void InitializeComponent()
        {
            SummaryGrid = new Grid();
            for (int row = 0; row < 6; row++)
            {
                SummaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            SummaryGrid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
            SummaryGrid.RowDefinitions[3].Height = new GridLength(1, GridUnitType.Star);
            SummaryGrid.MouseMove += SummaryGrid_MouseMove;
            Content = SummaryGrid;

            StackPanel pnlTop = new StackPanel { Orientation = Orientation.Horizontal };
            Grid.SetRow(pnlTop, 0);
            SummaryGrid.Children.Add(pnlTop);

            pnlExchange = new StackPanel { Orientation = Orientation.Horizontal };
            lblExchange = new Label();
            cmbExchange = new ComboBox();
            pnlExchange.Children.Add(lblExchange);
            pnlExchange.Children.Add(cmbExchange);
            pnlTop.Children.Add(pnlExchange);

            pnlRunCondition = new StackPanel { Orientation = Orientation.Horizontal };
            lblRunCondition = new Label();
            cmbRunCondition = new ComboBox();
            cmbRunCondition.SelectionChanged += cmbRunCondition_SelectionChanged;
            pnlRunCondition.Children.Add(lblRunCondition);
            pnlRunCondition.Children.Add(cmbRunCondition);
            pnlTop.Children.Add(pnlRunCondition);

            pnlIndexWise = new StackPanel { Orientation = Orientation.Horizontal };
            lblIndexWise = new Label();
            lblIndex = new Label();
            cmbIndexWise = new ComboBox();
            cmbIndexWise.SelectionChanged += cmbIndexWise_SelectionChanged;
            cmbIndex = new ComboBox();
            pnlIndexWise.Children.Add(lblIndexWise);
            pnlIndexWise.Children.Add(lblIndex);
            pnlIndexWise.Children.Add(cmbIndexWise);
            pnlIndexWise.Children.Add(cmbIndex);
            lblExpiry = new Label();
            cmbExpiry = new ComboBox();
            pnlIndexWise.Children.Add(lblExpiry);
            pnlIndexWise.Children.Add(cmbExpiry);
            pnlTop.Children.Add(pnlIndexWise);

            pnlTimeInterval = new StackPanel { Orientation = Orientation.Horizontal };
            lblTimeInterval = new Label();
            cmbTimeInterval = new ComboBox();
            cmbTimeInterval.SelectionChanged += cmbTimeInterval_SelectionChanged;
            pnlTimeInterval.Children.Add(lblTimeInterval);
            pnlTimeInterval.Children.Add(cmbTimeInterval);
            pnlTop.Children.Add(pnlTimeInterval);

            lblHourInt = new StackPanel { Orientation = Orientation.Horizontal };
            lblHourInterval = new Label();
            cmbHourInterval = new ComboBox();
            cmbHourInterval.DropDownOpened += cmbHourInterval_DropDownOpened;
            cmbHourInterval.ItemsSource = lstHourlyTimeFrame;
            lblHourInt.Children.Add(lblHourInterval);
            lblHourInt.Children.Add(cmbHourInterval);
            pnlTop.Children.Add(lblHourInt);

            grdFilter = new Grid();
            Grid.SetRow(grdFilter, 1);
            SummaryGrid.Children.Add(grdFilter);

            grdFilterOptions = new Grid();
            grdFilterOptions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdFilterOptions.ColumnDefinitions.Add(new ColumnDefinition());
            grdFilter.Children.Add(grdFilterOptions);

            lblFilter = new Label();
            Grid.SetColumn(lblFilter, 0);
            grdFilterOptions.Children.Add(lblFilter);

            brdFilter = new Border();
            Grid.SetColumn(brdFilter, 1);
            grdFilterOptions.Children.Add(brdFilter);

            pnlFilter = new StackPanel { Orientation = Orientation.Horizontal };
            brdFilter.Child = pnlFilter;

            rdAll = new RadioButton();
            rdAll.Checked += rdAll_Checked;
            pnlFilter.Children.Add(rdAll);

            rdByPercent = new RadioButton();
            rdByPercent.Checked += rdByPercent_Checked;
            pnlFilter.Children.Add(rdByPercent);

            cmbOptions = new ComboBox();
            rbGrThnEq = new ComboBoxItem();
            rbGrThnEq.Selected += rbGrThnEq_Selected;
            rbLsThnEq = new ComboBoxItem();
            rbLsThnEq.Selected += rbLsThnEq_Selected;
            rbInBet = new ComboBoxItem { Content = "In Between" };
            rbInBet.Selected += rbInBet_Selected;
            cmbOptions.Items.Add(rbGrThnEq);
            cmbOptions.Items.Add(rbLsThnEq);
            cmbOptions.Items.Add(rbInBet);
            pnlFilter.Children.Add(cmbOptions);

            txtNumOne = new TextBox();
            txtNumOne.PreviewTextInput += txtNumOne_PreviewTextInput;
            txtNumOne.PreviewKeyDown += txtNumOne_PreviewKeyDown;
            pnlFilter.Children.Add(txtNumOne);

            txtAnd = new TextBlock();
            pnlFilter.Children.Add(txtAnd);

            txtNumTwo = new TextBox();
            txtNumTwo.PreviewTextInput += txtNumTwo_PreviewTextInput;
            txtNumTwo.PreviewKeyDown += txtNumTwo_PreviewKeyDown;
            pnlFilter.Children.Add(txtNumTwo);

            cmbRecordCount = new ComboBox();
            cmbItemCount1 = new ComboBoxItem();
            cmbItemCount2 = new ComboBoxItem();
            cmbItemCount3 = new ComboBoxItem();
            cmbItemCount4 = new ComboBoxItem();
            cmbItemCount5 = new ComboBoxItem();
            cmbRecordCount.Items.Add(cmbItemCount1);
            cmbRecordCount.Items.Add(cmbItemCount2);
            cmbRecordCount.Items.Add(cmbItemCount3);
            cmbRecordCount.Items.Add(cmbItemCount4);
            cmbRecordCount.Items.Add(cmbItemCount5);
            pnlFilter.Children.Add(cmbRecordCount);

            btnApply = new Button();
            btnApply.Click += btnApply_Click;
            pnlFilter.Children.Add(btnApply);

            grdAdvance = new GridControl();
            grdAdvance.ContextMenuOpening += grdAdvanceView_ContextMenuOpening;
            grdAdvanceView = new TableView();
            grdAdvanceView.MouseUp += grdAdvanceView_MouseUp;
            grdAdvanceView.PreviewMouseUp += grdAdvanceView_PreviewMouseUp;
            grdAdvanceView.MouseDoubleClick += grdAdvanceView_MouseDoubleClick;
            grdAdvance.View = grdAdvanceView;

            mnuAddScrip = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuAddScrip.ItemClick += mnuAddScrip_Click;
            mnuAddAllScrip = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuAddAllScrip.ItemClick += mnuAddAllScrip_Click;
            mnuAddOptionChain = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuAddOptionChain.ItemClick += mnuAddOptionChain_ItemClick;
            mnuExportToExcel = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuExportToExcel.ItemClick += mnuExportToExcel_ItemClick;
            mnuViewInHeatMap = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuViewInHeatMap.ItemClick += mnuViewInHeatMap_ItemClick;

            DevExpress.Xpf.Bars.PopupMenu advanceMenu = new DevExpress.Xpf.Bars.PopupMenu();
            advanceMenu.Items.Add(mnuAddScrip);
            advanceMenu.Items.Add(mnuAddAllScrip);
            advanceMenu.Items.Add(mnuAddOptionChain);
            advanceMenu.Items.Add(mnuExportToExcel);
            advanceMenu.Items.Add(mnuViewInHeatMap);
            DevExpress.Xpf.Bars.BarManager.SetDXContextMenu(grdAdvance, advanceMenu);

            Grid.SetRow(grdAdvance, 2);
            SummaryGrid.Children.Add(grdAdvance);

            lvBasicMktSummaryData = new GridControl();
            lvBasicMktSummaryData.ContextMenuOpening += grdAdvanceView_ContextMenuOpening;
            lvBasicMktSummaryData.StartSorting += lvBasicMktSummaryData_StartSorting;
            lvBasicMktSummaryData.EndSorting += lvBasicMktSummaryData_EndSorting;
            grdBasicView = new TableView();
            grdBasicView.MouseUp += grdBasicView_MouseUp;
            grdBasicView.MouseDoubleClick += grdBasicView_MouseDoubleClick;
            lvBasicMktSummaryData.View = grdBasicView;

            mnuBasicAddScrip = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuBasicAddScrip.ItemClick += mnuBasicAddScrip_Click;
            mnuBasicAddAllScrip = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuBasicAddAllScrip.ItemClick += mnuBasicAddAllScrip_Click;
            mnuBasicAddOptionChain = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuBasicAddOptionChain.ItemClick += mnuAddOptionChain_ItemClick;
            mnuBasicExportToExcel = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuBasicExportToExcel.ItemClick += mnuExportToExcel_ItemClick;
            DevExpress.Xpf.Bars.BarButtonItem mnuBasicViewInHeatMap = new DevExpress.Xpf.Bars.BarButtonItem();
            mnuBasicViewInHeatMap.ItemClick += mnuViewInHeatMap_ItemClick;

            DevExpress.Xpf.Bars.PopupMenu basicMenu = new DevExpress.Xpf.Bars.PopupMenu();
            basicMenu.Items.Add(mnuBasicAddScrip);
            basicMenu.Items.Add(mnuBasicAddAllScrip);
            basicMenu.Items.Add(mnuBasicAddOptionChain);
            basicMenu.Items.Add(mnuBasicExportToExcel);
            basicMenu.Items.Add(mnuBasicViewInHeatMap);
            DevExpress.Xpf.Bars.BarManager.SetDXContextMenu(lvBasicMktSummaryData, basicMenu);

            colSymbol = new GridColumn { FieldName = "ScripName", Header = "Symbol" };
            lvBasicMktSummaryData.Columns.Add(colSymbol);
            lvBasicMktSummaryData.AutoGenerateColumns = AutoGenerateColumnsMode.AddNew;

            basicGridHost = new ContentControl { Content = lvBasicMktSummaryData };
            Grid.SetRow(basicGridHost, 3);
            SummaryGrid.Children.Add(basicGridHost);

            StackPanel pnlSummary = new StackPanel { Orientation = Orientation.Horizontal };
            Grid.SetRow(pnlSummary, 4);
            SummaryGrid.Children.Add(pnlSummary);

            txtHeaderTitle = new TextBlock();
            txtHeaderInfo = new TextBlock();
            pnlSummary.Children.Add(txtHeaderTitle);
            pnlSummary.Children.Add(txtHeaderInfo);

            pnlHeader = new StackPanel { Orientation = Orientation.Horizontal };
            pnlSummary.Children.Add(pnlHeader);

            txtHeaderCaption = new TextBlock();
            pnlHeader.Children.Add(txtHeaderCaption);

            rdHeader1 = new RadioButton();
            rdHeader1.Checked += rdAll_Checked;
            pnlHeader.Children.Add(rdHeader1);

            rdHeader2 = new RadioButton();
            rdHeader2.Checked += rdAll_Checked;
            pnlHeader.Children.Add(rdHeader2);

            rdHeader3 = new RadioButton();
            rdHeader3.Checked += rdAll_Checked;
            pnlHeader.Children.Add(rdHeader3);

            lblStatus = new Label();
            pnlHeader.Children.Add(lblStatus);

            pnlFooter = new DockPanel { LastChildFill = false };
            Grid.SetRow(pnlFooter, 5);
            SummaryGrid.Children.Add(pnlFooter);

            IsexpendShow = new TextBlock();
            Hyperlink lnkShowHide = new Hyperlink(new InlineUIContainer(IsexpendShow));
            lnkShowHide.Click += SHbtn_Click;
            TextBlock txtShowHide = new TextBlock(lnkShowHide);
            pnlFooter.Children.Add(txtShowHide);

            txtPageInfo = new TextBlock();
            pnlFooter.Children.Add(txtPageInfo);

            btnFirst = new Button();
            btnFirst.Click += btnFirst_Click;
            pnlFooter.Children.Add(btnFirst);

            btnPrev = new Button();
            btnPrev.Click += btnPrev_Click;
            pnlFooter.Children.Add(btnPrev);

            txtNav = new TextBox();
            txtNav.TextChanged += txtNav_TextChanged;
            txtNav.KeyDown += txtNav_KeyDown;
            pnlFooter.Children.Add(txtNav);

            lblPageCount = new Label();
            pnlFooter.Children.Add(lblPageCount);

            btnNext = new Button();
            btnNext.Click += btnNext_Click;
            pnlFooter.Children.Add(btnNext);

            btnLast = new Button();
            btnLast.Click += btnLast_Click;
            pnlFooter.Children.Add(btnLast);
        }
        #endregion

        #region variable
        #region Advance Decline
        /// <summary>
        /// Setting Handled to the validator's result drops the typed text when ValidationTextBox
        /// rejects it. For the ADS and NetChng intervals it passes false and a minimum of 30. Every
        /// other interval gets true and a minimum of 0.
        /// </summary>
        private void txtNumOne_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            float minPercent = 0;

            // A run condition must be selected, since the cast result is read for Interval
            // straight away.
            ConditionItem aSelectedCondition = (ConditionItem)cmbRunCondition.SelectedItem;

            if (aSelectedCondition.Interval == "ADS" || aSelectedCondition.Interval == "NetChng")
            {
                minPercent = 30;
                e.Handled = ValidationTextBox(sender, e.Text, 2, false, true, minPercent);
            }
            else
            {
                e.Handled = ValidationTextBox(sender, e.Text, 2, true, true, minPercent);
            }
        }

        /// <summary>
        /// A true result from ValidationKeyDown swallows the key before the text box sees it.
        /// </summary>
        private void txtNumOne_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = ValidationKeyDown(sender, e, true);
        }

        /// <summary>
        /// Mirrors txtNumOne_PreviewTextInput, so any change to the limits should be made in both
        /// handlers.
        /// </summary>
        private void txtNumTwo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            float minPercent = 0;
            ConditionItem aSelectedCondition = (ConditionItem)cmbRunCondition.SelectedItem;

            if (aSelectedCondition.Interval == "ADS" || aSelectedCondition.Interval == "NetChng")
            {
                minPercent = 30;
                e.Handled = ValidationTextBox(sender, e.Text, 2, false, true, minPercent);
            }
            else
            {
                e.Handled = ValidationTextBox(sender, e.Text, 2, true, true, minPercent);
            }
        }

        /// <summary>
        /// Same key filtering as the first number box.
        /// </summary>
        private void txtNumTwo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = ValidationKeyDown(sender, e, true);
        }

        /// <summary>
        /// Also handles Checked for rdHeader1 to rdHeader3, but it reads only rdAll.IsChecked. The
        /// null checks let it run before the filter controls exist.
        /// </summary>
        private void rdAll_Checked(object sender, RoutedEventArgs e)
        {
            if (rdAll.IsChecked == true)
            {
                if (txtNumTwo != null)
                {
                    cmbOptions.IsEnabled = false;
                    txtNumOne.IsEnabled = false;

                    txtAnd.Visibility = Visibility.Hidden;
                    txtNumTwo.Visibility = Visibility.Hidden;
                }
            }
            // Runs whether or not All is checked. With "In Between" selected it shows the second
            // box and "and" again, leaving txtNumTwo's enabled state unchanged.
            if (cmbOptions != null)
            {
                if (cmbOptions.Text == "In Between")
                {
                    txtNumTwo.Visibility = Visibility.Visible;
                    txtAnd.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Enables the comparison and first box, then resets the second box to hidden and disabled.
        /// It reopens the second box only when the comparison text matches the "In Between" item's
        /// content.
        /// </summary>
        private void rdByPercent_Checked(object sender, RoutedEventArgs e)
        {
            if (rdByPercent.IsChecked == true)
            {
                cmbOptions.IsEnabled = true;
                txtNumOne.Visibility = Visibility.Visible;
                txtNumOne.IsEnabled = true;

                txtNumTwo.Visibility = Visibility.Hidden;
                txtNumTwo.IsEnabled = false;
                txtAnd.Visibility = Visibility.Hidden;
                if (cmbOptions.SelectedValue != null)
                {
                    if (cmbOptions.Text == "In Between")
                    {
                        txtNumTwo.Visibility = Visibility.Visible;
                        txtNumTwo.IsEnabled = true;
                        txtAnd.Visibility = Visibility.Visible;
                    }
                }

            }
        }

        /// <summary>
        /// Greater-than-or-equal needs a single bound, so the second box and "and" are hidden.
        /// IsEnabled is left as it was.
        /// </summary>
        private void rbGrThnEq_Selected(object sender, RoutedEventArgs e)
        {
            if (txtNumTwo != null)
            {
                txtNumTwo.Visibility = Visibility.Hidden;
                txtAnd.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The range comparison needs both bounds, so the second box is shown and enabled.
        /// </summary>
        private void rbInBet_Selected(object sender, RoutedEventArgs e)
        {
            if (txtNumTwo != null)
            {
                txtNumTwo.Visibility = Visibility.Visible;
                txtNumTwo.IsEnabled = true;
                txtAnd.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Single-bound comparison, handled the same as greater-than-or-equal.
        /// </summary>
        private void rbLsThnEq_Selected(object sender, RoutedEventArgs e)
        {
            if (txtNumTwo != null)
            {
                txtNumTwo.Visibility = Visibility.Hidden;
                txtAnd.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Toggles the summary row between 25 pixels and 0. Any text other than "Show", including
        /// the empty initial text, takes the hide branch. So the first click collapses the row and
        /// sets the link to "Show".
        /// </summary>
        private void SHbtn_Click(object sender, RoutedEventArgs e)
        {
            if (IsexpendShow.Text == "Show")
            {
                SummaryGrid.RowDefinitions[4].Height = new GridLength(25);
                IsexpendShow.Text = "Hide";

            }
            else
            {
                SummaryGrid.RowDefinitions[4].Height = new GridLength(0);
                IsexpendShow.Text = "Show";


            }
        }

        #endregion

        #region
        /// <summary>
        /// Opens the heat map with a fixed source label.
        /// </summary>
        private void mnuViewInHeatMap_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ShowHeatMap(true, "<source>");
        }

        /// <summary>
        /// Acts only on a left-button release whose original source is a Button inside a column
        /// area of the advanced view. It passes the hit info's Visibility value to FilterData.
        /// </summary>
        private void grdAdvanceView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            TableViewHitInfo hitInfo = grdAdvanceView.CalcHitInfo(e.OriginalSource as DependencyObject);

            if (grdAdvanceView.VisibleRowCount < 0)
                return;

            if (e.ChangedButton == MouseButton.Left)
            {
                if (e.OriginalSource is Button)
                {

                    if (hitInfo.InColumn)
                    {
                        FilterData(hitInfo.Visibility);
                    }
                }
            }

        }
        /// <summary>
        /// Applies the given visibility to the header radio-button strip. Exceptions are logged,
        /// not rethrown.
        /// </summary>
        private void FilterData(Visibility visible)
        {

            try
            {
                pnlHeader.Visibility = visible;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Builds a minimal watch item from the currently selected exchange and the row's scrip
        /// code. Other properties keep MarketWatchItem's defaults.
        /// </summary>
        private MarketWatchItem GetMarketWatchItem(MarketSummaryData summaryData)
        {
            MarketWatchItem watchItem = new MarketWatchItem();
            watchItem.Exchange = selectedExchange;
            watchItem.ScripCode = summaryData.ScripCode;
            return watchItem;
        }
        #endregion
        #endregion  

        #region New UI Header logic 
        /// <summary>
        /// Refilling on every open keeps the hour list in step with the current exchange time.
        /// Errors are logged so the drop-down still opens.
        /// </summary>
        void cmbHourInterval_DropDownOpened(object sender, EventArgs e)
        {
            try
            {

                TimeInterval();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }


        /// <summary>
        /// Rebuilds lstHourlyTimeFrame from the exchange clock. The 15:15–15:30 frame is always added
        /// first, so the list is never empty. On a matching NSE special day or MCX day, the method
        /// returns right after that first entry and leaves the selection unchanged.
        /// </summary>
        private void TimeInterval()
        {
            try
            {
                TimeComparer timeCheck = new TimeComparer();
                lstHourlyTimeFrame.Clear();
                // The current exchange hour sets the latest hourly frame, before capping.
                int endTime = Constants.ExchangeTime.Hour;

                string time = string.Empty;
                string timefrom = string.Empty;
                time = "15:30";
                timefrom = "15:15";

                lstHourlyTimeFrame.Add(new TimeFrame { TimeFrom = timefrom, TimeTo = time });
                // Formatting to HH:mm and parsing back keeps only the time of day, on today's
                // date, for the special-day checks.
                timeCheck.CurrentTime = Convert.ToDateTime(Constants.ExchangeTime.ToString("HH:mm"));
                if (Utility.GetSpecialDays(Utility.ConvertToInternalExchange(Constants.ExCode.NseCash)).Count(timeCheck.SpecialTimeCheck) > 0) { return; }
                if (Utility.GetSpecialDays(Utility.ConvertToInternalExchange(Constants.ExCode.MCX)).Count(timeCheck.NormalTimeCheck) > 0) { return; }

                // Caps endTime at 15 once the hour is past 15 or 15:30 has elapsed. At 16:05 the
                // hour is 16, so endTime becomes 15.
                if (endTime > 15 || UTCDateTime.IsTimeElapsed("15:30", timeCheck.CurrentTime))
                {

                    endTime = 15;
                }

                // Counts down to 10, writing hours without leading zeros. At 12:40 it adds
                // 11:00–12:00, 10:00–11:00 and 9:00–10:00. With endTime 15 it adds six frames,
                // ending at 9:00–10:00. Before 10:00 the loop never runs.
                for (int i = endTime; i >= 10; i--)
                {
                    time = i + ":00";
                    timefrom = (i - 1) + ":00";
                    lstHourlyTimeFrame.Add(new TimeFrame { TimeFrom = timefrom, TimeTo = time });
                }
                // Selects the 15:15–15:30 frame, which is always at index 0.
                cmbHourInterval.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handles the change of time interval, showing the hour selector only for "Hours".
        /// </summary>
        private void cmbTimeInterval_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection, as while items are being reset, is ignored.
                if (cmbTimeInterval.SelectedItem == null)
                {

                    return;
                }
                // Compares the item's ToString() text, so the hours entry must render exactly as
                // "Hours".
                if (cmbTimeInterval.SelectedItem.ToString() == "Hours")
                {
                    lblHourInt.Visibility = Visibility.Visible;
                    TimeInterval();
                }
                else
                {
                    lblHourInt.Visibility = Visibility.Collapsed;
                }




            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ex.ToString());
            }

        }
        #endregion



       

    }
}
