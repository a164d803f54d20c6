/*
 * Shows one research alert in a popup at a time and reacts to clicks on it. ShowPopUP runs
 * synchronously on the window's dispatcher. It fills the title and one of three info rows based on
 * exchange and watch-list flag, then picks one of three detail panels (ShowDetails,
 * ShowPositionDetails, ShowDescription) by research code. It then colors the header and side strip
 * through SetResultStatusColor and updates the "n/total" pager and the Previous/Next buttons. The
 * research code, result code, exchange and order id of the shown item are kept in fields, which
 * the popup's mouse-down handler later hands to ResearchOrderManager. Other handlers close the
 * popup on the parent window's dispatcher, raise OnEditPopUpSettings and change the settings image
 * opacity on hover.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Research.ResearchUtility;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for WPFTaskBarNotifier.xaml
    /// </summary>
    partial class ResearchTaskBarNotifier : WPFTaskBar_Library.WPFTaskBarNotifier
    {
        /// <summary>
        /// These four fields hold the item last shown by ShowPopUP and stay empty until its first
        /// successful pass; wndPopUp_MouseDown reads _exchange, and PlaceResearchOrder passes the
        /// other three to the order manager.
        /// </summary>
        string _symbol = string.Empty;
        string _resultCode = string.Empty;
        string _orderId = string.Empty;
        string _exchange = string.Empty;

        #region Contructor

        public ResearchTaskBarNotifier()
        {
            InitializeComponent();

            // The handler leaves e.Handled unset, so an exception raised on this window's
            // dispatcher still continues as unhandled after it runs.
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        #endregion Contructor

        #region Events
        /// <summary>
        /// Parameterless delegate type for OnEditPopUpSettings, which OpenEditSettings raises when
        /// the settings element is pressed.
        /// </summary>
        public delegate void EmptyDeleg();

        public event EmptyDeleg OnEditPopUpSettings;
        #endregion Events

        #region Event Handlers
        void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// An order is placed only when the user type is not Pro and the last shown item's exchange
        /// is "NSE", compared after upper-casing and trimming (" nse " matches); before any item is
        /// shown _exchange is empty, so a click does nothing.
        /// </summary>
        void wndPopUp_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (UserInfo.UserType != Pelralix.TradeTiger.Global.Constants.UserType.Pro)
            {
                if (_exchange.ToUpper().Trim() == "NSE")
                {
                    // Invoke runs PlaceResearchOrder synchronously on this window's dispatcher;
                    // the empty object array only fills the args parameter, since ThreadStart
                    // takes no arguments.
                    this.Dispatcher.Invoke(new ThreadStart(PlaceResearchOrder), new object[0]);
                }
            }
        }

        void Border_MouseDown_3(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Closing is marshalled onto the dispatcher of Utility.WPFParent, not this window's,
            // and waits at Normal priority until CloseNotifier has run.
            Pelralix.TradeTiger.Global.Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(CloseNotifier));
        }

        void bSettings_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            OpenEditSettings();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Picks two brushes: the header brush from the research code (passed in as symbol) and the
        /// side-strip brush from the exchange and parsed result status. It then assigns them to the
        /// strip, star sign and header panel, so every call repaints all three.
        /// </summary>
        void SetResultStatusColor(string symbol, string exchange, bool isWatchListItem, string result, bool isCloseEmpty)
        {
            LinearGradientBrush linearColor = null;
            LinearGradientBrush linearSideColor = null;

            try
            {
                ResearchUtility.CloseCallStatus resultStatus;

                // Several codes share a brush: RC25 uses BG_RC06, RC08 to RC10 use BG_RC07, RC18
                // uses BG_RC17, RC20 uses BG_RC19 and RC23 uses BG_RC22; any code not listed,
                // including RC26, falls to BG_EX.
                switch (symbol)
                {
                    case "RC01":
                        linearColor = this.TryFindResource("BG_RC01") as LinearGradientBrush;
                        break;
                    case "RC02":
                        linearColor = this.TryFindResource("BG_RC02") as LinearGradientBrush;
                        break;
                    case "RC03":
                        linearColor = this.TryFindResource("BG_RC03") as LinearGradientBrush;
                        break;
                    case "RC04":
                        linearColor = this.TryFindResource("BG_RC04") as LinearGradientBrush;
                        break;
                    case "RC05":
                        linearColor = this.TryFindResource("BG_RC05") as LinearGradientBrush;
                        break;
                    case "RC06":
                    case "RC25":
                        linearColor = this.TryFindResource("BG_RC06") as LinearGradientBrush;
                        break;
                    case "RC07":
                    case "RC08":
                    case "RC09":
                    case "RC10":
                        linearColor = this.TryFindResource("BG_RC07") as LinearGradientBrush;
                        break;
                    case "RC11":
                        linearColor = this.TryFindResource("BG_RC11") as LinearGradientBrush;
                        break;
                    case "RC12":
                        linearColor = this.TryFindResource("BG_RC12") as LinearGradientBrush;
                        break;
                    case "RC13":
                        linearColor = this.TryFindResource("BG_RC13") as LinearGradientBrush;
                        break;
                    case "RC14":
                        linearColor = this.TryFindResource("BG_RC14") as LinearGradientBrush;
                        break;
                    case "RC15":
                        linearColor = this.TryFindResource("BG_RC15") as LinearGradientBrush;
                        break;
                    case "RC16":
                        linearColor = this.TryFindResource("BG_RC16") as LinearGradientBrush;
                        break;
                    case "RC17":
                    case "RC18":
                        linearColor = this.TryFindResource("BG_RC17") as LinearGradientBrush;
                        break;
                    case "RC19":
                    case "RC20":
                        linearColor = this.TryFindResource("BG_RC19") as LinearGradientBrush;
                        break;
                    case "RC21":
                        linearColor = this.TryFindResource("BG_RC21") as LinearGradientBrush;
                        break;
                    case "RC22":
                    case "RC23":
                        linearColor = this.TryFindResource("BG_RC22") as LinearGradientBrush;
                        break;
                    case "RC24":
                        linearColor = this.TryFindResource("BG_RC24") as LinearGradientBrush;
                        break;
                    default:
                        linearColor = this.TryFindResource("BG_EX") as LinearGradientBrush;
                        break;
                }

                // Parsing ignores case, so "t1" gives T1; a result that names no member throws
                // ArgumentException, and a null result throws ArgumentNullException. Either way
                // control jumps to the catch with linearColor already chosen and linearSideColor
                // still null.
                resultStatus = (CloseCallStatus)Enum.Parse(typeof(CloseCallStatus), result.Trim(), true);

                // For "NSE" the strip starts blue for watch-list items and otherwise matches the
                // header. A close-empty call forces blue; otherwise only T1 and SL1 override it,
                // and every other status keeps the starting brush.
                if (exchange.ToUpper().Trim() == "NSE")
                {
                    if (isWatchListItem)
                        linearSideColor = this.TryFindResource("BG_Blue") as LinearGradientBrush;
                    else
                        linearSideColor = linearColor;

                    // isCloseEmpty is true only when ShowPopUP found CloseCallCode equal to
                    // OpenCallCode ignoring case. Example: NSE, not watch-list, code RC02, result
                    // "SL1", isCloseEmpty false gives header BG_RC02 and strip BG_HIT_SL1.
                    if (isCloseEmpty)
                    {
                        linearSideColor = this.TryFindResource("BG_Blue") as LinearGradientBrush;
                    }
                    else
                    {
                        if (resultStatus == ResearchUtility.CloseCallStatus.T1)
                            linearSideColor = this.TryFindResource("BG_HIT_T1") as LinearGradientBrush;
                        if (resultStatus == ResearchUtility.CloseCallStatus.SL1)
                            linearSideColor = this.TryFindResource("BG_HIT_SL1") as LinearGradientBrush;
                    }
                }
                else if (exchange.ToUpper().Trim() == "MCX")
                {
                    // For "MCX" the status alone decides the strip and the watch-list flag is
                    // ignored; OP gives blue and any status without its own case, such as BP or
                    // BL, gets BG_HIT_EX. For any other exchange linearSideColor stays null and
                    // the strip background is set to null.
                    switch (resultStatus)
                    {
                        case ResearchUtility.CloseCallStatus.T1:
                            linearSideColor = this.TryFindResource("BG_HIT_T1") as LinearGradientBrush;
                            break;
                        case ResearchUtility.CloseCallStatus.TA:
                            linearSideColor = this.TryFindResource("BG_HIT_TA") as LinearGradientBrush;
                            break;
                        case ResearchUtility.CloseCallStatus.SL1:
                            linearSideColor = this.TryFindResource("BG_HIT_SL1") as LinearGradientBrush;
                            break;
                        case ResearchUtility.CloseCallStatus.SL:
                            linearSideColor = this.TryFindResource("BG_HIT_SL") as LinearGradientBrush;
                            break;
                        case ResearchUtility.CloseCallStatus.EX:
                            linearSideColor = this.TryFindResource("BG_HIT_EX") as LinearGradientBrush;
                            break;
                        case ResearchUtility.CloseCallStatus.OP:
                            linearSideColor = this.TryFindResource("BG_Blue") as LinearGradientBrush;
                            break;
                        default:
                            linearSideColor = this.TryFindResource("BG_HIT_EX") as LinearGradientBrush;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Only brushes still unset are filled, so a bad result string keeps the code's
                // header brush and gives BG_EX only to the strip; a null exchange also lands here
                // through a NullReferenceException at the exchange test.
                if (linearColor == null)
                {
                    linearColor = this.TryFindResource("BG_EX") as LinearGradientBrush;
                }
                if (linearSideColor == null)
                {
                    linearSideColor = this.TryFindResource("BG_EX") as LinearGradientBrush;
                }
            }

            #region set BackGround Color

            // These assignments sit after the try/catch, so they run whether or not parsing
            // failed.
            this.imgStarSettings.Background = linearSideColor;
            this.MainStarSign.Background = linearColor;
            this.MainPanelHeader.Background = linearColor;

            #endregion set BackGround Color
        }

        /// <summary>
        /// index is the zero-based position of resRec in a list of total items. Invoke blocks the
        /// calling thread until the UI is updated. The inner catch logs failures while filling
        /// controls, and the outer one logs failures of the Invoke call itself.
        /// </summary>
        internal void ShowPopUP(ResearchPopUpItem resRec, int total, int index)
        {
            try
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal,
                      new ThreadStart(delegate
                      {
                          try
                          {
                              // Title and call names come from ResearchCallNames by research code;
                              // a null Exchange or ResearchCode throws in the steps below, which
                              // skips the rest of this pass.
                              txtCallId.Text = ResearchCallNames.GetCallTitle(resRec.ResearchCode);

                              // MCX takes priority over the watch-list flag: an MCX watch-list
                              // item still gets the MCX row, and only non-MCX items reach the NSE
                              // or watch-list row.
                              if (resRec.Exchange.ToUpper().Trim() == "MCX")
                              {
                                  txtMCXCallInfo.Visibility = System.Windows.Visibility.Visible;
                                  txtNSECallInfo.Visibility = System.Windows.Visibility.Collapsed;
                                  txtWatchListInfo.Visibility = System.Windows.Visibility.Collapsed;

                                  txtMCXCallName.Text = ResearchCallNames.GetCallName(resRec.ResearchCode);
                                  txtMCXResult.Text = resRec.Result;
                                  ToolTipService.SetToolTip(txtMCXResult, resRec.Result);
                              }
                              else if (!resRec.IsWatchListItem)
                              {
                                  txtMCXCallInfo.Visibility = System.Windows.Visibility.Collapsed;
                                  txtNSECallInfo.Visibility = System.Windows.Visibility.Visible;
                                  txtWatchListInfo.Visibility = System.Windows.Visibility.Collapsed;

                                  txtNSECallName.Text = ResearchCallNames.GetCallName(resRec.ResearchCode);

                                  // Codes RC19 to RC23 hide the action and its separator; every
                                  // other code shows resRec.Action.
                                  if (resRec.ResearchCode == "RC19" || resRec.ResearchCode == "RC22" || resRec.ResearchCode == "RC21" || resRec.ResearchCode == "RC23" || resRec.ResearchCode == "RC20")
                                  {
                                      txtNSEActionSeparator.Visibility = System.Windows.Visibility.Collapsed;
                                      txtNSEAction.Visibility = System.Windows.Visibility.Collapsed;
                                  }
                                  else
                                  {
                                      txtNSEActionSeparator.Visibility = System.Windows.Visibility.Visible;
                                      txtNSEAction.Visibility = System.Windows.Visibility.Visible;
                                      txtNSEAction.Text = resRec.Action;
                                  }
                              }
                              else
                              {
                                  txtMCXCallInfo.Visibility = System.Windows.Visibility.Collapsed;
                                  txtNSECallInfo.Visibility = System.Windows.Visibility.Collapsed;
                                  txtWatchListInfo.Visibility = System.Windows.Visibility.Visible;

                                  txtWatchListCallName.Text = ResearchCallNames.GetCallName(resRec.ResearchCode);
                              }

                              // Panel choice by code; a code not listed here calls none of the
                              // three methods, so the detail panels keep whatever visibility and
                              // content the previous item left.
                              switch (resRec.ResearchCode)
                              {
                                  case "RC01":
                                  case "RC02":
                                  case "RC03":
                                  case "RC04":
                                  case "RC05":
                                  case "RC06":
                                  case "RC07":
                                  case "RC08":
                                  case "RC09":
                                  case "RC10":
                                  case "RC13":
                                  case "RC14":
                                  case "RC15":
                                  case "RC17":
                                  case "RC18":
                                  case "RC24":
                                  case "RC25":
                                      ShowDetails(resRec);
                                      break;
                                  case "RC11":
                                  case "RC12":
                                  case "RC26":
                                      ShowPositionDetails(resRec);
                                      break;
                                  case "RC16":
                                  case "RC19":
                                  case "RC20":
                                  case "RC21":
                                  case "RC22":
                                  case "RC23":
                                      ShowDescription(resRec);
                                      break;
                              }

                              // callTime already has Kind Local, and .Date keeps that kind, so the
                              // second ToLocalTime leaves the date as it is. "hh:mm tt" is
                              // 12-hour: 14:05 shows as "02:05 PM" under an English culture.
                              DateTime callTime = resRec.CallDateTime.ToLocalTime();
                              txtFooterDate.Text = DisplayTime(callTime.Date.ToLocalTime()) + " at " + callTime.ToString("hh:mm tt");

                              // An empty or null CloseCallCode passes false. A CloseCallCode
                              // matching OpenCallCode ignoring case passes true, and any other
                              // value passes false. A non-empty CloseCallCode with a null
                              // OpenCallCode throws here and is logged.
                              if (string.IsNullOrEmpty(resRec.CloseCallCode))
                              {
                                  SetResultStatusColor(resRec.ResearchCode.Trim(), resRec.Exchange.Trim(), resRec.IsWatchListItem, resRec.Result.Trim(), false);
                              }
                              else if (resRec.CloseCallCode.ToUpper() == resRec.OpenCallCode.ToUpper())
                              {
                                  SetResultStatusColor(resRec.ResearchCode.Trim(), resRec.Exchange.Trim(), resRec.IsWatchListItem, resRec.Result.Trim(), true);
                              }
                              else
                              {
                                  SetResultStatusColor(resRec.ResearchCode.Trim(), resRec.Exchange.Trim(), resRec.IsWatchListItem, resRec.Result.Trim(), false);
                              }

                              // Example: index 0 of total 5 shows "1/5" with Previous disabled and
                              // Next enabled; index 4 shows "5/5" with Next disabled; with total 1
                              // both buttons are disabled.
                              txtPopUpTickerCode.Text = (index + 1) + "/" + total;

                              if (index <= 0)
                              {
                                  btnPrevious.IsEnabled = false;
                                  btnPrevious.Foreground = Brushes.Gray;
                              }
                              else
                              {
                                  btnPrevious.IsEnabled = true;
                                  btnPrevious.Foreground = Brushes.White;
                              }

                              if (index >= total - 1)
                              {
                                  btnNext.IsEnabled = false;
                                  btnNext.Foreground = Brushes.Gray;
                              }
                              else
                              {
                                  btnNext.IsEnabled = true;
                                  btnNext.Foreground = Brushes.White;
                              }

                              // The fields are assigned only after every step above succeeded; if
                              // any of those threw, they keep the previous item's values, and a
                              // later popup click acts on that item.
                              _symbol = resRec.ResearchCode;
                              _resultCode = resRec.ResultCode;
                              _exchange = resRec.Exchange;
                              _orderId = resRec.OrderID;

                              //Set Popup Result
                              PopupResult();
                          }
                          catch (Exception ex)
                          {
                              GeneralEvents.Reference.OnLogText(this, "Log: Exception: " + ex.Message + " StackTrace: " + ex.StackTrace);
                          }
                      }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogText(this, "Log: Exception: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        internal void SetPopUpVisibility(Visibility visibility)
        {
            try
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                      new ThreadStart(delegate
                      {
                          Visibility requestedVisibility = visibility;
                      }));
            }
            catch (Exception ex)
            {
                // Builds a longer log line than the other handlers, adding TargetSite and the
                // inner exception text, each guarded so a null becomes an empty part of the
                // string.
                GeneralEvents.Reference.OnLogText(this, "Log: Exception: " + ex.Message + " StackTrace: "
                    + (ex.TargetSite == null ? null : ex.TargetSite.ToString()) + " "
                    + ex.StackTrace + " InnerException: "
                    + (ex.InnerException == null ? null : ex.InnerException.ToString()));
            }
        }

        /// <summary>
        /// Shows only the description grid and hides the footer note, then binds lstDetail to
        /// DescriptionItems; SelectedIndex -1 clears any selection left by the previous item.
        /// </summary>
        void ShowDescription(ResearchPopUpItem resRec)
        {
            grdNSEDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdMCXDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdPositionDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdDescription.Visibility = System.Windows.Visibility.Visible;
            txtFooterNote.Visibility = System.Windows.Visibility.Collapsed;

            txtDescriptionTitle.Text = resRec.DisplayName;
            txtDescription.Text = "Note: " + resRec.PopupFooterText;
            lstDetail.ItemsSource = resRec.DescriptionItems;
            lstDetail.SelectedIndex = -1;

            DateTime callTime = resRec.CallDateTime.ToLocalTime();
            // Same date logic as the popup footer, but joined with " | " instead of " at ".
            txtDescriptionDate.Text = DisplayTime(callTime.Date.ToLocalTime()) + " | " + callTime.ToString("hh:mm tt");
        }

        /// <summary>
        /// Shows only the position grid. The result and exit price fields are visible only for
        /// "MCX", RC12 shows BookedPrice under "Booked At : " instead of Target1, and the action
        /// text is colored by direction.
        /// </summary>
        void ShowPositionDetails(ResearchPopUpItem resRec)
        {
            grdNSEDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdMCXDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdPositionDetails.Visibility = System.Windows.Visibility.Visible;
            grdDescription.Visibility = System.Windows.Visibility.Collapsed;
            txtFooterNote.Visibility = System.Windows.Visibility.Collapsed;

            if (resRec.Exchange.ToUpper().Trim() == "MCX")
            {
                txtResultPos.Visibility = System.Windows.Visibility.Visible;
                lblResultPos.Visibility = System.Windows.Visibility.Visible;
                lblResultSeparatorPos.Visibility = System.Windows.Visibility.Visible;
                ToolTipService.SetToolTip(txtResultPos, resRec.Result);
                lblExitPricePos.Visibility = System.Windows.Visibility.Visible;
                lblExitSeparatorPos.Visibility = System.Windows.Visibility.Visible;
                txtExitPricePos.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                txtResultPos.Visibility = System.Windows.Visibility.Collapsed;
                lblResultPos.Visibility = System.Windows.Visibility.Collapsed;
                lblResultSeparatorPos.Visibility = System.Windows.Visibility.Collapsed;
                lblExitPricePos.Visibility = System.Windows.Visibility.Collapsed;
                lblExitSeparatorPos.Visibility = System.Windows.Visibility.Collapsed;
                txtExitPricePos.Visibility = System.Windows.Visibility.Collapsed;
            }

            txtNamePos.Text = resRec.DisplayName;
            txtActionPos.Text = resRec.Action;
            txtSymbolPos.Text = resRec.ScripName;
            // The order price always uses the two-decimal formatter here, whatever the segment,
            // while the exit, booked and target values are shown as received.
            txtPricePos.Text = CovertPriceToString(resRec.OrderPrice.Trim());
            txtCallTimePos.Text = resRec.CallTime;
            txtExitPricePos.Text = resRec.ExitPrice;

            if (resRec.ResearchCode == "RC12")
            {
                lblTargetPos.Text = "Booked At : ";
                txtTargetPos.Text = resRec.BookedPrice;
            }
            else
            {
                lblTargetPos.Text = "Target : ";
                txtTargetPos.Text = resRec.Target1;
            }

            txtFooterPos.Text = resRec.PopupFooterText;
            txtFooterPos.ToolTip = resRec.PopupFooterText;

            // "BUY" or "LONG" in any case turns the action green and returns early; any other
            // value, including an empty one, falls through to red, and a null Action throws.
            if (resRec.Action.ToUpper().Trim() == "BUY" || resRec.Action.ToUpper().Trim() == "LONG")
            {
                txtActionPos.Foreground = Brushes.Green;
                return;
            }

            txtActionPos.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Hides the position and description grids and shows the footer note only for RC07. It
        /// then fills either the MCX grid and returns, or the NSE grid for any other exchange.
        /// </summary>
        void ShowDetails(ResearchPopUpItem resRec)
        {
            grdPositionDetails.Visibility = System.Windows.Visibility.Collapsed;
            grdDescription.Visibility = System.Windows.Visibility.Collapsed;

            if (resRec.ResearchCode == "RC07")
                txtFooterNote.Visibility = System.Windows.Visibility.Visible;
            else
                txtFooterNote.Visibility = System.Windows.Visibility.Collapsed;

            string segment;

            if (resRec.Exchange.ToUpper().Trim() == "MCX")
            {
                grdNSEDetails.Visibility = System.Windows.Visibility.Collapsed;
                grdMCXDetails.Visibility = System.Windows.Visibility.Visible;

                txtActionMCX.Text = resRec.Action;
                txtSymbolMCX.Text = resRec.ScripName;
                txtCallTimeMCX.Text = resRec.CallTime;

                // The MCX grid shows the update time from UpdateDateTime, whereas the popup footer
                // uses CallDateTime.
                DateTime updateTime = resRec.UpdateDateTime.ToLocalTime();
                txtUpdateTimeMCX.Text = DisplayTime(updateTime.Date.ToLocalTime()) + " | " + updateTime.ToString("hh:mm tt");

                txtFooterMCX.Text = resRec.PopupFooterText;

                segment = resRec.Segment;
                // Segments SEG1 to SEG5 show the exit price with four decimals; any other segment,
                // including null, shows two.
                if (segment == "SEG1" || segment == "SEG2" || segment == "SEG3" || segment == "SEG4" || segment == "SEG5")
                    txtExitPriceMCX.Text = CovertPriceToPreciseString(resRec.ExitPrice);
                else
                    txtExitPriceMCX.Text = CovertPriceToString(resRec.ExitPrice);

                txtFooterMCX.ToolTip = resRec.PopupFooterText;
                ToolTipService.SetToolTip(txtResultMCX, resRec.Result);
                // This early return skips the NSE grid and the action coloring, so the MCX action
                // text keeps its existing foreground.
                return;
            }

            grdNSEDetails.Visibility = System.Windows.Visibility.Visible;
            grdMCXDetails.Visibility = System.Windows.Visibility.Collapsed;

            txtCallTimeNSE.Text = resRec.CallTime;
            txtActionNSE.Text = resRec.Action;
            txtSymbolNSE.Text = resRec.ScripName;

            segment = resRec.Segment;
            // The same segment rule applies to all four NSE prices; each is trimmed first, so a
            // null price field throws before formatting.
            if (segment == "SEG1" || segment == "SEG2" || segment == "SEG3" || segment == "SEG4" || segment == "SEG5")
            {
                txtPriceNSE.Text = CovertPriceToPreciseString(resRec.OrderPrice.Trim());
                txtStopLossNSE.Text = CovertPriceToPreciseString(resRec.StopLoss1.Trim());
                txtTarget1NSE.Text = CovertPriceToPreciseString(resRec.Target1.Trim());
                txtTarget2NSE.Text = CovertPriceToPreciseString(resRec.Target2.Trim());
            }
            else
            {
                txtPriceNSE.Text = CovertPriceToString(resRec.OrderPrice.Trim());
                txtStopLossNSE.Text = CovertPriceToString(resRec.StopLoss1.Trim());
                txtTarget1NSE.Text = CovertPriceToString(resRec.Target1.Trim());
                txtTarget2NSE.Text = CovertPriceToString(resRec.Target2.Trim());
            }

            txtRemarksNSE.Text = resRec.Remarks;
            txtFooterNSE.Text = resRec.PopupFooterText;
            txtFooterNSE.ToolTip = resRec.PopupFooterText;

            // Same coloring rule as the position panel: "BUY" or "LONG" gives green, and anything
            // else gives red.
            if (resRec.Action.ToUpper().Trim() == "BUY" || resRec.Action.ToUpper().Trim() == "LONG")
            {
                txtActionNSE.Foreground = Brushes.Green;
                return;
            }

            txtActionNSE.Foreground = Brushes.Red;
        }

        /// <summary>
        /// Turns a status string into a message and color on the given TextBlock. OP leaves the
        /// block untouched, and a numeric string that is not a defined member reaches the default
        /// "Timeout.". A name that is not a member throws from Enum.Parse, and nothing here catches
        /// it, so the caller must.
        /// </summary>
        static void SetResult(TextBlock txtBlock, string resultString)
        {
            switch ((ResearchUtility.CloseCallStatus)Enum.Parse(typeof(CloseCallStatus), resultString.Trim(), true))
            {
                case CloseCallStatus.T1:
                    txtBlock.Text = "Target 1 Hit.";
                    txtBlock.Foreground = Brushes.Green;
                    break;
                case CloseCallStatus.TA:
                    txtBlock.Text = "Target Achieved.";
                    txtBlock.Foreground = Brushes.Green;
                    break;
                case CloseCallStatus.SL1:
                    txtBlock.Text = "Trailing StopLoss Hit.";
                    txtBlock.Foreground = Brushes.Red;
                    break;
                case CloseCallStatus.SL:
                    txtBlock.Text = "StopLoss Hit.";
                    txtBlock.Foreground = Brushes.Red;
                    break;
                case CloseCallStatus.EX:
                    txtBlock.Text = "Timeout.";
                    txtBlock.Foreground = Brushes.Red;
                    break;
                case CloseCallStatus.BP:
                    txtBlock.Text = "Buy Price Hit.";
                    txtBlock.Foreground = Brushes.Green;
                    break;
                case CloseCallStatus.BL:
                    txtBlock.Text = "Order Cancelled!";
                    txtBlock.Foreground = Brushes.Red;
                    break;
                case CloseCallStatus.OP:
                    break;
                default:
                    txtBlock.Text = "Timeout.";
                    txtBlock.Foreground = Brushes.Red;
                    break;
            }
        }

        static string DisplayTime(DateTime time)
        {
            // Uses the current culture's short date pattern, so the same date reads differently on
            // machines with different regional settings.
            return time.ToShortDateString();
        }

        /// <summary>
        /// Parses with the current culture, then goes through the double's string form into a
        /// decimal before formatting with four places, so "123.4" gives "Rs. 123.4000"; text that
        /// does not parse, such as "NA", comes back trimmed, and null throws on Trim.
        /// </summary>
        static string CovertPriceToPreciseString(string price)
        {
            double actPrice;
            if (Double.TryParse(price.Trim(), out actPrice))
            {
                return string.Format("Rs. {0:0.0000}", Convert.ToDecimal(actPrice.ToString()));
            }
            else
            {
                return price.Trim();
            }
        }

        /// <summary>
        /// Same path with two places: "1234.5" gives "Rs. 1234.50", and "2.345" becomes the decimal
        /// 2.345 and rounds half away from zero to "Rs. 2.35".
        /// </summary>
        static string CovertPriceToString(string price)
        {
            double actPrice;
            if (Double.TryParse(price.Trim(), out actPrice))
            {
                return string.Format("Rs. {0:0.00}", Convert.ToDecimal(actPrice.ToString()));
            }
            else
            {
                return price.Trim();
            }
        }

        void OpenEditSettings()
        {
            // With no subscribers the event is null and nothing happens; a subscriber that throws
            // propagates into the mouse handler.
            if (OnEditPopUpSettings != null)
                OnEditPopUpSettings();
        }

        void MainForm_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering makes the settings image fully opaque; leaving restores the user's
            // ResAlertOpacity setting, so the two handlers must stay paired.
            this.imgStarSettings.Child.Opacity = 1;
        }

        void MainForm_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.imgStarSettings.Child.Opacity = Global.UserSettings.Reference.ResAlertOpacity;
        }

        void PlaceResearchOrder()
        {
            // Uses the research code, result code and order id stored by the last successful
            // ShowPopUP, not anything read from the clicked element.
            ResearchOrderManager.Reference.PlaceResearchOrder(_symbol, _resultCode, _orderId);
        }

        void CloseNotifier()
        {
            try
            {
                // Failures while hiding are logged instead of escaping into the parent window's
                // dispatcher.
                HidePopUp();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogText(this, "Log: Exception: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        #endregion Private Methods

        #region listbox events

        private void lstDetail_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void lstDetail_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox != null)
            {
                bool selectedInd = listBox.IsFocused;
            }
        }

        private void lstDetail_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any left-button release over the list forwards to ResearchEventSetting.ResearchEvent
            // with this notifier as sender and null for both other arguments.
            ResearchEventSetting.ResearchEvent(this, null, null);
        }

        #endregion listbox events

        #region Click Event

        /// <summary>
        /// Hyperlink Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hlDisclaimer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Process.Start hands the configured disclaimer link to the shell; a failure, such
                // as no handler for it, is logged instead of thrown.
                Process.Start(Links.WebLinks.LinkResearchDisclaimer);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogText(this, "Log: Exception: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }
        #endregion Click Event
    }
}
