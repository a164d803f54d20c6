/*
 * Switches the cash report view in response to a requested report name or a market-watch action,
 * and raises the control's events to its host. Each public event stores its handlers in a separate
 * delegate field, and the Raise and DisplayGraph helpers invoke those fields only when they are
 * non-null. The Display overloads set selectors from the request and then call DisplayEOD and/or
 * DisplayAll. For the report-name overloads the order depends on the logged-in user type.
 * Exceptions inside these methods are caught and sent to the logger or GeneralEvents instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Derivatives;
using System.Reflection;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        #region events
        /// <summary>
        /// Each event here uses explicit add/remove accessors that combine or remove the handler on
        /// its own delegate field. Code that raises an event must invoke that field directly, as
        /// the Raise methods below do.
        /// </summary>
        public event OnOpenEODHander OnOpenEODReport
        {
            add { gb += value; }
            remove { gb -= value; }
        }

        public event OnOpenLinkHander OnOpenLink
        {
            add { gd += value; }
            remove { gd -= value; }
        }

        public event OnShtRepReqHandler OnShtRepReq
        {
            add { ge += value; }
            remove { ge -= value; }
        }

        public event OnBuySellHandler OnBuySell
        {
            add { gf += value; }
            remove { gf -= value; }
        }

        public event OnLoggerHandler OnLogger
        {
            add { gg += value; }
            remove { gg -= value; }
        }

        public event OnReportCaptionHandler OnReportCaption
        {
            add { gh += value; }
            remove { gh -= value; }
        }

        public event OnOpenAddScripHandler OnAddScripOpen
        {
            add { gi += value; }
            remove { gi -= value; }
        }

        public event OnTickReqForOrderHandler OnTickReqForOrder
        {
            add { gj += value; }
            remove { gj -= value; }
        }

        public event OnInvokeGraphHandler OnInvokeGraph
        {
            add { gk += value; }
            remove { gk -= value; }
        }

        public event OnInvokeFromViewInCBGraphHandler OnInvokeFromViewInCBGraph
        {
            add { gl += value; }
            remove { gl -= value; }
        }
        #endregion events

        #region methods
        /// <summary>
        /// Marks every dispatcher exception that reaches this handler as handled, after reporting
        /// it with a fixed message. Under WPF's rules, setting Handled stops the default shutdown,
        /// so the application keeps running.
        /// </summary>
        void Dispatcher_UnhandledException(object sender,
                                       System.Windows.Threading.
                                       DispatcherUnhandledExceptionEventArgs
                                       e)
        {
            GeneralEvents.Reference.HandleException(e,
                                             "DSE Sauda login failed");
            e.Handled = true;
        }

        /// <summary>
        ///  This method raise logger event
        /// </summary>
        /// <param name="msg"></param>
        public void RaiseOnLogger(string msg)
        {
            // check if method is subscribed.
            if (gg != null)
            {
                //// raise logather
                gg(this, msg);
            }
        }

        /// <summary>
        /// This method raise the caption event
        /// </summary>
        /// <param name="clientName"></param>
        public void RaiseOnCaption(string clientName)
        {
            // check if method is subscribed.
            if (gh != null)
            {
                // raise report caption.
                gh(this, clientName);
            }
        }

        #region Display Method
        /// <summary>
        /// This method specified which report to be display.
        /// </summary>
        /// <param name="reportName"></param>
        public void DisplayReport(string reportName)
        {
            try
            {
                // The value is cleared first and set again only after Display returns. A name
                // mismatch or an exception therefore leaves it empty rather than holding the
                // previous report.
                Constants.SelectedOldCashReport = string.Empty;
                // The method acts only when the requested name already matches hk.Text. For any
                // other name it does nothing beyond clearing SelectedOldCashReport.
                if (hk.Text.Equals(reportName))
                {
                    selectedTurnOverScrip = "ALL";
                    iu.SelectedIndex = 0;
                    iy.SelectedIndex = 0;
                    ix.SelectedIndex = 0;
                    iz.SelectedIndex = 0;
                    hk.Text = reportName;

                    Display(reportName);
                    Constants.SelectedOldCashReport = reportName;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("Display Report Error : " + Functions.GetErrorMessage(ex));
            }
        }

        /// <summary>
        /// This method used to display graph 
        /// </summary>
        /// <param name="scripName"></param>
        /// <param name="dateStr"></param>
        private void DisplayGraph(string scripName, string dateStr)
        {
            try
            {
                // The conditions are checked left to right, so a null scripName throws at its
                // Length check before the other tests. HandleException receives that exception. An
                // empty date, a null date or no graph subscriber means nothing is raised.
                if (scripName.Length > 0 && dateStr != null && dateStr.Length > 0 && gk != null)
                {
                    gk(this, scripName, dateStr);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(MethodBase.GetCurrentMethod(), ex);
            }
           
        }
        private void DisplayGraphFromViewInCB(string scripName, string dateStr, List<MarketWatchItem> mktMWItems)
        {
            try
            {
                // Uses the same guard as DisplayGraph, and the market watch items are passed
                // through unchanged. Because mktMWItems is not checked, the event can be raised
                // with a null list.
                if (scripName.Length > 0 && dateStr != null && dateStr.Length > 0 && gl != null)
                {
                    gl(this, scripName, dateStr, mktMWItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(MethodBase.GetCurrentMethod(), ex);
            }

        }

        /// <summary>
        /// This method display on the basis of Report name.
        /// </summary>
        /// <param name="reportName"></param>
        private void Display(string reportName)
        {
            try
            {
                // Only the RETAIL branch reads reportName. STAFF and SUPERVISOR always run
                // DisplayEOD and then DisplayAll. BROKER and any unlisted user id display nothing
                // and raise no caption.
                switch (UserInfo.UserId)
                {
                    case Constants.User.RETAIL:
                        // The dynamic path needs both flags. If either is false, retail users
                        // always get the EOD view.
                        if (ConstantFlag.IsUsePriceBreakup && (Global.UserSettings.GetInstance().DynamicRep))
                        {
                            // Pending and BO/CO always use the EOD view, even when the dynamic
                            // path is enabled.
                            if (General.Equals("Pending", reportName) || General.Equals("BO/CO", reportName))
                            {
                                DisplayEOD(this, null);
                            }
                            else
                            {
                                // For any other report, the EOD view is also chosen unless gu is 0
                                // or 1. For example, gu = 2 goes to DisplayEOD.
                                if (gu == 0 || gu == 1)
                                {
                                    DisplayAll(null, null);
                                }
                                else
                                {
                                    DisplayEOD(this, null);
                                }
                            }
                        }
                        else
                        {
                            DisplayEOD(this, null);
                        }
                        // Retail users get an empty caption, which replaces whatever caption a
                        // previous user type may have raised.
                        RaiseOnCaption(string.Empty);
                        break;
                    case Constants.User.STAFF:
                        // The staff caption is raised only when advance orders are disabled. With
                        // advance orders enabled, the caption is left as it was.
                        if (!(Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                        {
                            RaiseOnCaption(Methods.GetSupervisorName() + " - " + Methods.GetSupervisorID() + " - " + Methods.GetUserID());
                        }
                        DisplayEOD(this, null);
                        DisplayAll(null, null);
                        break;
                    case Constants.User.BROKER:
                        break;
                    case Constants.User.SUPERVISOR:
                        RaiseOnCaption(Methods.GetSupervisorName() + " - " + Methods.GetSupervisorID() + " - " + Methods.GetUserID());
                        DisplayEOD(this, null);
                        DisplayAll(null, null);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("Error while checking user : " + Functions.GetErrorMessage(ex));
            }
        }

        /// <summary>
        /// This method call when report is diplayed through MarketWatch.
        /// </summary>
        /// <param name="orderInfo"></param>
        public void Display(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                string mktType = string.Empty;
                // Maps the order's market type to a selector index: NRM gives 1, SLM gives 2, and
                // any other value, including null, gives 0.
                if (General.Equals(orderInfo.MarketType, "NRM"))
                {
                    iy.SelectedIndex = 1;
                }
                else if (General.Equals(orderInfo.MarketType, "SLM"))
                {
                    iy.SelectedIndex = 2;
                }
                else
                {
                    iy.SelectedIndex = 0;
                }
                // The scrip code is added to hf only if hf does not already contain it, so
                // repeated calls do not create duplicates. iu.Text is set to the code on every
                // branch, so a null code sets it to null.
                if (orderInfo.ScripCode != null)
                {
                    if (!hf.Contains(orderInfo.ScripCode))
                    {
                        hf.Add(orderInfo.ScripCode);

                        iu.Text = orderInfo.ScripCode;
                    }
                    else
                    {
                        iu.Text = orderInfo.ScripCode;
                    }
                }
                else
                {
                    iu.Text = orderInfo.ScripCode;
                }
                // The report is afterwards filtered by this scrip rather than by "ALL". A null
                // ScripCode is stored here as-is.
                selectedTurnOverScrip = orderInfo.ScripCode;

                // BUY, NONE and PRICEINQUIRY all open the order history with RECDREQ in iz.
                // POSITIONLOOKUP opens the client portfolio and leaves iz unchanged.
                switch (mktAction)
                {
                    case Constants.MarketWatchAction.BUY:
                    case Constants.MarketWatchAction.NONE:
                        hk.Text = Constants.ORDERHISTORY;
                        iz.Text = Constants.RECDREQ;
                        mktType = Constants.ORDERHISTORY;
                        break;
                    case Constants.MarketWatchAction.PRICEINQUIRY:
                        hk.Text = Constants.ORDERHISTORY;
                        iz.Text = Constants.RECDREQ;
                        mktType = Constants.ORDERHISTORY;
                        break;
                    case Constants.MarketWatchAction.POSITIONLOOKUP:
                        hk.Text = Constants.CLIENTPORTFOLIO;
                        mktType = Constants.CLIENTPORTFOLIO;
                        break;
                    // An unlisted action leaves mktType empty, so Display receives an empty
                    // string. For a retail user on the dynamic path, that empty name falls through
                    // to the gu check.
                    default:
                        break;
                }
                this.Display(mktType);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, unlike the other Display overloads,
                // which use Functions.GetErrorMessage. A null orderInfo ends up here as well.
                RaiseOnLogger(ex.Message);
            }
        }

        /// <summary>
        /// This method call to dsiplay report on the basis ofmarket action
        /// </summary>
        /// <param name="mktAction"></param>
        public void Display(string mktAction, string reportName)
        {
            try
            {
                // As in DisplayReport, nothing happens unless reportName already equals hk.Text.
                if (hk.Text.Equals(reportName))
                {
                    selectedTurnOverScrip = "ALL";
                    // hf is reset to a single "ALL" entry at index 0, dropping any scrip codes
                    // added by the market-watch overload. The later iu.SelectedIndex = 0 runs
                    // after this reset.
                    hf.Clear();
                    hf.Insert(0, "ALL");
                    switch (mktAction)
                    {
                        // Buy and sell order actions both select ORDERB. Both trade report actions
                        // select DSETRDREP. Any other action string is copied into iz.Text
                        // unchanged.
                        case "ORDERB":
                        case "ORDERS":
                            iz.Text = "ORDERB";
                            break;
                        case "DSETRDREP":
                        case "COMNTRDREP":
                            iz.Text = "DSETRDREP";
                            break;
                        default:
                            iz.Text = mktAction;
                            break;
                    }
                    iu.SelectedIndex = 0;
                    ix.SelectedIndex = 0;
                    hk.Text = reportName;
                    // This overload always calls DisplayAll alone. It skips the user-type switch,
                    // DisplayEOD and the caption event that Display(string) would run.
                    DisplayAll(null, null);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.Message);
            }
        }
       #endregion Display Method
      
        #endregion methods
    }
}
