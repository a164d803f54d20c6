#region NameSpaces ...

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Size = System.Drawing.Size;

#endregion

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// This function raises the OnAdd to Price Alter Event to Add Live Price
        /// to the Price Alert Window
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        public void mnuGraph_AddPriceAlert_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler receives the chart's current Symbol and Exchange. With no
                // subscriber, the click does nothing.
                if (axl != null)
                {
                    axl(GraphKey.Symbol, Exchange);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.IsOpenOrderToWatchListFailed + ex.ToString());
            }
        }

        /// <summary>
        /// This Function Is Called On the Trackerball Property Changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        public void trackerBallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Tracker-ball mode turns the cross-hair off and clears any selected indicator
                // before the menu state is updated.
                isCrossHair = false;
                Cursor = Cursors.Default;
                ClearIndicatorSelection(this, IndicatorType.Select);
                // The menu and tool strip belong to the UI thread. From another thread, the update
                // is queued with BeginInvoke and may run after invokefrom is set below.
                if (InvokeRequired)
                {
                    MethodInvoker mul = delegate
                    {
                        // The container is expected three levels up in the parent chain. If it is
                        // not a GraphBaseContainer, the menu checks and tooltip are left
                        // unchanged.
                        var containerRef = Parent.Parent.Parent as GraphBaseContainer;
                        if (containerRef != null)
                        {
                            containerRef.tsMousePointerMain.ToolTipText = ConstantNests.TrackerBallToolTip;
                            trackerBallToolStripMenuItem.Checked = true;
                            crossHairToolStripMenuItem.Checked = false;
                            containerRef.SetupMouseCursor();
                        }
                    };
                    BeginInvoke(mul);
                }
                else
                {
                    var containerRef = Parent.Parent.Parent as GraphBaseContainer;
                    if (containerRef != null)
                    {
                        containerRef.tsMousePointerMain.ToolTipText = ConstantNests.TrackerBallToolTip;
                        trackerBallToolStripMenuItem.Checked = true;
                        crossHairToolStripMenuItem.Checked = false;
                        containerRef.SetupMouseCursor();
                    }
                }
                // invokefrom records where the switch came from: OnSequenceChanged when sender is
                // null, and the toolbar tag for a mouse-click sender. In all other cases it is the
                // sender's text.
                if (sender == null)
                {
                    invokefrom = ConstantNests.OnSequenceChanged;
                }
                else if (sender.ToString() == ConstantNests.TrackerFromMIMouseClick)
                {
                    invokefrom = ConstantNests.TrackerSetupToolbar;
                }
                else
                {
                    invokefrom = sender.ToString();
                }
                // Indicator templates are applied after invokefrom is set, so they see the source
                // of this call.
                ApplyTemplatesForIndicators(this, this.invokefrom);
            }
            catch (InvalidEnumArgumentException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.TrackerBallEvent + ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.TrackerBallEvent + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnEvent(this, ConstantNests.TrackerBallEvent + ex.ToString());
            }
        }
    }
}
