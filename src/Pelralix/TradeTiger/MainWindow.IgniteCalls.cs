using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using System;
using System.Windows;
using System.Windows.Input;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    // The Ignite and XLT call watch and call performance panes: the handlers of the Ignite calls (ToolsIgniteCallsWatch_Click,
    // ToolsIgniteCallPerformance_Click, which no ribbon item wires) and the panes' builders (CreateIgniteCallPerformToolWindow,
    // CreateIgniteCallWatchToolWindow). The builders dock the panes in dockSiteMain's tabbedMdiContainer; the panes are
    // loaded by the client's builders CreateIgniteCallPerform, CreateXltCallPerform, CreateCallWatch and LoadXltPicksCalls;
    // the XLT performance's flags are IsInitByVis and IsCallLogVis; the tracking object comes from
    // UATTableLogger.Instance.GetTrackingObject, and errors go to _log.WriteErrorLog. The ribbon's XLT calls watch and call
    // performance items (MainWindow.ToolsXLTCallsWatch_Click and ToolsXLTCallPerformance_Click) reach the builders through
    // the layout selections beside them.
    public partial class MainWindow
    {
        private void ToolsIgniteCallsWatch_Click(object sender, RoutedEventArgs e)
        {
            ToolsavedLayoutSelection(this, LcDasCollection.Controls.WindowKeys.IgniteCallsWatch, Constants.eAccessModule.IgniteCalls, "");

        }
        private void ToolsIgniteCallPerformance_Click(object sender, RoutedEventArgs e)
        {
            ToolsavedPerformanceLayoutSelection(this, LcDasCollection.Controls.WindowKeys.IgniteCallPerformance, Constants.eAccessModule.IgniteCalls, "");
        }

        /// <summary>
        /// Opens the call watch pane of the module (the Ignite or XLT calls, CreateIgniteCallWatchToolWindow) under the key,
        /// with the layout name its open note carries.
        /// </summary>
        private void ToolsavedLayoutSelection(MainWindow window, string toolWndKey, Constants.eAccessModule type, string layoutName)
        {
            window.CreateIgniteCallWatchToolWindow(toolWndKey, type, layoutName);
        }

        /// <summary>
        /// Opens the call performance pane of the module (CreateIgniteCallPerformToolWindow) under the key, with the layout name
        /// its open note carries.
        /// </summary>
        private void ToolsavedPerformanceLayoutSelection(MainWindow window, string toolWndKey, Constants.eAccessModule type, string layoutName)
        {
            window.CreateIgniteCallPerformToolWindow(toolWndKey, type, layoutName);
        }

        public void CreateIgniteCallPerformToolWindow(string toolWndKey, Constants.eAccessModule type, string layoutName = "")
        {
            try
            {

                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    this.kr = new ToolWindow();
                    this.kr.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);
                    this.kr.CanClose = true;
                    this.kr.CanFloat = true;
                    this.kr.CanAutoHide = true;
                    this.kr.CanDockAsTabbedDocument = true;
                    this.kr.CanDockAsToolWindow = false;
                    this.kr.CanDockAsMdiDocument = false;
                    this.kr.CanTogglePinState = true;
                    this.kr.CanHide = true;
                    this.kr.Name = toolWndKey;
                    this.kr.Tag = toolWndKey;
                    this.kr.TabIndex = 0;
                    this.dockSiteMain.ToolWindows.Add(this.kr);
                    this.kr.Dock(this.tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    this.kr = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                }
                // Title, content and the open flag are set only for IgniteCalls or XLTCalls; for
                // any other module a new window stays empty and untitled.
                if (type == Constants.eAccessModule.IgniteCalls)
                {
                    this.kr.Title = " : Ignite Call Performance";
                    Constants.IsIgPerformanceOpen = true;
                    Constants.optionChainVM.CreateIgniteCallPerform();
                    this.kr.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.igniteCallPerformsVM;
                }
                else if (type == Constants.eAccessModule.XLTCalls)
                {
                    this.kr.Title = " : XLT Call Performance";
                    Constants.IsXltPerformanceOpen = true;
                    Constants.optionChainVM.CreateXltCallPerform();
                    this.kr.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.xltCallPerformsVM;
                    Constants.optionChainVM.xltCallPerformsVM.IsInitByVis = true;
                    Constants.optionChainVM.xltCallPerformsVM.IsCallLogVis = true;
                }
                this.kr.Focus();
                // The usage tag always reports IgniteCallsPerformance, even when the XLT branch
                // ran.
                UATResearch_Open objUatResearchOpen = (UATResearch_Open)UATTableLogger.Instance.GetTrackingObject(1);
                objUatResearchOpen.LayoutName = layoutName;
                objUatResearchOpen.ReportType = TTModules.IgniteCallsPerformance;
                AddTagForUATLog(objUatResearchOpen);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateIgniteCallPerformToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
        public void CreateIgniteCallWatchToolWindow(string toolWndKey, Constants.eAccessModule type, string layoutName = "")
        {
            try
            {
                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    this.ks = new ToolWindow();
                    this.ks.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);
                    this.ks.CanClose = true;
                    this.ks.CanFloat = true;
                    this.ks.CanAutoHide = true;
                    this.ks.CanDockAsTabbedDocument = true;
                    this.ks.CanDockAsToolWindow = false;
                    this.ks.CanDockAsMdiDocument = false;
                    this.ks.CanTogglePinState = true;
                    this.ks.CanHide = true;
                    this.ks.Name = toolWndKey;
                    this.ks.Tag = toolWndKey;
                    this.ks.TabIndex = 0;
                    this.ks.IsPinned = false;
                    this.dockSiteMain.ToolWindows.Add(this.ks);
                    this.ks.Dock(this.tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    this.ks = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                }
                if (type == Constants.eAccessModule.IgniteCalls)
                {
                    Constants.IsIgniteCallsWatchOpen = true;
                    Constants.optionChainVM.CreateCallWatch();
                    this.ks.Title = " : Ignite Calls Watch";
                    this.ks.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.igniteCallWatch;
                }
                else if (type == Constants.eAccessModule.XLTCalls)
                {
                    Constants.optionChainVM.LoadXltPicksCalls();
                    Constants.IsXltCallWatchOpen = true;
                    this.ks.Title = " : XLT Calls Watch";
                    this.ks.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.xltPicks;
                }
                // The calls-window-open event fires after the content is chosen, using the current
                // module from GetTTModule.
                Constants.IsCallsWindowOpenEvent(Constants.GetTTModule());
                this.ks.Focus();
                UATResearch_Open objUatresearchOpen = (UATResearch_Open)UATTableLogger.Instance.GetTrackingObject(1);
                objUatresearchOpen.LayoutName = layoutName;
                objUatresearchOpen.ReportType = TTModules.IgniteCallsIdeas;
                AddTagForUATLog(objUatresearchOpen);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateIgniteCallPerformToolWindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred, ex);
            }
        }
    }
}
