using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Color= System.Drawing.Color;
using Point= System.Drawing.Point;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Resources = Pelralix.TradeTiger.Global.Constants.Messages;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        public void mnuGraph_PrevHigh_Click(object sender, EventArgs e)
        {
            Toggle_PrevHighLine(Resources.DIRECT);
        }

        public void mnuGraph_PrevLow_Click(object sender, EventArgs e)
        {
            Toggle_PrevLowLine(Resources.DIRECT);
        }

        public void mnuGraph_PrevOpen_Click(object sender, EventArgs e)
        {
            Toggle_PrevOpenLine(Resources.DIRECT);
        }

        public void Toggle_PrevOpenLine(string invikeFrom,bool isEnable = false)
        {
            try
            {
                // A call from Resources.SERVER sets the given state. Any other caller flips the
                // current state, so a repeated call undoes the earlier one.
                if (invikeFrom == Resources.SERVER)
                {
                    this.IsPrevOpen=isEnable;                    
                }
                else
                {
                    this.IsPrevOpen = !this.IsPrevOpen;
                }

                // The menu check mark follows the flag so that the two cannot disagree.
                if (this.IsPrevOpen)
                {
                    this.toolStripPrevOpen.Checked = true;
                }
                else
                {
                    this.toolStripPrevOpen.Checked = false;
                }
                   
                // The chart is redrawn before UpdateLineType, and UpdateLineType is always passed
                // Resources.DIRECT, whatever the caller was.
                this.RedrawChart();
                this.UpdateLineType(this, Resources.DIRECT);
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        public void Toggle_PrevHighLine(string invikeFrom,bool isEnable = false)
        {
            try
            {
                // Same SERVER-set versus toggle rule as Toggle_PrevOpenLine, with toolStripPrevHigh as the menu
                // item.
                if (invikeFrom == Resources.SERVER)
                {
                    this.IsPrevHigh =isEnable;                    
                }
                else
                {
                    this.IsPrevHigh = !this.IsPrevHigh;
                }

                if (this.IsPrevHigh)
                {
                    this.toolStripPrevHigh.Checked = true;
                }
                else
                {
                    this.toolStripPrevHigh.Checked = false;
                }
                this.RedrawChart();
                this.UpdateLineType(this, Resources.DIRECT);
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        public void Toggle_PrevLowLine(string invikeFrom,bool isEnable = false)
        {
            try
            {
                // Same SERVER-set versus toggle rule as Toggle_PrevOpenLine, with toolStripPrevLow as the menu
                // item.
                if (invikeFrom == Resources.SERVER)
                {
                    this.IsPrevLow = isEnable;
                }
                else
                {
                    this.IsPrevLow = !this.IsPrevLow;
                }

                if (this.IsPrevLow)
                {
                    this.toolStripPrevLow.Checked = true;
                }
                else
                {
                    this.toolStripPrevLow.Checked = false;
                }
                this.RedrawChart();
                this.UpdateLineType(this, Resources.DIRECT);
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }
    }
}
