using ActiproSoftware.Windows.Controls.Docking;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Runtime.CompilerServices;
using UAT = Pelralix.TradeTiger.Global.UAT;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Call performance panel. DeclareSepecialScanner is called with the "CALL PERFORMANCE" tab
        /// key to build the client's tradehunterCalls content.
        /// </summary>
        private void SC(string toolWndKey, string layoutName = "")
        {
            try
            {
                string TabKey = "CALL PERFORMANCE";
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time
                    this.la = new ToolWindow();
                    // On first creation the content is declared straight away; the null check
                    // further down covers reuse after the client's content was cleared.
                    TradeTigerClient.Reference.DeclareSepecialScanner(TabKey);
                    this.la.KeyUp += ToolWindow_KeyUp;

                    this.la.AllowClose = true;
                    this.la.AllowDock = true;
                    this.la.AllowFloat = true;

                    this.la.AllowHide = true;
                    this.la.CanAutoHide = false;

                    this.la.IsHidden = false;
                    this.la.CanAttach = true;
                    this.la.CanRaft = true;
                    this.la.XmlTagName = toolWndKey;
                    this.la.Key = toolWndKey;
                    this.la.ConstraintSize = 0;
                    this.la.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.la);
                    this.la.Open(tabbedMdiContainer, Direction.Content);
                }





                else
                {
                    // already exist
                    la = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }

                this.la.Title = "Call Performance";
                // Re-declaring only when null keeps an existing grid and its state when the panel
                // is reopened.
                if (TradeTigerClient.Reference.tradehunterCalls == null)
                {
                    TradeTigerClient.Reference.DeclareSepecialScanner(TabKey);
                }
                this.la.Content = TradeTigerClient.Reference.tradehunterCalls;
                la.Activate();

                //UAT-Product
                UAT.UATModuleOpenTracker trackingobj11852 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERCALLWATCH);
                trackingobj11852.LayoutName = "";
                UAT.UATLogger.Log(trackingobj11852);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on Load_TradeHunterCalls >>Error Message >> ", ex);
            }
        }

        /// <summary>
        /// Trade performance panel. Same pattern as the call performance panel, but with the
        /// "PERFORMANCE" tab key and the tradehunterPerformance content.
        /// </summary>
        private void TC(string toolWndKey, string layoutName = "")
        {
            try
            {
                string TabKey = "PERFORMANCE";
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.lb = new ToolWindow();
                    this.lb.KeyUp += ToolWindow_KeyUp;
                    TradeTigerClient.Reference.DeclareSepecialScanner(TabKey);
                    this.lb.AllowClose = true;
                    this.lb.AllowDock = true;
                    this.lb.AllowFloat = true;

                    this.lb.AllowHide = true;
                    this.lb.CanAutoHide = false;

                    this.lb.IsHidden = false;
                    this.lb.CanAttach = true;
                    this.lb.CanRaft = true;
                    this.lb.XmlTagName = toolWndKey;
                    this.lb.Key = toolWndKey;
                    this.lb.ConstraintSize = 0;
                    this.lb.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.lb);
                    this.lb.Open(tabbedMdiContainer, Direction.Content);
                }

                else
                {
                    // already exist
                    lb = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }

                this.lb.Title = "Performance";
                if (TradeTigerClient.Reference.tradehunterPerformance == null)
                {
                    TradeTigerClient.Reference.DeclareSepecialScanner(TabKey);
                }
                this.lb.Content = TradeTigerClient.Reference.tradehunterPerformance;
                lb.Activate();

                //UAT-Product
                UAT.UATModuleOpenTracker trackingobj11853 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERPERFORMANCEWATCH);
                // This panel records the given layoutName, while the sibling panels above record
                // an empty string.
                trackingobj11853.LayoutName = layoutName;
                UAT.UATLogger.Log(trackingobj11853);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on Load_TradePerformance >>Error Message >> ", ex);
            }
        }

        private void ToolsXLTOption_Click(object sender, RoutedEventArgs e)
        {

            XltOptExtensions.OpenXltOptCallWatch(this, "XLT CALLS", "");

        }

        private void ToolsXLTOptionPerformance_Click(object sender, RoutedEventArgs e)
        {
            XltOptExtensions.OpenXltOptCallPerformance(this, "XLT CALL PERFORMANCE", "");
        }

        /// <summary>
        /// Builds the modal call entry or upload dialog. Nothing happens while lf is non-null, so a
        /// second request while one is open is ignored.
        /// </summary>
        public void CreateXltOptCallGenerationWindow(string toolWndKey, Tuple<XltOptCall, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                if (null == lf)
                {
                    this.lf = new DXWindow();
                    this.lf.Owner = this;
                    this.lf.Width = 650;
                    this.lf.Height = 570;
                    this.lf.WindowStyle = WindowStyle.ToolWindow;
                    this.lf.Title = "XLT Option Call Generation";
                    this.lf.ResizeMode = ResizeMode.NoResize;
                    this.lf.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.lf.KeyDown += (cc, ee) =>
                    {
                        if (ee.Key == Key.Escape)
                        {
                            ((Window)cc).Close();
                        }
                    };
                    // On close both the window and the client's entry control are cleared, so the
                    // next open declares a new control. A stale control could otherwise be reused.
                    this.lf.Closed += (sen, ee) =>
                    {
                        this.lf = null;
                        TradeTigerClient.Reference.xltoptCallGenerate = null;
                    };

                    // Item2 chooses entry or upload mode. For any other code, no content is
                    // declared and xltoptCallGenerate may be null, which makes the
                    // WindowOpenLogging call below throw into the catch.
                    switch (inParams.Item2)
                    {
                        case Constants.TradeRequestTranCode.XltOptCallEntry:
                            this.lf.Title = "XLT Option Call Generation";
                            // The null checks avoid replacing a control that is already declared.
                            // The Closed handler normally leaves it null before this point.
                            if (TradeTigerClient.Reference.xltoptCallGenerate == null)
                            {
                                TradeTigerClient.Reference.OpenOptionCallGeneration(true);
                            }
                            break;
                        case Constants.TradeRequestTranCode.XltOptCallUpload:
                            this.lf.Title = "XLT Option Call Upload";
                            if (TradeTigerClient.Reference.xltoptCallGenerate == null)
                            {
                                TradeTigerClient.Reference.OpenOptionCallGeneration(false);
                            }
                            break;
                    }



                    this.lf.Content = TradeTigerClient.Reference.xltoptCallGenerate;

                    //UAT-Product
                    if (TradeTigerClient.Reference.xltoptCallGenerate.WindowOpenLogging(inParams)) //To do the UAT tracking only when the call is valid to be updated for UATDB                                              
                    {
                        DXWindowExtenstion.ShowDialog(this.lf);
                    }
                    else
                    {
                        // Only the field is cleared here. The client's xltoptCallGenerate is kept
                        // and will be reused by the null checks above on the next open.
                        lf = null;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(">> Exception in CreateXltOptCallGenerationWindow >> Error Message: ", ex);
            }
        }
    }
}
