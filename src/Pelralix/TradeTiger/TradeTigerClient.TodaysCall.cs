/*
 * Creates the research panels on first use and routes their events into shared handlers of this
 * partial class. Each Init method builds its control only while the field holding it is null.
 * Later calls therefore reuse the same instance and never attach handlers twice. The two watch
 * controls share the node-click, close-call, add-scrip, graph and depth handlers. Today's call
 * wraps chart and depth requests in its own methods. Market-price requests from the research call
 * control are answered synchronously by writing the fetched price back into that same control.
 */
namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.Research.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    public sealed partial class TradeTigerClient
    {

        internal void InitResearchCallWindow()
        {
            // The null check makes a second call a no-op, so it neither builds a new control nor
            // subscribes the handlers again.
            if (this.ResearchCallControlWindow == null)
            {
                this.ResearchCallControlWindow = new ResearchCallControl();
                this.ResearchCallControlWindow.OnAddScrip += new ResearchCallControl.OnOpenAddScripHandler(this.OpenTodaysCallWindow);
                this.ResearchCallControlWindow.OnMarketPriceRequest += new ResearchCallControl.OnMarketPriceRequestHandler(this.RequestResearchMarketPrice);
                this.ResearchCallControlWindow.OnResearchCall += new ResearchCallControl.OnResearchCallHandler(this.UpdateResearchResponse);
                this.ResearchCallControlWindow.OnResearchUnlock += new ResearchCallControl.OnUnlockHandler(this.UnlockTodaysCall);
                // This runs after every handler is attached, so any event the control raises while
                // setting itself up already reaches this class.
                this.ResearchCallControlWindow.SetUIControl();
            }
        }

        private void UnlockTodaysCall()
        {
            this.UnlockModule("TODAYS_CALL");
        }

        private void RequestResearchMarketPrice(object sender, string tranCode, string requestType)
        {
            // The sender is ignored and the fetched price goes straight back to the field's
            // control. This handler is only attached after InitResearchCallWindow assigns that
            // field.
            this.ResearchCallControlWindow.UpdateMarketPrice(this.GetResearchMarketPrice(tranCode, requestType, Constants.RequestTranCode.ResearchMarketPrice));
        }

        private void OpenTodaysCallWindow()
        {
            this.ShowToolWindow("TODAYS_CALL");
        }

        private void OnResearchOrderPlaced(IOrder order)
        {
        }

        private void OpenResearchReportLink()
        {
            // The link constant is fixed, so every OnOpenLink event opens the same target,
            // whichever watch raised it.
            WebLinks.OpenLink(MainWindow.Reference, "", WebLinks.LinkResearchRptKnowthisProduct);
        }

        internal void InitTodaysCall()
        {
            // This uses the same create-once guard as InitResearchCallWindow.
            if (this.UCTodaysCall == null)
            {
                this.UCTodaysCall = new UCTodaysCalls();
                this.UCTodaysCall.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCTodaysCall.OnGraphView += new UCTodaysCalls.OnGraphViewHandler(this.OpenTodaysCallChart);
                // Update-call requests reuse the node-click handler, so an update and a node click
                // are handled identically.
                this.UCTodaysCall.OnUpdateCall += new UCTodaysCalls.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCTodaysCall.OnCloseCall += new UCTodaysCalls.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCTodaysCall.OnMarketDepth += new UCTodaysCalls.OnMarketDepthHandler(this.OpenTodaysCallMarketDepth);
                // OnAddScrip is a static event on the type rather than on UCTodaysCall. The null
                // guard limits this subscription to the first creation of the control.
                UCTodaysCalls.OnAddScrip += new UCTodaysCalls.OnAddScripHandler(this.OnResearchAddScrip);
            }
        }

        private void OpenTodaysCallMarketDepth(object sender, OrderEventArgs e)
        {
            // The event is re-raised with this client as sender, so OnResearchMarketDepth never
            // sees the control that raised it.
            this.OnResearchMarketDepth(this, e);
        }

        private void OpenTodaysCallChart(object sender, OrderEventArgs e)
        {
            // When UserInfo.ShowChart is false, the chart request is dropped without any message.
            if (UserInfo.ShowChart)
            {
                this.InvokeGraph(e.ExchangeName, e.ScripCode, false, false, false, false, null, null);
            }
        }

        internal void InitStrategyWatch()
        {
            // This wires the same nine events to the same handlers as InitCommWatch. Unlike
            // today's call, graph and depth requests go straight to OnResearchGraphView and
            // OnResearchMarketDepth, with no ShowChart check here.
            if (this.UCStrategyWat == null)
            {
                this.UCStrategyWat = new UCStrategyWatch();
                this.UCStrategyWat.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCStrategyWat.OnAddScrip += new UCStrategyWatch.OnAddScripHandler(this.OnResearchAddScrip);
                this.UCStrategyWat.OnAddScripAdvMktSummary += new UCStrategyWatch.OnAddScripAdvMktSummaryHandler(this.OnResearchAddScripAdvMktSummary);
                this.UCStrategyWat.OnGraphView += new UCStrategyWatch.OnGraphViewHandler(this.OnResearchGraphView);
                this.UCStrategyWat.OnMarketDepth += new UCStrategyWatch.OnMarketDepthHandler(this.OnResearchMarketDepth);
                this.UCStrategyWat.OnUpdateCall += new UCStrategyWatch.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCStrategyWat.OnCloseCall += new UCStrategyWatch.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCStrategyWat.OnUnLock += new UCStrategyWatch.OnUnLockHandler(this.UnlockResearch);
                this.UCStrategyWat.OnOpenLink += new UCStrategyWatch.OnOpenLinkHandler(this.OpenResearchReportLink);
            }
        }

        private void UnlockResearch(string moduleName)
        {
            // The watch control supplies the module name, unlike UnlockTodaysCall, which always
            // passes TODAYS_CALL.
            this.UnlockModule(moduleName);
        }

        internal void InitCommWatch()
        {
            // Repeated calls leave the existing control and its subscriptions untouched.
            if (this.UCCommWat == null)
            {
                this.UCCommWat = new UCCommWatch();
                this.UCCommWat.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCCommWat.OnAddScrip += new UCCommWatch.OnAddScripHandler(this.OnResearchAddScrip);
                this.UCCommWat.OnAddScripAdvMktSummary += new UCCommWatch.OnAddScripAdvMktSummaryHandler(this.OnResearchAddScripAdvMktSummary);
                this.UCCommWat.OnMarketDepth += new UCCommWatch.OnMarketDepthHandler(this.OnResearchMarketDepth);
                this.UCCommWat.OnGraphView += new UCCommWatch.OnGraphViewHandler(this.OnResearchGraphView);
                this.UCCommWat.OnUpdateCall += new UCCommWatch.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCCommWat.OnCloseCall += new UCCommWatch.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCCommWat.OnUnLock += new UCCommWatch.OnUnLockHandler(this.UnlockResearch);
                this.UCCommWat.OnOpenLink += new UCCommWatch.OnOpenLinkHandler(this.OpenResearchReportLink);
            }
        }
    }
}
