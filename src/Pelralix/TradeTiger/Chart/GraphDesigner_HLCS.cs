/*
 * Draws one price series as candlesticks on a Graphics surface. It reads four parallel series from
 * the IStudy held in grpType and maps each value to a screen y inside the client area. DrawGrp
 * sets the clip area, returns early when dblMin and dblMax both hold the -9999 sentinel, and
 * registers the graph with clsGraphMapping when isSelfGraph is set. It then walks the data indices
 * from graphData.iBarIndex to graphData.iMaxIndex, giving each bar a wick between high and low and
 * a filled body between open and close, clamped to the client rectangle and handed to
 * SetLabelToCandleStick. blnLogScale selects a log10 price axis instead of a linear one, and both
 * paths share the same clamping and body rules.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// Reads scale and layout state that must already be set for this paint: dblMin, dblMax,
        /// graphData, intXPosition, parent.intGraphBarInterval and the client-area fields. Nothing
        /// here computes them; the method only turns them into pixels.
        /// </summary>
        private void DrawGrp(Graphics graph)
        {             
             // The four GDI+ objects are declared outside the try so that finally can dispose
             // whichever were created before an exception or an early return. Null means not yet
             // created.
             System.Drawing.SolidBrush brushLabel = null ;
             System.Drawing.SolidBrush brushGreen=null ;
             System.Drawing.SolidBrush brushRed=null ;
             System.Drawing.Font fontLabel = null ;
            
             
            try
            {
            
                // SetClipArea runs before the sentinel check, so it is applied to the surface even
                // when the method returns without drawing any bars.
                SetClipArea(graph);



                // Both bounds at -9999 means no scale is available. Returning here still passes
                // through finally, where all four objects are still null and nothing is disposed.
                if (this.dblMin == -9999 && this.dblMax == -9999)
                {
                    return;
                }

                // blnLogScale is copied into blnISBarchart, and that local chooses between the
                // log10 branch and the linear branch. It is also passed to clsGraphMapping both
                // before and after the bars are drawn.
                bool blnISBarchart = this.blnLogScale;
                if (this.isSelfGraph)
                {
                    // Registration with clsGraphMapping happens before any bar is drawn.
                    // ToolTipForDataAsPerMovements is called after every bar, and both calls
                    // happen only when isSelfGraph is set.
                    clsGraphMapping.AddGraph(this, graph, MappingContainer(parent), blnISBarchart);
                    if (parent.oGraphHelper.GetGraphType() == Pelralix.TradeTiger.Global.Constants.GraphDataType.TIGGRAPH_COMPARE)
                    {
                        DrawFitToScreenLabel(graph);
                    }
                }
                float fltX = 0, fltOpen, fltHigh, fltLow, fltClose;
                float scalled = 0;
                float scalled_open = 0;
                // Horizontal width in pixels of one bar slot; bar centres and body widths are both
                // derived from it.
                float barInterval = parent.intGraphBarInterval;

                brushRed = new SolidBrush(greenPen.Color);
                brushGreen = new SolidBrush(redPen.Color);

                // p starts as greenPen and is reassigned for each bar. Its colour fills the body,
                // and the pen itself is passed to SetLabelToCandleStick.
                Pen p = greenPen;
                // Linear pixels per price unit: the drawable height (graph area minus the label
                // strip) divided by the price range. Example: fltGraphAreaHeight 400, label height
                // 20, dblMin 100, dblMax 110 gives 380 / 10 = 38 px per unit. A zero range makes
                // this floating-point division infinite or NaN rather than throwing. The log
                // branch overwrites the value.
                float dScaller = (this.fltGraphAreaHeight - recClientAreaLabel.Height) / (this.dblMax - this.dblMin);
                // 1-based slot number of the next bar on screen, kept apart from the data index I.
                // The first index that has data therefore lands in slot 1 whatever iBarIndex is.
                int IndexCounter = 1; 

                if (parent.oCandleStick != null)
                {
                    // The dictionary is emptied at the start of every pass, before any bar is
                    // processed. The null check lets the method run when no oCandleStick is
                    // attached.
                    Pelralix.TradeTiger.Global.clsGen.ClearHashTable(parent.oCandleStick.dicToolTip); //Clear current ToolTip data
                }

                if (blnISBarchart)
                {
                    // Log10 is undefined at zero and below, so a non-positive dblMin is replaced
                    // by 0.01 as the floor of the log axis (log10 of 0.01 is -2).
                    double loMinY = 0.01;
                    if (this.dblMin > 0)
                        loMinY = this.dblMin;
                    else
                        loMinY = 0.01;

                    // Log axis bounds. Example: dblMin 10 and dblMax 1000 give MinY 1 and MaxY 3.
                    // With 380 px of drawable height, dScaller becomes 380 / 2 = 190 px per
                    // decade.
                    float MinY = (float)Math.Log10(loMinY);
                    float MaxY = (float)Math.Log10(this.dblMax);
                    dScaller = (this.fltGraphAreaHeight - recClientAreaLabel.Height) / (MaxY - MinY);


                    // grpType must implement IStudy. A failed cast raises InvalidCastException,
                    // which the general handler below logs.
                    IStudy iHLCSTudy = (IStudy)this.grpType;

                    // The series fetched with token 42343, which feeds fltHigh, drives both the
                    // empty check and the per-index bound. The other three series are read at the
                    // same index I, so they must be at least as long as this one.
                    if (iHLCSTudy.Data[clsGen.GetToken(42343)].Count > 0)
                    {
                        // A negative iBarIndex skips the loop entirely, so only the caption is
                        // drawn.
                        if (graphData.iBarIndex >= 0)
                        {
                            // The range is inclusive of iMaxIndex. An index past the end of the
                            // bounding series is skipped without advancing IndexCounter.
                            for (int I = graphData.iBarIndex; I <= graphData.iMaxIndex; I++)
                            {
                                if (iHLCSTudy.Data[clsGen.GetToken(42343)].Count > I)
                                {
                                    // Centre of the current slot. With intXPosition 50 and
                                    // barInterval 10, slot 1 sits at x 55 and slot 2 at x 65.
                                    fltX = intXPosition + IndexCounter * barInterval - barInterval / 2;
                                    IndexCounter++;

                                    // In log mode every value becomes its log10 before mapping.
                                    // scalled_open keeps the open value for the colour test after
                                    // scalled is reused for high, low and close. Math.Log10 gives
                                    // -Infinity for zero and NaN for negative input.
                                    scalled = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42330)][I]));
                                    scalled_open = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42330)][I]));

                                    // Screen y grows downward. A value equal to MinY lands at
                                    // ClientAreaTop + fltClientAreaHeight, and each log unit above
                                    // MinY moves dScaller pixels up. Example at 190 px per decade:
                                    // price 100 has log 2, one decade above MinY 1, so y is 190 px
                                    // above that base.
                                    fltOpen = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - MinY == 0 ? 0 : (scalled - MinY) * dScaller);

                                    scalled = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42343)][I]));

                                    fltHigh = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - MinY == 0 ? 0 : (scalled - MinY) * dScaller);

                                    scalled = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42356)][I]));

                                    fltLow = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - MinY == 0 ? 0 : (scalled - MinY) * dScaller);

                                    scalled = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I]));
                                    // Holds the close as a log value, not a pixel, so the colour
                                    // test compares prices. Log10 is increasing, so comparing logs
                                    // gives the same order as comparing raw prices.
                                    float fltCloseActual = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I]));

                                    fltClose = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - MinY == 0 ? 0 : (scalled - MinY) * dScaller);

                                    scalled = (float)Math.Log10(Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I == 0 ? 0 : I - 1]));

                                    // Body height in pixels from the unclamped open and close,
                                    // with a floor of 1 so a very small body still shows as a 1 px
                                    // bar. Some cases below recompute it or set it to zero after
                                    // clamping.
                                    float nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));

                                    // Green when close is above open, red otherwise, so a bar
                                    // whose close equals its open is drawn red.
                                    if (fltCloseActual > scalled_open)   //close>open
                                    {
                                        p = greenPen;
                                        // Half the body width is 40% of the slot, so the body
                                        // covers 80% of barInterval. With barInterval 10, wdth is
                                        // 4 and the body spans fltX - 4 to fltX + 4.
                                        float wdth = barInterval * 40 / 100;

                                        // Clamp the wick ends. A y below the bottom edge is pinned
                                        // to recClientArea.Bottom, and a y above ClientAreaTop is
                                        // pinned to ClientAreaTop. A bar that is partly off scale
                                        // is cut at the edge instead of drawn outside it.
                                        float fltVariable = fltLow;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltLow = recClientArea.Bottom;
                                        }
                                        fltVariable = fltHigh;
                                        if (fltHigh > this.RecClientArea.Bottom)
                                        {
                                            fltHigh = recClientArea.Bottom;
                                        }
                                        if (fltLow < this.ClientAreaTop)
                                        {
                                            fltLow = this.ClientAreaTop;
                                        }
                                        if (fltHigh < this.ClientAreaTop)
                                        {
                                            fltHigh = this.ClientAreaTop;
                                        }
                                        // False only when high and low were both pinned to the
                                        // top, meaning the whole range sits above the visible
                                        // scale; no wick is drawn then. A range wholly below the
                                        // scale still reaches DrawLine, with both ends at the
                                        // bottom edge.
                                        if (fltHigh != fltLow || fltHigh != this.ClientAreaTop)
                                        {
                                            // A bar whose centre is at or past the right edge is
                                            // neither drawn nor labelled, although IndexCounter
                                            // has already advanced for it.
                                            if (fltX < this.RecClientArea.Right)
                                                graph.DrawLine(greenPen, fltX, fltHigh, fltX, fltLow);
                                        }
                                        // Open and close are clamped by the same rules before the
                                        // body is drawn, so the body never extends past the client
                                        // area.
                                        fltVariable = fltOpen;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltOpen = recClientArea.Bottom;
                                        }
                                        fltVariable = fltClose;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltClose = recClientArea.Bottom;
                                        }
                                        if (fltOpen < this.ClientAreaTop)
                                        {
                                            fltOpen = this.ClientAreaTop;
                                        }
                                        if (fltClose < this.ClientAreaTop)
                                        {
                                            fltClose = this.ClientAreaTop;
                                        }

                                        // Close lies lower on screen than open, so the rectangle
                                        // starts at fltOpen and extends down by nh. If clamping
                                        // moved close to the bottom or open to the top, nh is
                                        // rebuilt from the clamped pair so the body stops at the
                                        // edge. Example: open at y 300 and close at y 450 with the
                                        // bottom at 420 pins close to 420, and nh becomes 120
                                        // instead of 150.
                                        if (fltClose > fltOpen)
                                        {
                                            if (fltClose == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltOpen == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltOpen, 2 * wdth, nh);
                                                // Passes the data index, the first visible index,
                                                // the centre x, the body top, the half width (the
                                                // same 40% of barInterval as wdth), the body height,
                                                // the clamped wick ends and the pen.
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltOpen, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }


                                        }
                                        else if (fltClose < fltOpen)
                                        {
                                            // Close lies higher on screen than open, so the
                                            // rectangle starts at fltClose. nh is rebuilt when
                                            // open was pinned to the bottom or close to the top.
                                            if (fltOpen == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltClose == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else
                                        {
                                            // Open and close share one y after clamping. If that y
                                            // is an edge, the whole body was off scale and nh
                                            // becomes 0. Otherwise both values were already equal
                                            // before clamping, so nh keeps its floor of 1 and the
                                            // bar shows as a 1 px line.
                                            if (fltOpen == this.RecClientArea.Bottom || fltClose == this.ClientAreaTop)
                                                nh = 0;
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                    }
                                    else   // close<=open
                                    {
                                        // The red branch repeats the green branch with redPen,
                                        // including the same wick and body clamping.
                                        p = redPen;
                                        float wdth = barInterval * 40 / 100;
                                        float fltVariable = fltLow;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltLow = recClientArea.Bottom;
                                        }
                                        fltVariable = fltHigh;
                                        if (fltHigh > this.RecClientArea.Bottom)
                                        {
                                            fltHigh = recClientArea.Bottom;
                                        }
                                        if (fltLow < this.ClientAreaTop)
                                        {
                                            fltLow = this.ClientAreaTop;
                                        }
                                        if (fltHigh < this.ClientAreaTop)
                                        {
                                            fltHigh = this.ClientAreaTop;
                                        }
                                        // As in the green branch, the wick is skipped only when
                                        // high and low both sit on the top edge.
                                        if (fltHigh != fltLow || fltHigh != this.ClientAreaTop)
                                        {
                                            if (fltX < this.RecClientArea.Right)
                                                graph.DrawLine(redPen, fltX, fltHigh, fltX, fltLow);

                                        }
                                        fltVariable = fltOpen;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltOpen = recClientArea.Bottom;
                                        }
                                        fltVariable = fltClose;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltClose = recClientArea.Bottom;
                                        }
                                        if (fltOpen < this.ClientAreaTop)
                                        {
                                            fltOpen = this.ClientAreaTop;
                                        }
                                        if (fltClose < this.ClientAreaTop)
                                        {
                                            fltClose = this.ClientAreaTop;
                                        }

                                        // The body is anchored at fltOpen. Its height is rebuilt
                                        // from the clamped values when an end was pinned to an
                                        // edge.
                                        if (fltClose > fltOpen)
                                        {
                                            if (fltClose == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltOpen == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltOpen, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltOpen, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else if (fltClose < fltOpen)
                                        {
                                            // The body is anchored at fltClose, with the same
                                            // edge-based recomputation of nh.
                                            if (fltOpen == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltClose == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else
                                        {
                                            // A flat body on an edge gets zero height; a flat body
                                            // inside the area keeps the 1 px floor.
                                            if (fltOpen == this.RecClientArea.Bottom || fltClose == this.ClientAreaTop)
                                                nh = 0;
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The linear branch keeps the structure of the log branch but maps raw prices,
                    // using dScaller from the raw dblMin to dblMax range.
                    IStudy iHLCSTudy = (IStudy)this.grpType;

                    if (iHLCSTudy.Data[clsGen.GetToken(42343)].Count > 0)	// candle
                    {
                        if (graphData.iBarIndex >= 0)
                        {
                            for (int I = graphData.iBarIndex; I <= graphData.iMaxIndex; I++)
                            {
                                if (iHLCSTudy.Data[clsGen.GetToken(42343)].Count > I)
                                {
                                    fltX = intXPosition + IndexCounter * barInterval - barInterval / 2;
                                    IndexCounter++;
                                    scalled = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42330)][I]);
                                    scalled_open = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42330)][I]);
                                    // Example at 38 px per unit with dblMin 100: an open of 105
                                    // lands 5 × 38 = 190 px above ClientAreaTop +
                                    // fltClientAreaHeight. dblMax lands dScaller × (dblMax -
                                    // dblMin) above that base, which is the graph area height
                                    // minus the label strip.
                                    fltOpen = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - this.dblMin == 0 ? 0 : (scalled - this.dblMin) * dScaller);

                                    scalled = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42343)][I]);
                                    fltHigh = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - this.dblMin == 0 ? 0 : (scalled - this.dblMin) * dScaller);

                                    scalled = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42356)][I]);
                                    fltLow = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - this.dblMin == 0 ? 0 : (scalled - this.dblMin) * dScaller);

                                    scalled = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I]);
                                    // The raw close is kept apart from its pixel position so that
                                    // the colour test compares prices, not screen coordinates.
                                    float fltCloseActual = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I]);
                                    fltClose = this.ClientAreaTop + this.fltClientAreaHeight - (scalled - this.dblMin == 0 ? 0 : (scalled - this.dblMin) * dScaller);

                                    scalled = Convert.ToSingle(iHLCSTudy.Data[clsGen.GetToken(42367)][I == 0 ? 0 : I - 1]);
                                    // Pre-clamp body height with the same 1 px floor as in the log
                                    // branch.
                                    float nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));


                                    // Raw close against raw open: a higher close picks greenPen,
                                    // and an equal or lower close picks redPen.
                                    if (fltCloseActual > scalled_open)   //close>open
                                    {
                                        p = greenPen;
                                        // Half body width, 40% of the slot, matching the log
                                        // branch.
                                        float wdth = barInterval * 40 / 100;



                                        // Wick ends are pinned to recClientArea.Bottom and
                                        // ClientAreaTop exactly as in the log branch.
                                        float fltVariable = fltLow;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltLow = recClientArea.Bottom;
                                        }
                                        fltVariable = fltHigh;
                                        if (fltHigh > this.RecClientArea.Bottom)
                                        {
                                            fltHigh = recClientArea.Bottom;
                                        }
                                        if (fltLow < this.ClientAreaTop)
                                        {
                                            fltLow = this.ClientAreaTop;
                                        }
                                        if (fltHigh < this.ClientAreaTop)
                                        {
                                            fltHigh = this.ClientAreaTop;
                                        }
                                        // The wick is skipped only when both ends sit on the top
                                        // edge.
                                        if (fltHigh != fltLow || fltHigh != this.ClientAreaTop)
                                        {
                                            if (fltX < this.RecClientArea.Right)
                                                graph.DrawLine(greenPen, fltX, fltHigh, fltX, fltLow);
                                        }
                                        // Open and close are clamped before the body is placed.
                                        fltVariable = fltOpen;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltOpen = recClientArea.Bottom;
                                        }
                                        fltVariable = fltClose;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltClose = recClientArea.Bottom;
                                        }
                                        if (fltOpen < this.ClientAreaTop)
                                        {
                                            fltOpen = this.ClientAreaTop;
                                        }
                                        if (fltClose < this.ClientAreaTop)
                                        {
                                            fltClose = this.ClientAreaTop;
                                        }

                                        // The body starts at fltOpen. nh is rebuilt from the
                                        // clamped pair when close hit the bottom or open hit the
                                        // top.
                                        if (fltClose > fltOpen)
                                        {
                                            if (fltClose == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltOpen == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltOpen, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltOpen, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else if (fltClose < fltOpen)
                                        {
                                            // The body starts at fltClose. nh is rebuilt when open
                                            // hit the bottom or close hit the top.
                                            if (fltOpen == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltClose == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else
                                        {
                                            // A zero-height body is drawn when the flat pair sits
                                            // on an edge; otherwise it is a 1 px line.
                                            if (fltOpen == this.RecClientArea.Bottom || fltClose == this.ClientAreaTop)
                                                nh = 0;
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                    }
                                    else   // close<=open
                                    {
                                        // The red case of the linear branch, identical to the
                                        // green case apart from the pen.
                                        p = redPen;
                                        float wdth = barInterval * 40 / 100;
                                        float fltVariable = fltLow;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltLow = recClientArea.Bottom;
                                        }
                                        fltVariable = fltHigh;
                                        if (fltHigh > this.RecClientArea.Bottom)
                                        {
                                            fltHigh = recClientArea.Bottom;
                                        }
                                        if (fltLow < this.ClientAreaTop)
                                        {
                                            fltLow = this.ClientAreaTop;
                                        }
                                        if (fltHigh < this.ClientAreaTop)
                                        {
                                            fltHigh = this.ClientAreaTop;
                                        }
                                        // The same top-edge rule decides whether the wick is
                                        // drawn.
                                        if (fltHigh != fltLow || fltHigh != this.ClientAreaTop)
                                        {
                                            if (fltX < this.RecClientArea.Right)
                                                graph.DrawLine(redPen, fltX, fltHigh, fltX, fltLow);

                                        }
                                        // Open and close clamping, as above.
                                        fltVariable = fltOpen;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltOpen = recClientArea.Bottom;
                                        }
                                        fltVariable = fltClose;
                                        if (fltVariable > this.RecClientArea.Bottom)
                                        {
                                            fltClose = recClientArea.Bottom;
                                        }
                                        if (fltOpen < this.ClientAreaTop)
                                        {
                                            fltOpen = this.ClientAreaTop;
                                        }
                                        if (fltClose < this.ClientAreaTop)
                                        {
                                            fltClose = this.ClientAreaTop;
                                        }

                                        // The body is anchored at fltOpen, with nh rebuilt after
                                        // edge clamping.
                                        if (fltClose > fltOpen)
                                        {
                                            if (fltClose == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltOpen == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltOpen, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltOpen, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else if (fltClose < fltOpen)
                                        {
                                            // The body is anchored at fltClose, with nh rebuilt
                                            // after edge clamping.
                                            if (fltOpen == this.RecClientArea.Bottom)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltClose == this.ClientAreaTop)
                                                nh = Math.Abs((float)(fltClose - fltOpen)) < 1 ? 1 : Math.Abs((float)(fltClose - fltOpen));
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                        else
                                        {
                                            // Flat pair: nh is 0 on an edge and keeps its floor of
                                            // 1 elsewhere.
                                            if (fltOpen == this.RecClientArea.Bottom || fltClose == this.ClientAreaTop)
                                                nh = 0;
                                            if (fltX < this.RecClientArea.Right)
                                            {
                                                graph.FillRectangle(new SolidBrush(p.Color), fltX - wdth, fltClose, 2 * wdth, nh);
                                                SetLabelToCandleStick(I, graphData.iBarIndex, fltX, fltClose, barInterval * 40 / 100, nh, graph, fltHigh, fltLow, p);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs after every bar has been drawn and labelled, so clsGraphMapping sees the
                // finished bars of this pass.
                if (this.isSelfGraph)
                {
                    clsGraphMapping.ToolTipForDataAsPerMovements(this, graph, blnISBarchart);
                }

                // Alpha 110 out of 255 over the system colour makes the caption semi-transparent
                // over the bars beneath it.
                brushLabel = new SolidBrush(System.Drawing.Color.FromArgb(110, clsTiger.oSysColor.clrFrnClrOpenTradeSt));
       
                // A size 10 font from clsFonts; it is disposed in finally together with the
                // caption brush.
                fontLabel = clsFonts.GetFont(clsGen.GetToken(6203),10);

                // The caption is drawn last so it sits on top of the bars. Its x is 100 px left of
                // half the client width (width 800 gives x 300), and its y is 20 px above the
                // client bottom.
                graph.DrawString(clsGen.GetToken(46584), fontLabel, brushLabel, (float)this.fltClientAreaWidth / 2 - 100, recClientArea.Bottom - 20);

            }
            catch (ArgumentOutOfRangeException oOE)
            {
                // Logs the message, a separator token and the stack trace without rethrowing.
                // Drawing stops at the bar that threw, and the caller's paint continues.
                clsCommon.SetLog(GeneralEvents.Reference, this, oOE.Message + clsGen.GetToken(1008) + oOE.StackTrace);
            }
            catch (Exception er)
            {
                // Any other exception is logged the same way and also swallowed, so a bad data
                // point ends this pass without breaking the caller.
                clsCommon.SetLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, er.Message + clsGen.GetToken(1008) + er.StackTrace);
            }
            finally
            {
                // Runs after a normal finish, the sentinel return or a caught exception. Each
                // object is disposed only if it was created before that point.
                if (brushLabel != null) { brushLabel.Dispose(); }
                if (brushGreen != null) { brushGreen.Dispose(); }
                if (brushRed != null) { brushRed.Dispose(); }
                if (fontLabel != null) { fontLabel.Dispose(); }
            }
          
        }
    }
}
