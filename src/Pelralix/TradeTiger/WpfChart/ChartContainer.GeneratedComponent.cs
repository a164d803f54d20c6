/*
 * Builds the chart control's whole visual tree in code rather than markup, and wires its input
 * events to the control's handler methods. The upper row holds a left canvas, a center column (top
 * panel, a mouse-driven grid over a canvas, an x-axis canvas) and a right canvas with a log-scale
 * button. Below it sits a status and progress strip and a toolbar whose menu is filled by
 * BuildBottomMenu. Every submenu comes from CreateSubMenu and every leaf item from CreateMenuItem,
 * and each one is added to its parent as it is made. The fields stay null until
 * InitializeComponent runs, so it must be called before any of them is read.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart {
    
    public partial class ChartContainer : System.Windows.Controls.UserControl {

        /// <summary>
        /// Layout fields, filled only by InitializeComponent; each line element is the first child
        /// of the canvas that holds it, and btnLogScale comes before lnCnvsRight in cnvsRight.
        /// </summary>
        internal StackPanel spMain;
        internal Canvas cnvsLeft;
        internal System.Windows.Shapes.Line lnCnvsLeft;
        internal StackPanel spCenterMain;
        internal StackPanel cnvsTop;
        internal StackPanel spCenter;
        internal Grid grdCenter;
        internal Canvas cnvsCenter;
        internal Canvas cnvsXAxis;
        internal System.Windows.Shapes.Line lnCnvsXAxis;
        internal Canvas cnvsRight;
        internal Button btnLogScale;
        internal System.Windows.Shapes.Line lnCnvsRight;
        internal Grid grdBottomPanel;
        internal StackPanel spBottom;
        internal StackPanel spStatus;
        internal TextBlock txtStatus;
        internal StackPanel spProgress;
        internal ProgressBar pbProgress;
        internal TextBlock txtProgress;
        internal ToolBar tbBottom;

        /// <summary>
        /// Candlestick pattern items are made without a Click handler; the only input handler on
        /// this branch is PreviewMouseDown on miCandleStickPatterns.
        /// </summary>
        internal MenuItem miCandleStickPatterns;
        internal MenuItem miBullishPatterns;
        internal MenuItem miSbBullishEngulf;
        internal MenuItem miSbBullishPiercingLine;
        internal MenuItem miSbBullish3InsideUp;
        internal MenuItem miSbBullish3OutsideUp;
        internal MenuItem miSbBullishHarami;
        internal MenuItem miSbBullishThreeWhiteSoldiers;
        internal MenuItem miSbBullishAbandonedBaby;
        internal MenuItem miSbBullishGapUp;
        internal MenuItem miSbBullishDragonflyDoji;
        internal MenuItem miSbBullishGravestoneDoji;
        internal MenuItem miSbBullishMorningDojiStar;
        internal MenuItem miSbBullishMorningStar;
        internal MenuItem miSbBullishHammer;
        internal MenuItem miBearishPatterns;
        internal MenuItem miSbBearishEngulf;
        internal MenuItem miSbBearishDarkCloudCover;
        internal MenuItem miSbBearish3InsideUp;
        internal MenuItem miSbBearish3OutsideUp;
        internal MenuItem miSbBearishHarami;
        internal MenuItem miSbBearishThreeBlackCrows;
        internal MenuItem miSbBearishAbandonedBaby;
        internal MenuItem miSbBearishGapDown;
        internal MenuItem miSbBearishDragonflyDoji;
        internal MenuItem miSbBearishGravestoneDoji;
        internal MenuItem miSbBearishEveningDojiStar;
        internal MenuItem miSbBearishEveningStar;
        internal MenuItem miSbBearishHangingMan;

        /// <summary>
        /// All twelve study items share one AddStudyFromToolBar delegate, so that handler has to
        /// tell them apart by sender.
        /// </summary>
        internal MenuItem miStudies;
        internal MenuItem miStudy1;
        internal MenuItem miStudy2;
        internal MenuItem miStudy3;
        internal MenuItem miStudy4;
        internal MenuItem miStudy5;
        internal MenuItem miStudy6;
        internal MenuItem miStudy7;
        internal MenuItem miStudy8;
        internal MenuItem miStudy9;
        internal MenuItem miStudy10;
        internal MenuItem miStudy11;
        internal MenuItem miStudy12;

        /// <summary>
        /// The eight tool items likewise share a single AddToolFromToolBar delegate.
        /// </summary>
        internal MenuItem miTools;
        internal MenuItem miTool1;
        internal MenuItem miTool2;
        internal MenuItem miTool3;
        internal MenuItem miTool4;
        internal MenuItem miTool5;
        internal MenuItem miTool6;
        internal MenuItem miTool7;
        internal MenuItem miTool8;

        /// <summary>
        /// Intraday interval items live in the miIntradayIntervals submenu and share
        /// miSbIntradayIntervals_Click; the daily interval items sit directly under miPeriod and
        /// share miDailyIntervals_Click.
        /// </summary>
        internal MenuItem miPeriod;
        internal MenuItem mnuIntraday;
        internal MenuItem mnuFiveDay;
        internal MenuItem mnuCustomInterval;
        internal MenuItem miIntradayIntervals;
        internal MenuItem miSbIntradayIntervals0;
        internal MenuItem miSbIntradayIntervals1;
        internal MenuItem miSbIntradayIntervals3;
        internal MenuItem miSbIntradayIntervals5;
        internal MenuItem miSbIntradayIntervals10;
        internal MenuItem miSbIntradayIntervals15;
        internal MenuItem miSbIntradayIntervals30;
        internal MenuItem miSbIntradayIntervals60;
        internal MenuItem miDailyInterval1;
        internal MenuItem miDailyInterval2;
        internal MenuItem miDailyInterval3;
        internal MenuItem miDailyInterval4;
        internal MenuItem miDailyInterval5;
        internal MenuItem miDailyInterval6;

        /// <summary>
        /// Each chart type item has its own Click handler, unlike the shared study, tool and
        /// interval handlers.
        /// </summary>
        internal MenuItem miChartType;
        internal MenuItem mnuLine;
        internal MenuItem mnuPolyLine;
        internal MenuItem mnuBar;
        internal MenuItem mnuJapaneseCandle;

        /// <summary>
        /// These two items belong to a display submenu that is held only in a local variable inside
        /// BuildBottomMenu, so the submenu itself has no field.
        /// </summary>
        internal MenuItem mnuCrossHair;
        internal MenuItem mnuTrackerBall;

        /// <summary>
        /// The zoom submenu that parents these four items also has no field; each item still raises
        /// Click, even though the handler names end in MouseUp.
        /// </summary>
        internal MenuItem mnuZoomIn;
        internal MenuItem mnuZoomOut;
        internal MenuItem mnuZoomBox;
        internal MenuItem mnuReset;

        /// <summary>
        /// An Image has no Click event, so the zoom toolbar entry is driven by MouseUp instead.
        /// </summary>
        internal Image btnZoom;

        /// <summary>
        /// Builds children before adding them to their parents, and nests spMain and grdBottomPanel
        /// in a plain vertical StackPanel. PreviewKeyDown is attached to the control itself so keys
        /// tunnel to it before any child sees them. Mouse down, move and up on grdCenter form the
        /// only pointer handling for the plot area, and the x-axis canvas receives the wheel.
        /// BuildBottomMenu runs after the Menu is placed in tbBottom, and the zoom image is added
        /// after the menu so it appears to its right. Assigning Content last replaces whatever the
        /// control showed before.
        /// </summary>
        public void InitializeComponent() {
            PreviewKeyDown += ChartContainer_PreviewKeyDown;

            spMain = new StackPanel { Orientation = Orientation.Horizontal };

            cnvsLeft = new Canvas();
            lnCnvsLeft = new System.Windows.Shapes.Line();
            cnvsLeft.Children.Add(lnCnvsLeft);
            spMain.Children.Add(cnvsLeft);

            spCenterMain = new StackPanel();
            cnvsTop = new StackPanel();
            spCenterMain.Children.Add(cnvsTop);

            spCenter = new StackPanel();
            grdCenter = new Grid();
            grdCenter.MouseDown += grdCenter_MouseDown;
            grdCenter.MouseMove += grdCenter_MouseMove;
            grdCenter.MouseUp += grdCenter_MouseUp;
            grdCenter.SizeChanged += grdCenter_SizeChanged;
            spCenter.Children.Add(grdCenter);
            cnvsCenter = new Canvas();
            spCenter.Children.Add(cnvsCenter);
            spCenterMain.Children.Add(spCenter);

            cnvsXAxis = new Canvas();
            cnvsXAxis.SizeChanged += cnvsXAxis_SizeChanged;
            cnvsXAxis.MouseWheel += cnvsXAxis_MouseWheel;
            lnCnvsXAxis = new System.Windows.Shapes.Line();
            cnvsXAxis.Children.Add(lnCnvsXAxis);
            spCenterMain.Children.Add(cnvsXAxis);
            spMain.Children.Add(spCenterMain);

            cnvsRight = new Canvas();
            btnLogScale = new Button();
            btnLogScale.Click += btnLogScale_Click;
            cnvsRight.Children.Add(btnLogScale);
            lnCnvsRight = new System.Windows.Shapes.Line();
            cnvsRight.Children.Add(lnCnvsRight);
            spMain.Children.Add(cnvsRight);

            grdBottomPanel = new Grid();
            grdBottomPanel.MouseEnter += BottomPanel_MouseEnter;
            grdBottomPanel.MouseLeave += BottomPanel_MouseLeave;

            spBottom = new StackPanel { Orientation = Orientation.Horizontal };
            spStatus = new StackPanel();
            txtStatus = new TextBlock();
            spStatus.Children.Add(txtStatus);
            spBottom.Children.Add(spStatus);

            spProgress = new StackPanel();
            pbProgress = new ProgressBar();
            spProgress.Children.Add(pbProgress);
            txtProgress = new TextBlock();
            spProgress.Children.Add(txtProgress);
            spBottom.Children.Add(spProgress);

            tbBottom = new ToolBar();
            Menu bottomMenu = new Menu();
            tbBottom.Items.Add(bottomMenu);
            BuildBottomMenu(bottomMenu);

            btnZoom = new Image();
            btnZoom.MouseUp += btnZoom_Click;
            tbBottom.Items.Add(btnZoom);
            spBottom.Children.Add(tbBottom);

            grdBottomPanel.Children.Add(spBottom);

            StackPanel root = new StackPanel();
            root.Children.Add(spMain);
            root.Children.Add(grdBottomPanel);
            Content = root;
        }

        /// <summary>
        /// Item order in each menu follows the order of these calls, because each helper appends to
        /// its parent's Items. No Header, icon or check state is set here.
        /// </summary>
        private void BuildBottomMenu(Menu bottomMenu) {
            miCandleStickPatterns = CreateSubMenu(bottomMenu);
            // PreviewMouseDown is a tunneling event, so this handler runs before the menu item's
            // own mouse handling.
            miCandleStickPatterns.PreviewMouseDown += miCandleStickPatterns_PreviewMouseDown;

            // The bullish and bearish groups are nested submenus, and they get the same open and
            // close handlers as the top-level ones.
            miBullishPatterns = CreateSubMenu(miCandleStickPatterns);
            // Passing null makes CreateMenuItem skip the Click subscription.
            miSbBullishEngulf = CreateMenuItem(miBullishPatterns, null);
            miSbBullishPiercingLine = CreateMenuItem(miBullishPatterns, null);
            miSbBullish3InsideUp = CreateMenuItem(miBullishPatterns, null);
            miSbBullish3OutsideUp = CreateMenuItem(miBullishPatterns, null);
            miSbBullishHarami = CreateMenuItem(miBullishPatterns, null);
            miSbBullishThreeWhiteSoldiers = CreateMenuItem(miBullishPatterns, null);
            miSbBullishAbandonedBaby = CreateMenuItem(miBullishPatterns, null);
            miSbBullishGapUp = CreateMenuItem(miBullishPatterns, null);
            miSbBullishDragonflyDoji = CreateMenuItem(miBullishPatterns, null);
            miSbBullishGravestoneDoji = CreateMenuItem(miBullishPatterns, null);
            miSbBullishMorningDojiStar = CreateMenuItem(miBullishPatterns, null);
            miSbBullishMorningStar = CreateMenuItem(miBullishPatterns, null);
            miSbBullishHammer = CreateMenuItem(miBullishPatterns, null);

            miBearishPatterns = CreateSubMenu(miCandleStickPatterns);
            miSbBearishEngulf = CreateMenuItem(miBearishPatterns, null);
            miSbBearishDarkCloudCover = CreateMenuItem(miBearishPatterns, null);
            miSbBearish3InsideUp = CreateMenuItem(miBearishPatterns, null);
            miSbBearish3OutsideUp = CreateMenuItem(miBearishPatterns, null);
            miSbBearishHarami = CreateMenuItem(miBearishPatterns, null);
            miSbBearishThreeBlackCrows = CreateMenuItem(miBearishPatterns, null);
            miSbBearishAbandonedBaby = CreateMenuItem(miBearishPatterns, null);
            miSbBearishGapDown = CreateMenuItem(miBearishPatterns, null);
            miSbBearishDragonflyDoji = CreateMenuItem(miBearishPatterns, null);
            miSbBearishGravestoneDoji = CreateMenuItem(miBearishPatterns, null);
            miSbBearishEveningDojiStar = CreateMenuItem(miBearishPatterns, null);
            miSbBearishEveningStar = CreateMenuItem(miBearishPatterns, null);
            miSbBearishHangingMan = CreateMenuItem(miBearishPatterns, null);

            miStudies = CreateSubMenu(bottomMenu);
            // One delegate instance is created and reused for every study item, rather than a new
            // one per item.
            RoutedEventHandler addStudy = AddStudyFromToolBar;
            miStudy1 = CreateMenuItem(miStudies, addStudy);
            miStudy2 = CreateMenuItem(miStudies, addStudy);
            miStudy3 = CreateMenuItem(miStudies, addStudy);
            miStudy4 = CreateMenuItem(miStudies, addStudy);
            miStudy5 = CreateMenuItem(miStudies, addStudy);
            miStudy6 = CreateMenuItem(miStudies, addStudy);
            miStudy7 = CreateMenuItem(miStudies, addStudy);
            miStudy8 = CreateMenuItem(miStudies, addStudy);
            miStudy9 = CreateMenuItem(miStudies, addStudy);
            miStudy10 = CreateMenuItem(miStudies, addStudy);
            miStudy11 = CreateMenuItem(miStudies, addStudy);
            miStudy12 = CreateMenuItem(miStudies, addStudy);

            miTools = CreateSubMenu(bottomMenu);
            RoutedEventHandler addTool = AddToolFromToolBar;
            miTool1 = CreateMenuItem(miTools, addTool);
            miTool2 = CreateMenuItem(miTools, addTool);
            miTool3 = CreateMenuItem(miTools, addTool);
            miTool4 = CreateMenuItem(miTools, addTool);
            miTool5 = CreateMenuItem(miTools, addTool);
            miTool6 = CreateMenuItem(miTools, addTool);
            miTool7 = CreateMenuItem(miTools, addTool);
            miTool8 = CreateMenuItem(miTools, addTool);

            // Within miPeriod, items appear in this order: three period items, then the intraday
            // submenu, then the six daily items.
            miPeriod = CreateSubMenu(bottomMenu);
            mnuIntraday = CreateMenuItem(miPeriod, mnuIntraday_Click);
            mnuFiveDay = CreateMenuItem(miPeriod, mnuFiveDay_Click);
            mnuCustomInterval = CreateMenuItem(miPeriod, mnuCustomInterval_Click);

            miIntradayIntervals = CreateSubMenu(miPeriod);
            RoutedEventHandler intradayInterval = miSbIntradayIntervals_Click;
            miSbIntradayIntervals0 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals1 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals3 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals5 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals10 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals15 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals30 = CreateMenuItem(miIntradayIntervals, intradayInterval);
            miSbIntradayIntervals60 = CreateMenuItem(miIntradayIntervals, intradayInterval);

            // Daily items are appended after the intraday submenu, so they show below it in the
            // same menu.
            RoutedEventHandler dailyInterval = miDailyIntervals_Click;
            miDailyInterval1 = CreateMenuItem(miPeriod, dailyInterval);
            miDailyInterval2 = CreateMenuItem(miPeriod, dailyInterval);
            miDailyInterval3 = CreateMenuItem(miPeriod, dailyInterval);
            miDailyInterval4 = CreateMenuItem(miPeriod, dailyInterval);
            miDailyInterval5 = CreateMenuItem(miPeriod, dailyInterval);
            miDailyInterval6 = CreateMenuItem(miPeriod, dailyInterval);

            miChartType = CreateSubMenu(bottomMenu);
            mnuLine = CreateMenuItem(miChartType, mnuLine_Click);
            mnuPolyLine = CreateMenuItem(miChartType, mnuPolyLine_Click);
            mnuBar = CreateMenuItem(miChartType, mnuBar_Click);
            mnuJapaneseCandle = CreateMenuItem(miChartType, mnuJapaneseCandle_Click);

            // The display and zoom submenus are top-level entries kept only as locals; reach them
            // through bottomMenu's items or their child fields.
            MenuItem miDisplay = CreateSubMenu(bottomMenu);
            mnuCrossHair = CreateMenuItem(miDisplay, mnuCrossHair_Click);
            mnuTrackerBall = CreateMenuItem(miDisplay, mnuTrackerBall_Click);

            MenuItem miZoom = CreateSubMenu(bottomMenu);
            mnuZoomIn = CreateMenuItem(miZoom, mnuZoomIn_MouseUp);
            mnuZoomOut = CreateMenuItem(miZoom, mnuZoomOut_MouseUp);
            mnuZoomBox = CreateMenuItem(miZoom, mnuZoomBox_MouseUp);
            mnuReset = CreateMenuItem(miZoom, mnuReset_MouseUp);
        }

        /// <summary>
        /// Every submenu, nested or not, gets the same SubmenuOpened and SubmenuClosed handlers. In
        /// WPF these events bubble, so opening a nested submenu can reach the handler again through
        /// its enclosing submenu unless the event is marked handled.
        /// </summary>
        private MenuItem CreateSubMenu(ItemsControl parent) {
            MenuItem item = new MenuItem();
            item.SubmenuOpened += BottomMenu_SubmenuOpened;
            item.SubmenuClosed += BottomMenu_SubmenuClosed;
            parent.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The null check is needed because adding a null handler to a routed event such as Click
        /// throws ArgumentNullException in WPF. With a null click, the item is added with no Click
        /// handler at all.
        /// </summary>
        private MenuItem CreateMenuItem(ItemsControl parent, RoutedEventHandler click) {
            MenuItem item = new MenuItem();
            if (click != null)
                item.Click += click;
            parent.Items.Add(item);
            return item;
        }
    }
}

#pragma warning restore 1591
