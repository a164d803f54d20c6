/*
 * Shows five exchange index tiles (NC, BC, MX, NX, RN) with their popup panels, fills them from
 * market data, and passes double-clicks and the always-on-top checkbox on to subscribers.
 * Construction runs in a fixed order: it merges the application theme, builds the XAML tree,
 * adjusts the popup layout, writes the captions and hooks the double-click handlers. Callers pass
 * an exchange code and a data object to one of the Set... methods, whose switch picks the tile and
 * popup pair to update; any code a method does not list is ignored. SetInitialIndexNameValueData
 * resets every display to zero placeholders and moves onto the dispatcher thread when needed.
 * Exceptions are logged through GeneralEvents rather than thrown to the caller.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    /// <summary>
    /// Interaction logic for IndicesControl.xaml
    /// </summary>
    public partial class IndicesControl : UserControl
    {
        /// <summary>
        /// Signature of the event raised when a tile is double-clicked; the args carry the window
        /// name, the index name and whether Ctrl was held.
        /// </summary>
        public delegate void OnMouseUpExchangeIndicesHandler(object sender, ExchangeIndicesEventArgs e);
        public delegate void On_ApplicationExitHandler();
        public delegate void On_ApplicationMinimizeHandler();
        /// <summary>
        /// Signature of the always-on-top event. chkAlwaysOnTop_Click passes false when the box is
        /// checked and true when it is not.
        /// </summary>
        public delegate void OnExchangeIndicesAlwaysOnTopHandler(bool isOwner);
        /// <summary>
        /// Used only as the sender when SetInitialIndexNameValueData logs a failure.
        /// </summary>
        public ExchIndices ExchangeIndices = new ExchIndices();
        public int TimeCounter = 0;

        /// <summary>
        /// Window names passed as the first argument of ExchangeIndicesEventArgs, one per tile, so
        /// subscribers can tell which tile was double-clicked.
        /// </summary>
        private const string NCWindowName = "NC";
        private const string BCWindowName = "BC";
        private const string MXWindowName = "MX";
        private const string NXWindowName = "NX";
        private const string RNWindowName = "RN";

        /// <summary>
        /// Caption texts written into tile headers and popup name blocks by the constructor. The
        /// GR, Gc and Sr captions label the three sub-tiles inside the RN popup.
        /// </summary>
        private const string NCIndexCaption = "NC Index";
        private const string BCIndexCaption = "BC Index";
        private const string MXIndexCaption = "MX Index";
        private const string NXIndexCaption = "NX Index";
        private const string RNIndexCaption = "RN Index";
        private const string GRIndexCaption = "GR Index";
        private const string GcIndexCaption = "Gc Index";
        private const string SrIndexCaption = "Sr Index";

        /// <summary>
        /// Assigned as Tag values on two MX popup elements in Alignment.
        /// </summary>
        private const string MXSubMinusText = "MX_SUB_MINUS";
        private const string MXGrid1Text = "MX_GRID1";

        public event OnMouseUpExchangeIndicesHandler OnMouseUpExchangeIndices;
        public event OnExchangeIndicesAlwaysOnTopHandler OnExchangeIndicesAlwaysOnTop;

        /// <summary>
        /// If any step throws, the remaining steps are skipped and the error is only logged, so the
        /// control can be left half set up, for example without its double-click handlers.
        /// </summary>
        public IndicesControl()
        {
            try
            {
                // Runs before InitializeComponent, so the application resources are already in
                // this control's merged dictionaries while the XAML tree is built.
                ApplyTheme(Application.Current.Resources);
                InitializeComponent();
                // Must follow InitializeComponent, because the named popup elements it changes are
                // only assigned once the XAML has loaded.
                Alignment();

                NCIndexControl.tbHeader.SetValue(TextBlock.TextProperty, NCIndexCaption);
                NCIndexControlpopUp.tbIndexName.SetValue(TextBlock.TextProperty, NCIndexCaption);
                // The ads label and the cAGR text are set to a space, not left empty, on the NC
                // popup; the BC popup clears only cAGR and the MX popup clears both.
                NCIndexControlpopUp.tbAdsLabel.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                NCIndexControlpopUp.cAGR.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                NCIndexControl.MouseDoubleClick += NCIndexControl_MouseDoubleClick;

                RNIndexControl.tbIndexName.SetValue(TextBlock.TextProperty, RNIndexCaption);
                // The RN popup holds three sub-tiles, currIndex1 to currIndex3, which
                // SetIndexNameValueData later fills by index name.
                RNIndexControlpopUp.currIndex1.tbIndexName.SetValue(TextBlock.TextProperty, GRIndexCaption);
                RNIndexControlpopUp.currIndex2.tbIndexName.SetValue(TextBlock.TextProperty, GcIndexCaption);
                RNIndexControlpopUp.currIndex3.tbIndexName.SetValue(TextBlock.TextProperty, SrIndexCaption);
                RNIndexControl.MouseDoubleClick += RNIndexControl_MouseDoubleClick;

                BCIndexControl.tbHeader.SetValue(TextBlock.TextProperty, BCIndexCaption);
                BCIndexControlpopUp.tbIndexName.SetValue(TextBlock.TextProperty, BCIndexCaption);
                BCIndexControlpopUp.cAGR.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                BCIndexControl.MouseDoubleClick += BCIndexControl_MouseDoubleClick;

                MXIndexControl.tbHeader.SetValue(TextBlock.TextProperty, MXIndexCaption);
                MXIndexControlpopUp.tbIndexName.SetValue(TextBlock.TextProperty, MXIndexCaption);
                MXIndexControlpopUp.tbAdsLabel.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                MXIndexControlpopUp.cAGR.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                MXIndexControl.MouseDoubleClick += MXIndexControl_MouseDoubleClick;

                NXIndexControl.tbHeader.SetValue(TextBlock.TextProperty, NXIndexCaption);
                NXIndexControlpopUp.tbIndexName.SetValue(TextBlock.TextProperty, NXIndexCaption);
                // On the NX tile only the points text is blanked, not a cAGR or ads label as on
                // the other popups.
                NXIndexControl.tbPoints.SetValue(TextBlock.TextProperty, Constants.STR_SPACE);
                NXIndexControl.MouseDoubleClick += NXIndexControl_MouseDoubleClick;

                // All tiles and most popups start with white text; ApplyIndicesForeColor can be
                // called again later to change it.
                ApplyIndicesForeColor(Brushes.White);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }

        #region MouseDoubleClick events for Indices

        /// <summary>
        /// Each double-click handler follows the same pattern: the third argument is true only when
        /// Ctrl is the sole modifier held. Keyboard.Modifiers is compared with ==, so Ctrl+Shift
        /// gives false.
        /// </summary>
        private void RNIndexControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // The RN tile reports Constants.IndexPartitions.NEMUS as its index name, unlike
                // the other tiles, which use the Constants.INDEX_... values.
                DoubleClick(new ExchangeIndicesEventArgs(RNWindowName, Constants.IndexPartitions.NEMUS, true));
            }
            else
            {
                DoubleClick(new ExchangeIndicesEventArgs(RNWindowName, Constants.IndexPartitions.NEMUS, false));
            }
        }

        private void NXIndexControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                DoubleClick(new ExchangeIndicesEventArgs(NXWindowName, Constants.INDEX_FUTIDX, true));
            }
            else
            {
                DoubleClick(new ExchangeIndicesEventArgs(NXWindowName, Constants.INDEX_FUTIDX, false));
            }
        }

        private void MXIndexControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                DoubleClick(new ExchangeIndicesEventArgs(MXWindowName, Constants.INDEX_MIBEX, true));
            }
            else
            {
                DoubleClick(new ExchangeIndicesEventArgs(MXWindowName, Constants.INDEX_MIBEX, false));
            }
        }

        private void BCIndexControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                DoubleClick(new ExchangeIndicesEventArgs(BCWindowName, Constants.INDEX_BSESENSEX, true));
            }
            else
            {
                DoubleClick(new ExchangeIndicesEventArgs(BCWindowName, Constants.INDEX_BSESENSEX, false));
            }
        }

        private void NCIndexControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                DoubleClick(new ExchangeIndicesEventArgs(NCWindowName, Constants.INDEX_NIFTY, true));
            }
            else
            {
                DoubleClick(new ExchangeIndicesEventArgs(NCWindowName, Constants.INDEX_NIFTY, false));
            }

        }
        /// <summary>
        /// Shared sink for all five handlers. With no subscriber the click is dropped without
        /// error.
        /// </summary>
        private void DoubleClick(ExchangeIndicesEventArgs e)
        {
            if (OnMouseUpExchangeIndices != null)
            {
                OnMouseUpExchangeIndices(this, e);
            }
        }

        #endregion


        #region On_ApplicationExit Event
        public event On_ApplicationExitHandler On_ApplicationExit;
        #endregion

        #region On_ApplicationMinimize Event
        public event On_ApplicationMinimizeHandler On_ApplicationMinimize;
        #endregion

        #region Alignment for Indices

        /// <summary>
        /// Sets the popups' layout once: NC, BC and MX collapse their GridFO and left-align their
        /// stack and grid, while NX hides four of its elements.
        /// </summary>
        public void Alignment()
        {
            try
            {
                // Collapsed removes GridFO from layout, so the remaining content is not padded by
                // empty space.
                NCIndexControlpopUp.GridFO.Visibility = Visibility.Collapsed;
                NCIndexControlpopUp.stk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                NCIndexControlpopUp.grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; ;
                //BSE
                BCIndexControlpopUp.GridFO.Visibility = Visibility.Collapsed;
                BCIndexControlpopUp.stk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                BCIndexControlpopUp.grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                BCIndexControlpopUp.gridname.Visibility = Visibility.Visible;
                //NSEMIBEX
                MXIndexControlpopUp.GridFO.Visibility = Visibility.Collapsed;
                MXIndexControlpopUp.stk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                MXIndexControlpopUp.grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                MXIndexControlpopUp.gridname.Visibility = Visibility.Visible;
                MXIndexControlpopUp.grdSubMinus.Tag = MXSubMinusText;
                MXIndexControlpopUp.grid1.Tag = MXGrid1Text;

                //NSEFNO
                NXIndexControlpopUp.cAGR.Visibility = Visibility.Hidden;
                NXIndexControlpopUp.tbAdsLabel.Visibility = Visibility.Hidden;
                NXIndexControlpopUp.grid1.Visibility = Visibility.Hidden;
                NXIndexControlpopUp.grdSubMinus.Visibility = Visibility.Hidden;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion

        #region LogHasEvent
        /// <summary>
        /// Every mouse move over the grid raises LogHasEvents with 0. This fires often, so any work
        /// the subscriber does runs many times per second.
        /// </summary>
        private void Grid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GeneralEvents.Reference.Raise_LogHasEvents(0);
        }
        #endregion

        #region ApplyTheme
        /// <summary>
        /// Clearing before adding leaves exactly one merged dictionary. Repeated calls, as from the
        /// constructor and again on Loaded, therefore do not stack copies.
        /// </summary>
        public void ApplyTheme(System.Windows.ResourceDictionary themeData)
        {
            try
            {
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (ArgumentNullException exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion

        #region ApplyIndicesForeColor
        /// <summary>
        /// Recolors five tiles through ApplyForeColor and four popups through ApplyForeColorPop.
        /// The RN popup and its sub-tiles are not passed the brush.
        /// </summary>
        public void ApplyIndicesForeColor(Brush brush)
        {
            try
            {
                this.NCIndexControl.ApplyForeColor(brush);
                this.BCIndexControl.ApplyForeColor(brush);
                this.MXIndexControl.ApplyForeColor(brush);

                this.NXIndexControl.ApplyForeColor(brush);
                this.RNIndexControl.ApplyForeColor(brush);


                this.NCIndexControlpopUp.ApplyForeColorPop(brush);
                this.BCIndexControlpopUp.ApplyForeColorPop(brush);
                this.MXIndexControlpopUp.ApplyForeColorPop(brush);
                this.NXIndexControlpopUp.ApplyForeColorPop(brush);
            }

            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion
        /// <summary>
        /// IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked. A
        /// checked box raises false and any other state raises true; with no subscriber nothing
        /// happens.
        /// </summary>
        private void chkAlwaysOnTop_Click(object sender, RoutedEventArgs e)
        {
            bool isChecked = chkAlwaysOnTop.IsChecked == true;

            if (isChecked == true)
            {
                if (OnExchangeIndicesAlwaysOnTop != null)
                {
                    OnExchangeIndicesAlwaysOnTop(false);
                }
            }
            else
            {
                if (OnExchangeIndicesAlwaysOnTop != null)
                {
                    OnExchangeIndicesAlwaysOnTop(true);
                }
            }
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void Border_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void Border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Merges the theme a second time once the control is in the visual tree; the Clear in
        /// ApplyTheme keeps this from adding a duplicate.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTheme(Application.Current.Resources);
        }

        #region SetIndexNameValueData

        /// <summary>
        /// Routes a MarketIndex by exchange code and index name to the tile and/or popup that shows
        /// it, setting ChgIndicator first. It touches WPF elements directly, so it must be called
        /// on the dispatcher thread; a cross-thread call throws, and that is caught and logged.
        /// Names that match no branch are ignored.
        /// </summary>
        public void SetIndexNameValueData(Constants.ExCode ex, MarketIndex mk)
        {
            try
            {
                switch (ex)
                {
                    // The two CDS codes share one path. mk.IndexName picks the RN tile itself or
                    // one of its three popup sub-tiles, and this inner try logs a failure and
                    // still reaches the break.
                    case Constants.ExCode.NCE_CDS_FUTURES:
                    case Constants.ExCode.NCE_CDS_OPTIONS:
                        try
                        {
                            if (mk.IndexName == Constants.IndexPartitions.NEMUS)
                            {
                                // SetIndexClosePrice runs before the change value is computed, so
                                // any close price it sets on mk is in place for that calculation.
                                Constants.SetIndexClosePrice(mk);
                                decimal value = Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk));
                                // Only a strictly positive change gets a "+". For example 12.5
                                // becomes "+" plus 12.5 formatted with StrNSEFIX, -3.2 keeps its
                                // own minus sign, and 0 is formatted with no sign.
                                if (value > decimal.Zero)
                                {
                                    mk.ChgIndicator = "+" + value.ToString(AppGlobal.StrNSEFIX);
                                }
                                else
                                {
                                    mk.ChgIndicator = value.ToString(AppGlobal.StrNSEFIX);
                                }
                                RNIndexControl.SetIdxNameValue(mk);
                            }
                            else if (mk.IndexName == Constants.IndexPartitions.SXMUS)
                            {
                                // Same sign and format rule as the NEMUS branch, but the result
                                // goes to the first popup sub-tile instead of the tile.
                                Constants.SetIndexClosePrice(mk);
                                decimal value = Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk));
                                if (value > decimal.Zero)
                                {
                                    mk.ChgIndicator = "+" + value.ToString(AppGlobal.StrNSEFIX);
                                }
                                else
                                {
                                    mk.ChgIndicator = value.ToString(AppGlobal.StrNSEFIX);
                                }
                                RNIndexControlpopUp.currIndex1.SetIdxNameValue(mk);
                            }
                            else if (mk.IndexName == Constants.IndexPartitions.GCMUS)
                            {
                                Constants.SetIndexClosePrice(mk);
                                decimal value = Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk));
                                if (value > decimal.Zero)
                                {
                                    mk.ChgIndicator = "+" + value.ToString(AppGlobal.StrNSEFIX);
                                }
                                else
                                {
                                    mk.ChgIndicator = value.ToString(AppGlobal.StrNSEFIX);
                                }
                                RNIndexControlpopUp.currIndex2.SetIdxNameValue(mk);
                            }
                            else if (mk.IndexName == Constants.IndexPartitions.SRMUS)
                            {
                                Constants.SetIndexClosePrice(mk);
                                decimal value = Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk));
                                if (value > decimal.Zero)
                                {
                                    mk.ChgIndicator = "+" + value.ToString(AppGlobal.StrNSEFIX);
                                }
                                else
                                {
                                    mk.ChgIndicator = value.ToString(AppGlobal.StrNSEFIX);
                                }
                                RNIndexControlpopUp.currIndex3.SetIdxNameValue(mk);
                            }
                        }
                        catch (Exception e)
                        {
                            GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(e));
                        }
                        break;
                    case Constants.ExCode.NSE_EQ:
                        // The equity branches differ from the CDS branch. They prefix
                        // STR_PLUS_SYMBOL to the raw CalculateIndexChangeValue result, not a
                        // StrNSEFIX-formatted value, and they only write ChgIndicator when the
                        // change is positive; otherwise mk keeps the ChgIndicator it arrived with.
                        if (Constants.INDEX_NIFTY == mk.IndexName)
                        {
                            Constants.SetIndexClosePrice(mk);
                            // CalculateIndexChangeValue is called twice here, once for the sign
                            // test and once for the text.
                            if (Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk)) > 0)
                            {
                                mk.ChgIndicator = Constants.STR_PLUS_SYMBOL + Constants.CalculateIndexChangeValue(mk);
                            }
                            // Both the tile and its popup receive the same mk instance.
                            NCIndexControl.SetIdxNameValue(mk);
                            NCIndexControlpopUp.SetIdxNameValue(mk);
                        }
                        break;
                    case Constants.ExCode.BSE_EQ:
                        {
                            if (Constants.INDEX_BSESENSEX == mk.IndexName)
                            {
                                Constants.SetIndexClosePrice(mk);
                                if (Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk)) > 0)
                                {
                                    mk.ChgIndicator = Constants.STR_PLUS_SYMBOL + Constants.CalculateIndexChangeValue(mk);
                                }
                                BCIndexControl.SetIdxNameValue(mk);
                                BCIndexControlpopUp.SetIdxNameValue(mk);

                            }
                            break;
                        }
                    case Constants.ExCode.NSE_MIBEX:
                        {
                            if (Constants.INDEX_MIBEX == mk.IndexName)
                            {
                                Constants.SetIndexClosePrice(mk);
                                if (Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk)) > 0)
                                {
                                    mk.ChgIndicator = Constants.STR_PLUS_SYMBOL + Constants.CalculateIndexChangeValue(mk);
                                }
                                MXIndexControl.SetIdxNameValue(mk);
                                MXIndexControlpopUp.SetIdxNameValue(mk);

                            }
                            break;
                        }
                    case Constants.ExCode.NSE_FUTIDX:
                        {
                            if (Constants.INDEX_FUTIDX == mk.IndexName)
                            {
                                Constants.SetIndexClosePrice(mk);
                                if (Convert.ToDecimal(Constants.CalculateIndexChangeValue(mk)) > 0)
                                {
                                    mk.ChgIndicator = Constants.STR_PLUS_SYMBOL + Constants.CalculateIndexChangeValue(mk);
                                }
                                NXIndexControl.SetIdxNameValue(mk);
                                NXIndexControlpopUp.SetIdxNameValue(mk);

                            }
                            break;
                        }
                }
            }

            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }

        }
        #endregion

        #region SetIndexADSData

        /// <summary>
        /// Sends advance/decline data to the popup only; the tiles do not show it. The RN pair and
        /// any unlisted code are ignored.
        /// </summary>
        public void SetIndexADSData(Constants.ExCode ex, MarketADS mk)
        {

            try
            {
                switch (ex)
                {
                    case Constants.ExCode.BSE_EQ:
                        BCIndexControlpopUp.SetMarketADS(mk);
                        break;
                    case Constants.ExCode.NSE_MIBEX:
                        MXIndexControlpopUp.SetMarketADS(mk);
                        break;
                    case Constants.ExCode.NSE_FUTIDX:
                        NXIndexControlpopUp.SetMarketADS(mk);
                        break;
                    case Constants.ExCode.NSE_EQ:
                        NCIndexControlpopUp.SetMarketADS(mk);
                        break;
                }

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion

        #region SetIndexStatusData

        /// <summary>
        /// Equity-side codes set the equity status and derivative-side codes the F&O status on the same
        /// tile and popup pair. NCDEX_CURR feeds the MX pair and BSE_FO feeds the BC pair.
        /// </summary>
        public void SetIndexStatusData(Constants.ExCode ex, string status)
        {
            try
            {
                switch (ex)
                {
                    case Constants.ExCode.BSE_EQ:
                        BCIndexControl.UpdateEQMarketStatus(status);
                        BCIndexControlpopUp.UpdateEQMarketStatus(status);
                        break;
                    case Constants.ExCode.BSE_FO:
                        BCIndexControl.UpdateFOMarketStatus(status);
                        BCIndexControlpopUp.UpdateFOMarketStatus(status);
                        break;
                    case Constants.ExCode.NSE_MIBEX:
                        MXIndexControl.UpdateEQMarketStatus(status);
                        MXIndexControlpopUp.UpdateEQMarketStatus(status);
                        break;
                    case Constants.ExCode.NCDEX_CURR:
                        MXIndexControl.UpdateFOMarketStatus(status);
                        MXIndexControlpopUp.UpdateFOMarketStatus(status);
                        break;
                    case Constants.ExCode.NSE_FUTIDX:
                        NXIndexControl.UpdateEQMarketStatus(status);
                        NXIndexControlpopUp.UpdateEQMarketStatus(status);
                        break;
                    case Constants.ExCode.NSE_EQ:
                        NCIndexControl.UpdateEQMarketStatus(status);
                        NCIndexControlpopUp.UpdateEQMarketStatus(status);
                        break;
                    case Constants.ExCode.NSE_FO:
                        NCIndexControl.UpdateFOMarketStatus(status);
                        NCIndexControlpopUp.UpdateFOMarketStatus(status);
                        break;
                    // Both CDS codes update only the RN tile's single status; the RN popup gets no
                    // status text.
                    case Constants.ExCode.NCE_CDS_FUTURES:
                    case Constants.ExCode.NCE_CDS_OPTIONS:
                        RNIndexControl.UpdateMarketStatus(status);
                        break;

                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }

        }
        #endregion

        #region SetIndexTOData

        /// <summary>
        /// Equity turnover comes in as a MarketIndex and goes only to the popups of the four
        /// equity-side codes.
        /// </summary>
        public void SetIndexTOData(Constants.ExCode ex, MarketIndex mk)
        {

            try
            {
                switch (ex)
                {
                    case Constants.ExCode.BSE_EQ:
                        BCIndexControlpopUp.SetMarketEQTO(mk);
                        break;
                    case Constants.ExCode.NSE_MIBEX:
                        MXIndexControlpopUp.SetMarketEQTO(mk);
                        break;
                    case Constants.ExCode.NSE_FUTIDX:
                        NXIndexControlpopUp.SetMarketEQTO(mk);
                        break;
                    case Constants.ExCode.NSE_EQ:
                        NCIndexControlpopUp.SetMarketEQTO(mk);
                        break;
                }

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion

        #region SetIndexFOData

        /// <summary>
        /// F&amp;O turnover comes in as a MarketADS. Only BSE_FO, NCDEX_CURR and NSE_FO are listed,
        /// so the NX popup never receives an F&amp;O turnover here.
        /// </summary>
        public void SetIndexFOData(Constants.ExCode ex, MarketADS mk)
        {

            try
            {
                switch (ex)
                {
                    case Constants.ExCode.BSE_FO:
                        BCIndexControlpopUp.SetMarketFOTO(mk);
                        break;
                    case Constants.ExCode.NCDEX_CURR:
                        MXIndexControlpopUp.SetMarketFOTO(mk);
                        break;
                    case Constants.ExCode.NSE_FO:
                        NCIndexControlpopUp.SetMarketFOTO(mk);
                        break;


                }

            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion


        #region UpdateChangeInd
        /// <summary>
        /// Update "ImLast" value and "IChg" value of the index passed in parameter
        /// </summary>
        /// <param name="mk"></param>
        public static void UpdateChangeInd(MarketIndex mk)
        {
            // Being static, this logs with a null sender. A null mk raises NullReferenceException,
            // which the general catch logs.
            try
            {
                if (Constants.INDEX_FUTIDX == mk.IndexName)
                {
                    // The change is LTP minus ClosePrice in float, with no "+" added. For example
                    // LTP 101.5 and close 100 give 1.5, formatted with StrNSEFIX for the
                    // INDEX_FUTIDX index and StrNSECHG for every other index.
                    float value = mk.LTP - mk.ClosePrice;
                    mk.ChgIndicator = (value).ToString(AppGlobal.StrNSEFIX);
                }
                else
                {

                    float value = mk.LTP - mk.ClosePrice;
                    mk.ChgIndicator = value.ToString(AppGlobal.StrNSECHG);
                }
            }
            catch (FormatException e)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(null, GeneralEvents.GetMessageFromException(e));
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(null, GeneralEvents.GetMessageFromException(e));
            }
        }
        #endregion

        #region Initialize Index Controls
        /// <summary>
        /// Sets Initial parameter for Indices
        /// </summary>
        ///

        public void SetInitialIndexNameValueData()
        {
            // WPF elements may only be touched on their dispatcher thread. From another thread the
            // reset is queued with BeginInvoke and this method returns before it has run.
            try
            {
                if (this.Dispatcher.Thread != Thread.CurrentThread) // checks whether the current thread and the dispatcher thread are the same
                {
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate() { ValueChange(); });
                }
                else
                {
                    ValueChange();
                }
            }
            catch (Exception exp)
            {
                // A failure is logged with the exception message and stack trace, using
                // ExchangeIndices as the sender instead of this.
                GeneralEvents.Reference.Raise_LogSendMsgs(ExchangeIndices, "SetInitialIndexNameValueData Error" + exp.Message + exp.StackTrace);
            }
        }
        /// <summary>
        /// Writes zero placeholders into every tile, popup and sub-tile, in the same shape the
        /// Set... methods use. Each placeholder object is one instance shared by all receivers, so
        /// a receiver that changes it changes what the others were given.
        /// </summary>
        private void ValueChange()
        {
            try
            {
                MarketIndex ms = new MarketIndex();
                // Placeholder name "1" is not one of the names SetIndexNameValueData matches on;
                // only the change text and zero prices matter here.
                ms.IndexName = "1";
                ms.ClosePrice = 0f;
                ms.ChgIndicator = "0.00";
                ms.LTP = 0f;
                MarketIndex mk = ms;

                MarketIndex md = new MarketIndex();
                md.IndexName = "1";
                md.ClosePrice = 0f;
                // The RN tile and its three sub-tiles start with "-0.00"; all other tiles start
                // with "0.00".
                md.ChgIndicator = "-0.00";
                md.LTP = 0f;
                MarketIndex ml = md;
                NCIndexControl.SetIdxNameValue(mk);

                RNIndexControl.SetIdxNameValue(ml);
                RNIndexControlpopUp.currIndex1.SetIdxNameValue(ml);
                RNIndexControlpopUp.currIndex3.SetIdxNameValue(ml);
                RNIndexControlpopUp.currIndex2.SetIdxNameValue(ml);

                BCIndexControl.SetIdxNameValue(mk);
                MXIndexControl.SetIdxNameValue(mk);
                NXIndexControl.SetIdxNameValue(mk);

                NCIndexControlpopUp.SetIdxNameValue(mk);
                BCIndexControlpopUp.SetIdxNameValue(mk);
                MXIndexControlpopUp.SetIdxNameValue(mk);
                NXIndexControlpopUp.SetIdxNameValue(mk);


                // Placeholder advance/decline/same texts are written to the four equity popups;
                // the RN popup has no advance/decline display here.
                MarketADS ma = new MarketADS();
                ma.Advance = "reCount";
                ma.Decline = "refCount";
                ma.Same = "refCount";
                MarketADS mb = ma;
                NCIndexControlpopUp.SetMarketADS(mb);
                BCIndexControlpopUp.SetMarketADS(mb);
                MXIndexControlpopUp.SetMarketADS(mb);
                NXIndexControlpopUp.SetMarketADS(mb);

                // Only LTP is set, to 0, for the equity turnover reset; every other field keeps
                // its MarketIndex default.
                MarketIndex mc = new MarketIndex();
                mc.LTP = 0f;
                MarketIndex md1 = mc;
                NCIndexControlpopUp.SetMarketEQTO(md1);
                BCIndexControlpopUp.SetMarketEQTO(md1);
                MXIndexControlpopUp.SetMarketEQTO(md1);
                NXIndexControlpopUp.SetMarketEQTO(md1);

                MarketADS me = new MarketADS();
                me.TurnOver = 0f;
                MarketADS mf = me;

                // The NX popup is not given an F&O turnover reset, matching SetIndexFOData, which
                // has no NX case.
                NCIndexControlpopUp.SetMarketFOTO(mf);
                BCIndexControlpopUp.SetMarketFOTO(mf);
                MXIndexControlpopUp.SetMarketFOTO(mf);

                // Status texts are reset to a space, not left empty. Only the NC pair also resets
                // the F&O status, and the RN popup gets no status.
                NCIndexControl.UpdateEQMarketStatus(Constants.STR_SPACE);
                NCIndexControl.UpdateFOMarketStatus(Constants.STR_SPACE);
                BCIndexControl.UpdateEQMarketStatus(Constants.STR_SPACE);
                MXIndexControl.UpdateEQMarketStatus(Constants.STR_SPACE);
                NXIndexControl.UpdateEQMarketStatus(Constants.STR_SPACE);

                NCIndexControlpopUp.UpdateEQMarketStatus(Constants.STR_SPACE);
                NCIndexControlpopUp.UpdateFOMarketStatus(Constants.STR_SPACE);
                BCIndexControlpopUp.UpdateEQMarketStatus(Constants.STR_SPACE);
                MXIndexControlpopUp.UpdateEQMarketStatus(Constants.STR_SPACE);
                NXIndexControlpopUp.UpdateEQMarketStatus(Constants.STR_SPACE);

                // The RN tile uses its single UpdateMarketStatus instead of the separate EQ and FO
                // methods the other tiles have.
                RNIndexControl.UpdateMarketStatus(Constants.STR_SPACE);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.Raise_LogSendMsgs(this, GeneralEvents.GetMessageFromException(exp));
            }
        }
        #endregion
    }
}
