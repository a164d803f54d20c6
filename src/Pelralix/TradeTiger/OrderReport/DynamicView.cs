/*
 * Turns report-menu selections into request events and keeps the shared DynamicRpt model's
 * visibility, captions, font and scroll-button state in step with DynamicReportSettings. A single
 * instance, reached through Refference, exposes three commands. OpenRpt maps a report key to a
 * request key and a caption and raises OnDynamicReqsend. The two button commands page a
 * ScrollViewer up or down and toggle the left and right buttons. UpdateVisibility copies the
 * settings flags, colours and font onto DynamicRpt.Refference, then re-sets the SelectedText
 * attached property on the last DynamicReportOption seen, whose change callback works out the
 * right button again. Settings and model are both static singletons, so every call acts on one
 * shared state.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public class DynamicView
    {
        /// <summary>
        /// Subscribers receive the request key first and then a caption that groups the reports:
        /// "Summary / MTM PnL", "Bridge PnL" or "Trade Book".
        /// </summary>
        public delegate void OnDynamicReqHandler(string req, string exc);
        public delegate void OnDynamicShowTittleHandler(bool bValue);
        /// <summary>
        /// Backing delegates for the two custom events. The add and remove accessors combine and
        /// remove handlers explicitly, and the field stays null while there are no subscribers.
        /// </summary>
        private OnDynamicReqHandler m_eDynamicReq;
        private OnDynamicShowTittleHandler m_eDynamicShowTittle;
        /// <summary>
        /// The private constructor together with the static field below allows exactly one
        /// instance, which callers reach through Refference.
        /// </summary>
        private DynamicView()
        {
        }
        static DynamicView m_DynamicView = new DynamicView();
        public event OnDynamicReqHandler OnDynamicReqsend
        {
            add { m_eDynamicReq = (OnDynamicReqHandler)Delegate.Combine(m_eDynamicReq, value); }
            remove { m_eDynamicReq = (OnDynamicReqHandler)Delegate.Remove(m_eDynamicReq, value); }
        }
        public event OnDynamicShowTittleHandler OnDynamicShowTittle
        {
            add { m_eDynamicShowTittle = (OnDynamicShowTittleHandler)Delegate.Combine(m_eDynamicShowTittle, value); }
            remove { m_eDynamicShowTittle = (OnDynamicShowTittleHandler)Delegate.Remove(m_eDynamicShowTittle, value); }
        }
        public static DynamicView Refference { get { return m_DynamicView; } }
        /// <summary>
        /// Exposes the DynamicRpt singleton, the same object that UpdateReport and the scroll
        /// handlers write to, so bindings on it see those changes.
        /// </summary>
        public DynamicRpt objDynamicRep { get { return DynamicRpt.Refference; } }
        /// <summary>
        /// This only stores the flag. The title event is raised from OpenReportCommandFun, not from
        /// this setter.
        /// </summary>
        private bool m_showTittle;
        public bool ShowTittle
        {
            get { return m_showTittle; }
            set { m_showTittle = value; }
        }
        /// <summary>
        /// Matches the parameter's text against fixed report keys. For example, "FnO_MTM" yields
        /// "FnoMtmReq" and "Summary / MTM PnL", and OnDynamicReqsend is then raised with both if it
        /// has subscribers. param.ToString() runs before any branch, so a null parameter throws
        /// before the switch is reached.
        /// </summary>
        private void OpenReportCommandFun(object param)
        {
            string sReq = string.Empty;
            string sExc = string.Empty;
            switch (param.ToString())
            {
                case "Cash_Summary":
                    sReq = "CashSummaryReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "FnO_Summary":
                    sReq = "FnoSummaryReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Comm_Summary":
                    sReq = "CommSummaryReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Currency_Summary":
                    sReq = "CurrSummaryReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Cash_BridgePL":
                    sReq = "CashBridgePLReq";
                    sExc = "Bridge PnL";
                    break;
                case "FnO_BridgePL":
                    sReq = "FnoBridgePLReq";
                    sExc = "Bridge PnL";
                    break;
                case "Comm_BridgePL":
                    sReq = "CommBridgePLReq";
                    sExc = "Bridge PnL";
                    break;
                case "Currency_BridgePL":
                    sReq = "CurrBridgePLReq";
                    sExc = "Bridge PnL";
                    break;
                case "Cash_MTM":
                    sReq = "CashMtmReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "FnO_MTM":
                    sReq = "FnoMtmReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Comm_MTM":
                    sReq = "CommMtmReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Currency_MTM":
                    sReq = "CurrMtmReq";
                    sExc = "Summary / MTM PnL";
                    break;
                case "Cash_TradeBook":
                    sReq = "CashTrdBookReq";
                    sExc = "Trade Book";
                    break;
                case "FnO_TradeBook":
                    sReq = "FnoTrdBookReq";
                    sExc = "Trade Book";
                    break;
                case "Comm_TradeBook":
                    sReq = "CommTrdBookReq";
                    sExc = "Trade Book";
                    break;
                case "Currency_TradeBook":
                    sReq = "CurrTrdBookReq";
                    break;
                // Any text that matches no report key is treated as a title-visibility value. The
                // parameter must then be a boxed bool, or the cast throws, and OnDynamicShowTittle
                // is raised with it. The request event below still fires, with both strings empty.
                default:
                    if (param == null || param == (object)string.Empty)
                        m_eDynamicShowTittle(false);
                    else
                        m_eDynamicShowTittle((bool)param);
                    break;
            }

            // This runs after every branch, so a title toggle also produces a request event with
            // two empty strings. Subscribers have to tolerate that.
            if (m_eDynamicReq != null)
                m_eDynamicReq(sReq, sExc);
        }
        /// <summary>
        /// Always returns true, so all three commands are permanently enabled.
        /// </summary>
        private bool CanOpenReport()
        {
            return true;
        }
        #region Report
        /// <summary>
        /// Refreshes the model in a fixed order. First come visibility, captions and font, then the
        /// up and down colours, then the neutral colour, which is recalculated only after both
        /// brushes are assigned. Last, SelectedText is re-set so that the right button is checked
        /// again. Any exception is reported through GeneralEvents and not rethrown.
        /// </summary>
        public void UpdateVisibility()
        {
            try
            {
                UpdateReport();
                DynamicRpt.Refference.DynamicUpColorBrush = DynamicReportSettings.Reference.DynamicUpColorBrush;
                DynamicRpt.Refference.DynamicDownColorBrush = DynamicReportSettings.Reference.DynamicDownColorBrush;
                DynamicRpt.Refference.UpdateNeutralColorBrush();
                // A dependency property raises its change callback only when the value actually
                // changes, so setting "Segoe UI" a second time does not run OnSelectedTextChanged
                // again. m_ReportSet stays null until that callback has run once; in that case
                // this call throws, and the catch below reports it.
                SetSelectedText(m_ReportSet, "Segoe UI");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(this, string.Format("DynamicView::UpdateVisibility, {0}, stackstrace : {1}", ex.Message, ex.StackTrace));
            }
        }
        /// <summary>
        /// Maps each bool setting onto the matching DynamicRpt property. For example, CashBPl true
        /// gives Cashbpl = Visible, and false gives Collapsed, which also removes the element from
        /// layout.
        /// </summary>
        private static void UpdateReport()
        {
            if (DynamicReportSettings.Reference.CashLmt)
                DynamicRpt.Refference.CashLmt = Visibility.Visible;
            else
                DynamicRpt.Refference.CashLmt = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CommLmt)
                DynamicRpt.Refference.CommLmt = Visibility.Visible;
            else
                DynamicRpt.Refference.CommLmt = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CurrLmt)
                DynamicRpt.Refference.CurrLmt = Visibility.Visible;
            else
                DynamicRpt.Refference.CurrLmt = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CashBPl)
                DynamicRpt.Refference.Cashbpl = Visibility.Visible;
            else
                DynamicRpt.Refference.Cashbpl = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.FnoBpl)
                DynamicRpt.Refference.Fnobpl = Visibility.Visible;
            else
                DynamicRpt.Refference.Fnobpl = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CommBpl)
                DynamicRpt.Refference.Commbpl = Visibility.Visible;
            else
                DynamicRpt.Refference.Commbpl = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CurrBpl)
                DynamicRpt.Refference.Currbpl = Visibility.Visible;
            else
                DynamicRpt.Refference.Currbpl = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CashMtm)
                DynamicRpt.Refference.MtmCash = Visibility.Visible;
            else
                DynamicRpt.Refference.MtmCash = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.FnoMtm)
                DynamicRpt.Refference.MtmFno = Visibility.Visible;
            else
                DynamicRpt.Refference.MtmFno = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CommMtm)
                DynamicRpt.Refference.MtmComm = Visibility.Visible;
            else
                DynamicRpt.Refference.MtmComm = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CurrMtm)
                DynamicRpt.Refference.MtmCurr = Visibility.Visible;
            else
                DynamicRpt.Refference.MtmCurr = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CashOps)
                DynamicRpt.Refference.TBCash = Visibility.Visible;
            else
                DynamicRpt.Refference.TBCash = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.FnoOps)
                DynamicRpt.Refference.TBFO = Visibility.Visible;
            else
                DynamicRpt.Refference.TBFO = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CommOps)
                DynamicRpt.Refference.TBComm = Visibility.Visible;
            else
                DynamicRpt.Refference.TBComm = Visibility.Collapsed;
            if (DynamicReportSettings.Reference.CurrOps)
                DynamicRpt.Refference.TBCurr = Visibility.Visible;
            else
                DynamicRpt.Refference.TBCurr = Visibility.Collapsed;

            // Only the four summary entries are handled, and other report names are skipped. Each
            // sets its visibility and copies RptName into the caption, so CashText becomes
            // "Cash_Summary". If a name appears twice, the later entry wins.
            foreach (DynamicReport report in DynamicReportSettings.Reference.dynamicItems)
            {
                switch (report.RptName)
                {
                    case "Cash_Summary":
                        {
                            if (report.IsVisible)
                                DynamicRpt.Refference.CashVisible = Visibility.Visible;
                            else
                                DynamicRpt.Refference.CashVisible = Visibility.Collapsed;
                            DynamicRpt.Refference.CashText = report.RptName;
                        }
                        break;
                    case "FnO_Summary":
                        {
                            if (report.IsVisible)
                                DynamicRpt.Refference.FnoVisible = Visibility.Visible;
                            else
                                DynamicRpt.Refference.FnoVisible = Visibility.Collapsed;
                            DynamicRpt.Refference.FnoText = report.RptName;
                        }
                        break;
                    case "Comm_Summary":
                        {
                            if (report.IsVisible)
                                DynamicRpt.Refference.CommVisible = Visibility.Visible;
                            else
                                DynamicRpt.Refference.CommVisible = Visibility.Collapsed;
                            DynamicRpt.Refference.CommText = report.RptName;
                        }
                        break;
                    case "Currency_Summary":
                        {
                            if (report.IsVisible)
                                DynamicRpt.Refference.CurrVisible = Visibility.Visible;
                            else
                                DynamicRpt.Refference.CurrVisible = Visibility.Collapsed;
                            DynamicRpt.Refference.CurrText = report.RptName;
                        }
                        break;
                }
            }

            // The border and the right button are collapsed only when all four trade-book settings
            // are off. If any one of them is on, both are shown.
            if (!DynamicReportSettings.Reference.CashOps
                && !DynamicReportSettings.Reference.CommOps
                && !DynamicReportSettings.Reference.FnoOps
                && !DynamicReportSettings.Reference.CurrOps)
            {
                DynamicRpt.Refference.BorderVibility = Visibility.Collapsed;
                DynamicRpt.Refference.BtnRightVisibility = Visibility.Collapsed;
            }
            else
            {
                DynamicRpt.Refference.BorderVibility = Visibility.Visible;
                DynamicRpt.Refference.BtnRightVisibility = Visibility.Visible;
            }

            // Converts the System.Drawing font from the settings into WPF properties. The family
            // is carried over by name only, and the size is copied as the same number.
            DynamicRpt.Refference.FontFamily = new System.Windows.Media.FontFamily(DynamicReportSettings.Reference.DynamicTextFont.FontFamily.Name);
            // Bold takes precedence. A plain regular font gets Normal weight. Any other non-bold
            // style, such as italic only, leaves FontWeight at whatever value it had before.
            if (DynamicReportSettings.Reference.DynamicTextFont.Bold)
                DynamicRpt.Refference.FontWeight = System.Windows.FontWeights.Bold;
            else if (DynamicReportSettings.Reference.DynamicTextFont.Style == System.Drawing.FontStyle.Regular)
                DynamicRpt.Refference.FontWeight = System.Windows.FontWeights.Normal;
            if (DynamicReportSettings.Reference.DynamicTextFont.Italic)
                DynamicRpt.Refference.FontStyle = System.Windows.FontStyles.Italic;
            else
                DynamicRpt.Refference.FontStyle = System.Windows.FontStyles.Normal;
            DynamicRpt.Refference.FontSize = DynamicReportSettings.Reference.DynamicTextFont.Size;
        }
        /// <summary>
        /// Accessors for the Scroll attached int property registered below, which defaults to 0.
        /// </summary>
        public static int GetScroll(DependencyObject obj)
        { return (int)obj.GetValue(ScrollProperty); }

        public static void SetScroll(DependencyObject obj, int value)
        { obj.SetValue(ScrollProperty, value); }

        // Using a DependencyProperty as the backing store for Scroll.
        public static readonly DependencyProperty ScrollProperty =
            DependencyProperty.RegisterAttached("Scroll", typeof(int), typeof(DynamicView), new PropertyMetadata(0));

        /// <summary>
        /// Only the change notification of this attached string property is used, not its value.
        /// The callback records the owning DynamicReportOption and re-evaluates the right button.
        /// </summary>
        public static readonly DependencyProperty SelectedTextProperty =
            DependencyProperty.RegisterAttached("SelectedText", typeof(string), typeof(DynamicView), new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedTextChanged)));
        /// <summary>
        /// Moves the ScrollViewer passed as the parameter up by 5 units per invocation and shows
        /// the right button. When the offset is already 0, it hides the left button instead. The
        /// parameter must be a ScrollViewer, or the cast throws. The work is queued on the viewer's
        /// dispatcher at Normal priority, so it runs after the current input handling.
        /// </summary>
        void ButtonLeftVisibilityCommandFun(object param)
        {
            ScrollViewer scrollViewer = (ScrollViewer)param;
            if (scrollViewer.VerticalOffset != 0d)
                ((ScrollViewer)param).Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        // The offset is read again inside the queued callback, so two quickly
                        // queued clicks each move another 5 units. From 12, for example, the
                        // offset goes to 7 and then to 2.
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 5);
                        DynamicRpt.Refference.BtnRightVisibility = Visibility.Visible;
                    }));
            else
                ((ScrollViewer)param).Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        DynamicRpt.Refference.BtnLeftVisibility = Visibility.Collapsed;
                    }));
        }

        /// <summary>
        /// Mirror of the left command. It scrolls down by 5 and shows the left button while
        /// VerticalOffset differs from ScrollableHeight. Once the two are exactly equal, it hides
        /// the right button.
        /// </summary>
        void ButtonRightVisibilityCommandFun(object param)
        {
            ScrollViewer scrollViewer = (ScrollViewer)param;
            if (scrollViewer.VerticalOffset != scrollViewer.ScrollableHeight)
                ((ScrollViewer)param).Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 5);
                        DynamicRpt.Refference.BtnLeftVisibility = Visibility.Visible;
                    }));
            else
                ((ScrollViewer)param).Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        DynamicRpt.Refference.BtnRightVisibility = Visibility.Collapsed;
                    }));
        }
        /// <summary>
        /// Holds the last object whose SelectedText changed, or null if that object was not a
        /// DynamicReportOption. UpdateVisibility re-sets SelectedText on it.
        /// </summary>
        private static DynamicReportOption m_ReportSet = null;
        /// <summary>
        /// Records the changed object and returns early if it is not a DynamicReportOption or its
        /// svReports is not assigned yet. Otherwise it queues showing the right button when the
        /// viewer is not at its bottom, and hiding it when it is.
        /// </summary>
        private static void OnSelectedTextChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            m_ReportSet = depObj as DynamicReportOption;
            if (m_ReportSet != null)
            {
                DynamicReportOption view = m_ReportSet;

                if (view.svReports == null)
                    return;

                if (view.svReports.VerticalOffset != view.svReports.ScrollableHeight)
                    view.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        (Action)(() => { DynamicRpt.Refference.BtnRightVisibility = Visibility.Visible; }));
                else
                    view.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        (Action)(() => { DynamicRpt.Refference.BtnRightVisibility = Visibility.Collapsed; }));
            }
        }
        /// <summary>
        /// Applies the same rule as OnSelectedTextChanged after a resize, because a resize changes
        /// ScrollableHeight. The sender must be a DynamicReportOption with svReports already set.
        /// </summary>
        private static void ReportSet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DynamicReportOption view = (DynamicReportOption)sender;
            if (view.svReports.VerticalOffset != view.svReports.ScrollableHeight)
                view.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => { DynamicRpt.Refference.BtnRightVisibility = Visibility.Visible; }));
            else
                view.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => { DynamicRpt.Refference.BtnRightVisibility = Visibility.Collapsed; }));
        }
        public static string GetSelectedText(DependencyObject obj)
        {
            return (string)obj.GetValue(SelectedTextProperty);
        }

        public static void SetSelectedText(DependencyObject obj, string value)
        {
            obj.SetValue(SelectedTextProperty, value);
        }
        /// <summary>
        /// Each read of these properties builds a new RelayCommand, so a binding that reads the
        /// property twice receives two different instances.
        /// </summary>
        public ICommand OpenRpt { get { return new RelayCommand(param => this.OpenReportCommandFun(param), () => this.CanOpenReport()); } }
        public RelayCommand ButtonLeftVisibility { get { return new RelayCommand(ButtonLeftVisibilityCommandFun, () => this.CanOpenReport()); } }
        public RelayCommand ButtonRightVisibility { get { return new RelayCommand(ButtonRightVisibilityCommandFun, () => this.CanOpenReport()); } }
        #endregion
    }
}
