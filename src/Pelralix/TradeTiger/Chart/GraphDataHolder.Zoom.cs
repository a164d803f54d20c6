using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDataHolder
    {
        /// <summary>
        /// Narrows the window by moving only the start forward; the end stays fixed. Returns false
        /// when the control flag is set, the window is already at the minimum width, or an error
        /// occurs.
        /// </summary>
        public bool ZoomIn(bool control)
        {
            if (!control)
            {
                try
                {
                    if ((this.EndRecord - this.StartRecord) <= MinNoofTickWhileZoom)
                    {
                        return false;
                    }
                    // Step is 18% of the current span in integer math: a span of 100 gives 18, a
                    // span of 20 gives 3.
                    int t = ((this.EndRecord - this.StartRecord) * 18 ) / 100;
                    // The stored step has a floor of 5, but the start below moves by the raw t,
                    // which can be smaller.
                    NoOfTickToBeMoved = t < 5 ? 5 : t;


                    // Start is not advanced to within 10 records of the data end; in that case it
                    // still returns true with no change.
                    if (this.StartRecord + t < parentContainer.ChartBaseData.Count + this.ReservedTickSpace - 10)
                    {
                        this.StartRecord = this.StartRecord + t;
                        // Width counts both ends, so start 20 and end 99 give 80.
                        No_Tick_OnScreen_Zoom = this.EndRecord - this.StartRecord + 1;
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Widens the window by moving only the start back toward record 0; returns false once
        /// start is already 0, true for the control path.
        /// </summary>
        public bool ZoomOut(bool control)
        {
            if (!control)
            {
                // 29-03-2012 - No of tik to be visible while zoom in or out
                if (this.StartRecord <= 0)
                {
                    return false;
                }
                // Step is 22% of the span, floored at 5: a span of 50 gives 11, a span of 10 gives
                // 5.
                int t = ((this.EndRecord - this.StartRecord) * 22) / 100;
                NoOfTickToBeMoved = t < 5 ? 5 : t;

                // Start is clamped at 0, so the last zoom out may move it by less than the step.
                this.StartRecord = (this.StartRecord - NoOfTickToBeMoved) < 0 ? 0 : this.StartRecord - NoOfTickToBeMoved;
                No_Tick_OnScreen_Zoom = this.EndRecord - this.StartRecord + 1;
                return true;

            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Start record of the data to be presented in the context.
        /// </summary>
        public int StartRecord
        {
            get { return startRecord; }
            set 
            { 
                // Every assignment pushes a stack entry unless isFromTemplate is set, so methods
                // that change the window push one entry per StartRecord write.
                startRecord = value;
                if (parentContainer != null)
                {
                    if (!this.isFromTemplate)
                    {
                        parentContainer.SaveGraphDataToStack();
                    }
                }
                
            }
        }
    }
}
