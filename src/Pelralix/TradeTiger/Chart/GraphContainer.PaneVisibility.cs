/*
 * Hides the chart's secondary panes, which are stored in graphInstContainer under the keys OI, V,
 * PCR, WAP, DP and DPercent. For each key present, the method takes that pane's GraphDesigner,
 * sets IsVisible to false, unchecks the matching menu item and calls
 * System_Events.ClearEventInvocations with the same key. The OI pane is handled only when the
 * stock's exchange is one of four segment strings. SetGraph_WMQHY also logs entry and exit, saves
 * the signal parameter monitor of the OI, V and PCR panes before hiding them, and leaves DP and
 * DPercent alone for historical data. Both methods log any exception and do not rethrow it, so the
 * caller never sees the failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Tools;
namespace Pelralix.TradeTiger.Chart{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable{
        /// <summary>
        /// Hides every pane listed above without saving anything, then stops. Panes are handled in
        /// the order OI, V, PCR, WAP, DP, DPercent, so an exception partway leaves the earlier
        /// panes hidden and the later ones as they were.
        /// </summary>
        public void SetGraph_I35(){
            // The outer test only decides whether any pane work is needed, and each key is checked
            // again below before it is read. If no key matches, the method returns without
            // touching menus or events.
            try{if(graphInstContainer.ContainsKey("OI")
                   ||graphInstContainer.ContainsKey("V")
                   ||graphInstContainer.ContainsKey("DP")
                   ||graphInstContainer.ContainsKey("DPercent")
                   ||graphInstContainer.ContainsKey("DQty")
                   ||graphInstContainer.ContainsKey("WAP")
                   ||graphInstContainer.ContainsKey("PCR")){
                    if(graphInstContainer.ContainsKey("OI")){
                        // The exchange is compared by exact string, so any other exchange value
                        // leaves the OI pane visible and its menu item checked.
                        if(this.Stocks.Exchange=="SEGMENT_1"
                           ||this.Stocks.Exchange=="SEGMENT_2"
                           ||this.Stocks.Exchange=="SEGMENT_3"
                           ||this.Stocks.Exchange=="SEGMENT_4"){
                            GraphDesigner graph_OI=graphInstContainer["OI"];
                            graph_OI.IsVisible=false;
                            mnuGraph_OI.Checked=false;
                            // The pane key is also used as the name under which its events are
                            // cleared, so these strings must match the keys used when the events
                            // were registered.
                            System_Events.ClearEventInvocations(this,"OI");
                        }
                    }if(graphInstContainer.ContainsKey("V")){
                        GraphDesigner graph_Volatility=graphInstContainer["V"];
                        graph_Volatility.IsVisible=false;
                        mnuGraph_Volatility.Checked=false;
                        System_Events.ClearEventInvocations(this,"V");
                    }if(graphInstContainer.ContainsKey("PCR")){
                        GraphDesigner graph_PutCallRatio=graphInstContainer["PCR"];
                        graph_PutCallRatio.IsVisible=false;
                        mnuGraph_PutCallRatio.Checked=false;
                        System_Events.ClearEventInvocations(this,"PCR");
                    }if(graphInstContainer.ContainsKey("WAP")){
                        GraphDesigner graph_WeightedAverage=graphInstContainer["WAP"];
                        graph_WeightedAverage.IsVisible=false;
                        System_Events.ClearEventInvocations(this,"WAP");
                        // For WAP the menu item is reset through CheckState, and only when it is
                        // currently checked.
                        if(mnuGraph_WeightedAverage.Checked){
                            mnuGraph_WeightedAverage.CheckState=CheckState.Unchecked;}}
                    if(graphInstContainer.ContainsKey("DP")){
                        GraphDesigner graph_DeliveryPercentage=graphInstContainer["DP"];
                        graph_DeliveryPercentage.IsVisible=false;
                        mnuGraph_DeliveryPercentage.Checked=false;
                        System_Events.ClearEventInvocations(this,"DP");
                    }if(graphInstContainer.ContainsKey("DPercent")){
                        GraphDesigner graph_DeliveryQuantity=graphInstContainer["DPercent"];
                        graph_DeliveryQuantity.IsVisible=false;
                        mnuGraph_DeliveryQuantity.Checked=false;
                        System_Events.ClearEventInvocations(this,"DPercent");
                    }}}catch(Exception ex){
                // The source string names this method so the log entry can be traced back to it.
                // Both the short message and the full exception text are recorded.
                System_Events.LogEntry(GeneralEvents.Reference,null,
                "GraphContainer->SetGraph_I35()"
                ,ex.Message,"Error",ex.ToString());}}
        /// <summary>
        /// Hides the same panes as SetGraph_I35, but first saves the current signal parameter
        /// monitor state of some panes and applies a data-type condition to the delivery panes.
        /// </summary>
        public void SetGraph_WMQHY(){
            try{
                // Entry and end markers are logged through SetEvents. The end marker is written
                // only when no exception occurs, so a missing end entry shows that the method
                // failed partway.
                System_Events.SetEvents(GeneralEvents.Reference,this,"GraphContainer->SetGraph_WMQHY()");
                if(graphInstContainer.ContainsKey("OI")
                   ||graphInstContainer.ContainsKey("V")
                   ||graphInstContainer.ContainsKey("DP")
                   ||graphInstContainer.ContainsKey("DPercent")
                   ||graphInstContainer.ContainsKey("PCR")
                   ||graphInstContainer.ContainsKey("WAP")){
                    if(graphInstContainer.ContainsKey("OI")){
                        if(this.Stocks.Exchange=="SEGMENT_1"
                           ||this.Stocks.Exchange=="SEGMENT_2"
                           ||this.Stocks.Exchange=="SEGMENT_3"
                           ||this.Stocks.Exchange=="SEGMENT_4"){
                            GraphDesigner graph_OI=graphInstContainer["OI"];
                            GraphDesigner graph=graph_OI as GraphDesigner;
                            // The monitor state is saved from the pane's own Stocks before the
                            // pane is hidden and its events are cleared. The same save-then-hide
                            // order is used for V and PCR below, but not for WAP, DP or DPercent.
                            graph.SaveSignalParameterMonitor(graph.Stocks);
                            graph_OI.IsVisible=false;
                            mnuGraph_OI.Checked=false;
                            System_Events.ClearEventInvocations(this,"OI");
                        }
                    }if(graphInstContainer.ContainsKey("V")){
                        GraphDesigner graph_Volatility=graphInstContainer["V"];
                        GraphDesigner graph=graph_Volatility as GraphDesigner;
                        graph.SaveSignalParameterMonitor(graph.Stocks);
                        graph_Volatility.IsVisible=false;
                        mnuGraph_Volatility.Checked=false;
                        System_Events.ClearEventInvocations(this,"V");
                    }if(graphInstContainer.ContainsKey("PCR")){
                        GraphDesigner graph_PutCallRatio=graphInstContainer["PCR"];
                        GraphDesigner graph=graph_PutCallRatio as GraphDesigner;
                        graph.SaveSignalParameterMonitor(graph.Stocks);
                        graph_PutCallRatio.IsVisible=false;
                        mnuGraph_PutCallRatio.Checked=false;
                        System_Events.ClearEventInvocations(this,"PCR");
                    }if(graphInstContainer.ContainsKey("WAP")){
                        GraphDesigner graph_WeightedAverage=graphInstContainer["WAP"];
                        graph_WeightedAverage.IsVisible=false;
                        mnuGraph_WeightedAverage.Checked=false;
                        System_Events.ClearEventInvocations(this,"WAP");
                        if(mnuGraph_WeightedAverage.Checked){
                            mnuGraph_WeightedAverage.CheckState=CheckState.Unchecked;}}
                    if(graphInstContainer.ContainsKey("DP")){
                        // When the stock's GraphDataType is Historical, the DP pane stays visible
                        // and keeps its menu check. The DPercent branch below uses the same
                        // condition.
                        if(this.Stocks.GraphDataType!=Constants.GraphDataType.Historical){
                            GraphDesigner graph_DeliveryPercentage=graphInstContainer["DP"];
                            graph_DeliveryPercentage.IsVisible=false;
                            mnuGraph_DeliveryPercentage.Checked=false;
                            System_Events.ClearEventInvocations(this,"DP");
                        }
                    }if(graphInstContainer.ContainsKey("DPercent")){
                        if(this.Stocks.GraphDataType!=Constants.GraphDataType.Historical){
                            GraphDesigner graph_DeliveryQuantity=graphInstContainer["DPercent"];
                            graph_DeliveryQuantity.IsVisible=false;
                            mnuGraph_DeliveryQuantity.Checked=false;
                            System_Events.ClearEventInvocations(this,"DPercent");
                        }}}
                System_Events.SetEvents(GeneralEvents.Reference,this,"GraphContainer.cs->SetGraph_WMQHY()->End of Method");
            }catch(Exception ex){
                // Errors are logged under this method's name, which has no ".cs" suffix, unlike
                // the end-of-method marker above. Searches of the log must allow for both forms.
                System_Events.LogEntry(GeneralEvents.Reference,null,
                "GraphContainer.cs->SetGraph_WMQHY()"
                ,ex.Message,"Error",ex.ToString());}}}}
