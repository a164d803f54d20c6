/*
 * Keeps the chart container's context menu in step with the instrument being charted.
 * UpdateGraphMenu reads GraphKey (exchange, data type, company id) and ChartMode to show, hide,
 * enable and check menu items, and removes studies from graphInstContainer that the current data
 * type or exchange does not offer. HideUnhideGraphBaseContainerMenu sets the date-range strip of
 * the enclosing GraphBaseContainer, moving onto the UI thread when needed, and OrderMenuVisibility
 * sets the order entries from a set of exchange checks. AdvancedHideStudy and AdvancedUnHideStudy
 * recompute paneOrder for studies in graphInstContainer when a sub-chart study is hidden or shown.
 * Every method except OrderMenuVisibility logs and swallows its exceptions.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Pelralix.TradeTiger.Chart.Properties;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Zip;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The user control for storing the graphs and studies, as per the requirement .
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Sets the menu from GraphKey and ChartMode in one pass, with one branch for intraday data
        /// and one for all other data types, so calling it again after GraphKey changes overwrites
        /// the earlier state. It also removes studies from graphInstContainer that the chosen
        /// branch does not allow, which means it changes the chart as well as the menu.
        /// </summary>
        private void UpdateGraphMenu()
        {
            try
            {
                // bbm is shown only for a real company (CompanyID not -1) and only when this is
                // not the load-chart container.
                if (this.GraphKey.CompanyID != -1 && !this.IsLoadChartContainer)
                {
                    this.bbm.Visible = true;
                }
                else
                {
                    this.bbm.Visible = false;
                }
                this.linesToolStripMenuItem.Enabled = true;
                this.mnuGraph_RemoveLines.Enabled = true;
                // Keys are upper-cased before comparing, so the match ignores case. Because &&
                // binds tighter than ||, bec is shown when an OI study exists at any interval, or
                // when a put-call-ratio study exists and Is_10SecondsInterval returns true.
                if (this.graphInstContainer.Count((KeyValuePair<string, GraphDesigner> grInfo) => grInfo.Key.ToUpper() == "STUDY=OI") > 0 || this.graphInstContainer.Count((KeyValuePair<string, GraphDesigner> grInfo) => grInfo.Key.ToUpper() == "STUDY=PUTCALLRATIO") > 0 && Is_10SecondsInterval())
                {
                    this.bec.Visible = true;
                }
                else
                {
                    this.bec.Visible = false;
                }
                // Both branches set the same five items, so each call leaves them fully determined
                // by ChartMode.
                if (this.ChartMode == WinFormChartConstant.Mode.ATC)
                {
                    this.noteToolStripMenuItem.Visible = true;
                    this.bbb.Enabled = false;
                    this.bbc.Enabled = false;
                    this.bcf.Enabled = false;
                    this.bcg.Enabled = false;
                }
                else
                {
                    this.noteToolStripMenuItem.Visible = false;
                    this.bbb.Enabled = true;
                    this.bbc.Enabled = true;
                    this.bcf.Enabled = true;
                    this.bcg.Enabled = true;
                }
                // Later branches may set mnuGraph_OI again. For example, intraday "MCX" keeps the
                // true set here because its branch never touches the item, while intraday "MCXFUT"
                // stays hidden from this line.
                if (this.GraphKey.Exchange == "MCXFUT" || this.GraphKey.Exchange == "MCXCOM" || this.GraphKey.Exchange == "CDECUR" || this.GraphKey.Exchange == "CDE")
                {
                    this.mnuGraph_OI.Visible = false;
                }
                else
                {
                    this.mnuGraph_OI.Visible = true;
                }
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.Intraday)
                {
                    this.bar.Visible = true;
                    this.bcy.Visible = true;
                    this.bcq.Visible = false;
                    this.bas.Visible = true;
                    this.bbd.Visible = true;
                    this.bbe.Visible = true;
                    this.mnuGraph_AdjustCorpAction.Visible = true;
                    // Within intraday data, the two F&O exchange codes hide the corporate-action
                    // item that was just shown.
                    if (this.GraphKey.Exchange == "NFO" || this.GraphKey.Exchange == "NSEFO")
                    {
                        this.mnuGraph_AdjustCorpAction.Visible = false;
                    }
                    this.bca.Visible = true;
                    this.bbb.Visible = true;
                    this.bbc.Visible = true;
                    this.bcb.Visible = false;
                    this.bbj.Visible = true;
                    this.bcc.Visible = false;
                    this.bbk.Visible = false;
                    this.mnuGraph_WeightedAverage.Visible = false;
                    this.bcc.Visible = true;
                    // On NSE intraday the two adx items take the place of volume. If a volume pane
                    // exists, the menu item is clicked once to run its handler and then hidden.
                    if (this.GraphKey.Exchange == "NSE")
                    {
                        this.bbn.Visible = true;
                        this.bbo.Visible = true;
                        this.mnuGraph_OI.Visible = false;
                        this.mnuGraph_Volatility.Visible = false;
                        this.mnuGraph_PutCallRatio.Visible = false;
                        this.mnuGraph_DeliveryPercentage.Visible = false;
                        this.mnuGraph_DeliveryQuantity.Visible = false;
                        this.mnuGraph_WeightedAverage.Visible = false;
                        if (this.graphInstContainer.ContainsKey("volume"))
                        {
                            // PerformClick does nothing on an item whose Visible property is false,
                            // so the click comes before hiding it.
                            this.mnuVolume.PerformClick();
                            this.mnuVolume.Visible = false;
                        }
                        // Each adx check mark mirrors isActiveStudy of its entry and is cleared
                        // when the entry is absent.
                        if (this.graphInstContainer.ContainsKey("study=adx&adx"))
                        {
                            this.bbn.Checked = this.graphInstContainer["study=adx&adx"].isActiveStudy;
                        }
                        else
                        {
                            this.bbn.Checked = false;
                        }
                        if (this.graphInstContainer.ContainsKey("study=adx&adx1"))
                        {
                            this.bbo.Checked = this.graphInstContainer["study=adx&adx1"].isActiveStudy;
                        }
                        else
                        {
                            this.bbo.Checked = false;
                        }
                    }
                    else
                    {
                        // On intraday charts outside NSE, both adx items are hidden and both adx
                        // studies are removed. RemoveStudy is called whether or not those keys
                        // exist.
                        this.bbn.Visible = false;
                        this.bbo.Visible = false;
                        this.mnuVolume.Visible = true;
                        this.RemoveStudy("study=adx&adx");
                        this.RemoveStudy("study=adx&adx1");
                        // For the MCX codes, the volatility and put-call items are offered, but
                        // any existing logvolatility or putcallratio study is removed, so the
                        // chart always reaches this state without them.
                        if (this.GraphKey.Exchange == "MCXFUT" || this.GraphKey.Exchange == "MCXCOM" || this.GraphKey.Exchange == "MCX")
                        {
                            this.mnuGraph_Volatility.Visible = true;
                            this.mnuGraph_PutCallRatio.Visible = true;
                            this.mnuGraph_DeliveryPercentage.Visible = false;
                            this.mnuGraph_DeliveryQuantity.Visible = false;
                            this.mnuGraph_WeightedAverage.Visible = false;
                            if (this.graphInstContainer.ContainsKey("study=logvolatility"))
                            {
                                this.RemoveStudy("study=logvolatility");
                            }
                            if (this.graphInstContainer.ContainsKey("study=putcallratio"))
                            {
                                this.RemoveStudy("study=putcallratio");
                            }
                        }
                        else if (this.GraphKey.Exchange == "NFO")
                        {
                            this.mnuGraph_OI.Visible = false;
                            this.mnuGraph_Volatility.Visible = false;
                            this.mnuGraph_PutCallRatio.Visible = false;
                            this.mnuGraph_DeliveryPercentage.Visible = true;
                            this.mnuGraph_DeliveryQuantity.Visible = true;
                            this.mnuGraph_WeightedAverage.Visible = false;
                            if (this.graphInstContainer.ContainsKey("study=deliverypercentage"))
                            {
                                this.RemoveStudy("study=deliverypercentage");
                            }
                            if (this.graphInstContainer.ContainsKey("study=deliveryquantity"))
                            {
                                this.RemoveStudy("study=deliveryquantity");
                            }
                        }
                        else
                        {
                            // On the remaining exchanges the volume check mark mirrors the volume
                            // entry's isActiveStudy, or is cleared when there is no volume entry.
                            this.mnuVolume.Visible = true;
                            if (this.graphInstContainer.ContainsKey("volume"))
                            {
                                this.mnuVolume.Checked = this.graphInstContainer["volume"].isActiveStudy;
                            }
                            else
                            {
                                this.mnuVolume.Checked = false;
                            }
                            this.mnuGraph_OI.Visible = false;
                            this.mnuGraph_Volatility.Visible = false;
                            this.mnuGraph_PutCallRatio.Visible = false;
                            this.mnuGraph_DeliveryPercentage.Visible = false;
                            this.mnuGraph_DeliveryQuantity.Visible = false;
                            this.mnuGraph_WeightedAverage.Visible = false;
                            if (this.graphInstContainer.ContainsKey("study=deliverypercentage"))
                            {
                                this.RemoveStudy("study=deliverypercentage");
                            }
                            if (this.graphInstContainer.ContainsKey("study=deliveryquantity"))
                            {
                                this.RemoveStudy("study=deliveryquantity");
                            }
                        }
                    }
                }
                else
                {
                    // This branch covers every data type other than intraday. Tick data hides bcy,
                    // and every other such type shows it.
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                    {
                        this.bcy.Visible = false;
                    }
                    else
                    {
                        this.bcy.Visible = true;
                    }
                    // bcq is offered only when a company is set, that is when CompanyID is not -1.
                    if (this.GraphKey.CompanyID == -1)
                    {
                        this.bcq.Visible = false;
                    }
                    else
                    {
                        this.bcq.Visible = true;
                    }
                    this.bas.Visible = true;
                    this.bbd.Visible = true;
                    this.bbe.Visible = false;
                    this.mnuGraph_AdjustCorpAction.Visible = false;
                    // Only daily data offers the corporate-action adjustment. Its check mark is
                    // taken from CorpActionAdjusted == 1, so any other value shows it unchecked.
                    if (this.GraphKey.GraphDataType == Constants.GraphDataType.Daily)
                    {
                        this.mnuGraph_AdjustCorpAction.Visible = true;
                    }
                    this.mnuGraph_AdjustCorpAction.Checked = this.GraphKey.CorpActionAdjusted == 1;
                    this.bca.Visible = false;
                    this.bbb.Visible = true;
                    this.bbc.Visible = true;
                    this.bcb.Visible = true;
                    this.bbj.Visible = true;
                    this.bcc.Visible = true;
                    this.bbk.Visible = true;
                    // Outside intraday, bbn and bbo stay visible only while they are checked, so
                    // an unchecked adx item disappears here.
                    if (this.bbn.Checked)
                    {
                        this.bbn.Visible = true;
                    }
                    else
                    {
                        this.bbn.Visible = false;
                    }
                    if (this.bbo.Checked)
                    {
                        this.bbo.Visible = true;
                    }
                    else
                    {
                        this.bbo.Visible = false;
                    }
                    this.mnuVolume.Visible = true;
                    // The adx studies survive a non-intraday chart only on NSE.
                    if (this.GraphKey.Exchange != "NSE")
                    {
                        this.RemoveStudy("study=adx&adx");
                        this.RemoveStudy("study=adx&adx1");
                    }
                    this.mnuGraph_OI.Visible = false;
                    this.mnuGraph_Volatility.Visible = false;
                    this.mnuGraph_PutCallRatio.Visible = false;
                    this.mnuGraph_DeliveryPercentage.Visible = false;
                    this.mnuGraph_DeliveryQuantity.Visible = false;
                    this.mnuGraph_WeightedAverage.Visible = true;
                    // Delivery, volatility, put-call and OI studies are all intraday-only here, so
                    // any that exist are removed.
                    if (this.graphInstContainer.ContainsKey("study=deliverypercentage"))
                    {
                        this.RemoveStudy("study=deliverypercentage");
                    }
                    if (this.graphInstContainer.ContainsKey("study=deliveryquantity"))
                    {
                        this.RemoveStudy("study=deliveryquantity");
                    }
                    if (this.graphInstContainer.ContainsKey("study=logvolatility"))
                    {
                        this.RemoveStudy("study=logvolatility");
                    }
                    if (this.graphInstContainer.ContainsKey("study=putcallratio"))
                    {
                        this.RemoveStudy("study=putcallratio");
                    }
                    if (this.graphInstContainer.ContainsKey("study=oi"))
                    {
                        this.RemoveStudy("study=oi");
                    }
                    // The volume item's text follows isActiveStudy. When there is no volume entry,
                    // the text stays as it was.
                    if (this.graphInstContainer.ContainsKey("volume"))
                    {
                        if (this.graphInstContainer["volume"].isActiveStudy)
                        {
                            this.mnuVolume.Text = "Hide Volume";
                        }
                        else
                        {
                            this.mnuVolume.Text = "Show Volume";
                        }
                    }
                    // ToList makes the loop walk a copy of the values, so removing entries from
                    // graphInstContainer inside the loop does not disturb the enumeration.
                    foreach (GraphDesigner item in this.graphInstContainer.Values.ToList())
                    {
                        if (string.Equals(item.StudyName, "VWAP"))
                        {
                            this.RemoveStudy(item.StudyName);
                        }
                    }
                    // For example, CompanyID 5 clears the check and removes the study, while
                    // CompanyID -1, 0 or 1 leaves both as they are.
                    if (this.GraphKey.CompanyID > 1)
                    {
                        if (this.mnuGraph_WeightedAverage.Checked)
                        {
                            this.mnuGraph_WeightedAverage.CheckState = CheckState.Unchecked;
                        }
                        if (this.graphInstContainer.ContainsKey("study=weightedaverage"))
                        {
                            this.RemoveStudy("study=weightedaverage");
                        }
                    }
                }
                // These two calls run after all the settings above, so anything they change on the
                // same items takes effect over this method's choices.
                RefreshMenu(this, this.GraphKey.Exchange, this.IsGraphLocked(this.GraphKey));
                UpdateMenuItems(this);
            }
            catch (Exception ex)
            {
                // The error is logged with a null sender, and items set before the failure keep
                // their new state.
                GeneralEvents.Reference.WriteErrorLog(null, "UpdateGraphMenu : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the date-range strip of the GraphBaseContainer for intraday and other non-tick
        /// data and hides it for tick data. Non-intraday charts also hide bar.
        /// </summary>
        public void HideUnhideGraphBaseContainerMenu()
        {
            try
            {
                // A container not yet placed in a parent changes nothing.
                if (this.Parent == null)
                {
                    return;
                }
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.Intraday)
                {
                    // The container is looked up as the parent of the parent form's parent. If
                    // that control is not a GraphBaseContainer, the as cast yields null and
                    // nothing changes. If ParentForm is null, the exception is caught and logged.
                    GraphBaseContainer mdiClientParent = this.ParentForm.Parent.Parent as GraphBaseContainer;
                    if (mdiClientParent != null)
                    {
                        // When called from another thread, BeginInvoke queues the change on the UI
                        // thread and returns without waiting, so the strip may change after this
                        // method has returned.
                        if (this.InvokeRequired)
                        {
                            this.BeginInvoke(new MethodInvoker(delegate
                            {
                                if (mdiClientParent != null)
                                {
                                    mdiClientParent.tsDateRangeSub.Visible = true;
                                }
                            }));
                        }
                        else if (mdiClientParent != null)
                        {
                            mdiClientParent.tsDateRangeSub.Visible = true;
                        }
                    }
                }
                else
                {
                    // UpdateGraphMenu shows bar for intraday charts, and this line hides it for
                    // all other data types.
                    this.bar.Visible = false;
                    GraphBaseContainer graphBaseContainer = this.ParentForm.Parent.Parent as GraphBaseContainer;
                    if (graphBaseContainer != null)
                    {
                        if (this.InvokeRequired)
                        {
                            // The queued delegate reads GraphKey when it runs on the UI thread,
                            // not when it is queued.
                            this.BeginInvoke(new MethodInvoker(delegate
                            {
                                if (this.GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                                {
                                    graphBaseContainer.tsDateRangeSub.Visible = false;
                                }
                                else
                                {
                                    graphBaseContainer.tsDateRangeSub.Visible = true;
                                }
                            }));
                        }
                        else if (this.GraphKey.GraphDataType == Constants.GraphDataType.Tick)
                        {
                            if (graphBaseContainer != null)
                            {
                                graphBaseContainer.tsDateRangeSub.Visible = false;
                            }
                        }
                        else
                        {
                            graphBaseContainer.tsDateRangeSub.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(null, "HideUnhideGraphBaseContainerMenu : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Order-related items follow four exchange checks. There is no try block here, so an
        /// exception from those helpers reaches the caller.
        /// </summary>
        public void OrderMenuVisibility(string exchangeName, string scripName)
        {
            bool flag = OrderServices_is_NseFullMarket(exchangeName, scripName);
            bool flag2 = IsOptionToOrder(exchangeName);
            // The quick-order item is hidden on every call.
            this.quickOrderToolStripMenuItem.Visible = false;
            // When neither check passes, only the parent order item is hidden, and its sub-items
            // keep whatever visibility earlier calls gave them.
            if (flag2 || flag)
            {
                this.mnuGraph_Order.Visible = true;
                if (flag)
                {
                    this.NRML_Order.Visible = true;
                    this.MIS_Order.Visible = true;
                    // For example, "BSECASH" with the full-market check true and the option check
                    // false shows the order menu with NRML, MIS, CNC and NRMLMTF all hidden.
                    if (exchangeName != null && (exchangeName == "BSECASH" || exchangeName == "BSECUR"))
                    {
                        this.NRML_Order.Visible = false;
                        this.MIS_Order.Visible = false;
                    }
                    else
                    {
                        // The two captions are reset each time these items are shown.
                        this.NRML_Order.Text = "NRML";
                        this.MIS_Order.Text = "MIS";
                    }
                }
                else
                {
                    this.NRML_Order.Visible = false;
                    this.MIS_Order.Visible = false;
                }
                if (flag2)
                {
                    this.CNC_Order.Visible = true;
                    this.NRMLMTF_Order.Visible = true;
                }
                else
                {
                    this.CNC_Order.Visible = false;
                    this.NRMLMTF_Order.Visible = false;
                }
            }
            else
            {
                this.mnuGraph_Order.Visible = false;
            }
            if (IsSuspendOrResume(exchangeName))
            {
                this.mnuGraph_Surveillans.Visible = true;
            }
            else
            {
                this.mnuGraph_Surveillans.Visible = false;
            }
            // Both multiple-order items follow the same check. The early return only skips the
            // lines that hide them.
            if (IsFnOMultipleOrderAllowed(exchangeName))
            {
                this.multipleOrderToolStripMenuItem.Visible = true;
                this.cancelmultipleOrderToolStripMenuItem.Visible = true;
                return;
            }
            this.multipleOrderToolStripMenuItem.Visible = false;
            this.cancelmultipleOrderToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// When gr is a sub-chart, another study sharing gr's Order may be passed to
        /// someEventHandler with false, and every active study below gr moves up by
        /// gr.SubplaneSize. gr itself gets paneOrder 0 in every case, sub-chart or not.
        /// </summary>
        public void AdvancedHideStudy(GraphDesigner gr)
        {
            try
            {
                if (GraphContainer_IsSubChart(gr))
                {
                    foreach (GraphDesigner current in this.graphInstContainer.Values)
                    {
                        // This finds the other studies whose Order equals gr's. The first one,
                        // unless it is the price study, is passed to someEventHandler with false.
                        List<GraphDesigner> list = this.graphInstContainer.Values.Where(data => data.Order == gr.Order && data.StudyName != gr.StudyName).ToList();
                        if (list.Count >= 1 && list[0].StudyName != "price")
                        {
                            someEventHandler(list[0], false);
                        }
                        // For example, with gr at Order 2 and SubplaneSize 1, an active study at
                        // Order 4 gets paneOrder 3. The new value comes from Order, not from the
                        // study's current paneOrder.
                        if (current.isActiveStudy && current.Order > gr.Order)
                        {
                            current.paneOrder = current.Order - gr.SubplaneSize;
                        }
                    }
                }
                gr.paneOrder = 0;
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "AdvancedHideStudy : " + ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex2)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "AdvancedHideStudy : " + ex2.Message + " : " + ex2.StackTrace);
            }
        }

        /// <summary>
        /// Picks grMain's pane. A sub-chart goes after all other active sub-charts. Any other study
        /// goes into the pane of the entry named by RetrieveSubmenu for its StudyGroup, or into the
        /// price pane when that name is null or empty.
        /// </summary>
        public void AdvancedUnHideStudy(GraphDesigner grMain)
        {
            try
            {
                string text = Convert.ToString(this.RetrieveSubmenu(grMain.StudyGroup));
                if (GraphContainer_IsSubChart(grMain))
                {
                    // num starts at 1 and adds the SubplaneSize of each other active sub-chart.
                    // For example, two such sub-charts of sizes 1 and 2 give grMain paneOrder 4.
                    int num = 1;
                    foreach (GraphDesigner current in this.graphInstContainer.Values)
                    {
                        if (GraphContainer_IsSubChart(current) && current.StudyName != grMain.StudyName)
                        {
                            num += (current.isActiveStudy ? current.SubplaneSize : 0);
                        }
                    }
                    grMain.paneOrder = num;
                    // Studies at Order 0 whose StudyGroup names grMain are its companions. The
                    // first one is passed to someEventHandler with true and placed at
                    // grMain.Order, not at the paneOrder just computed.
                    List<GraphDesigner> list = this.graphInstContainer.Values.Where(data => data.Order == 0 && data.StudyGroup == grMain.StudyName).ToList();
                    if (list.Count >= 1)
                    {
                        someEventHandler(list[0], true);
                        list[0].paneOrder = grMain.Order;
                    }
                }
                else if (text != null && text.Length > 0)
                {
                    // The named entry must be in graphInstContainer. If the lookup fails, the
                    // exception is logged below and grMain.paneOrder keeps its old value.
                    GraphDesigner graphDesigner = this.graphInstContainer[text];
                    grMain.paneOrder = graphDesigner.Order;
                }
                else
                {
                    // An entry keyed "price" is expected here, and grMain takes that entry's Order
                    // as its pane.
                    GraphDesigner graphDesigner2 = this.graphInstContainer["price"];
                    grMain.paneOrder = graphDesigner2.Order;
                }
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "AdvancedUnHideStudy : " + ex.Message + " : " + ex.StackTrace);
            }
            catch (Exception ex2)
            {
                GeneralEvents.Reference.WriteErrorLog(this, "AdvancedUnHideStudy : " + ex2.Message + " : " + ex2.StackTrace);
            }
        }
    }
}
