namespace Pelralix.TradeTiger.Chart
{
    using System;

    // GraphDesigner's IDisposable member.
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Releases the cached GDI+ pens, brushes and fonts. Each field is checked for null, since
        /// any of them may never have been created.
        /// </summary>
        public void Dispose()
        {
            if (DottedPen != null)
                DottedPen.Dispose();
            if (sbTrackerBallPen0 != null)
                sbTrackerBallPen0.Dispose();
            if (sbTrackerBallPen1 != null)
                sbTrackerBallPen1.Dispose();
            if (sbTrackerBallPen2 != null)
                sbTrackerBallPen2.Dispose();
            if (sbMousePointer != null)
                sbMousePointer.Dispose();
            if (sbBackGround != null)
                sbBackGround.Dispose();
            if (IchimokuFillBrush != null)
                IchimokuFillBrush.Dispose();
            if (CandleChartSolidBrush != null)
                CandleChartSolidBrush.Dispose();
            if (sbDataWndBackColor != null)
                sbDataWndBackColor.Dispose();
            if (sbTackerBallValueColorPen != null)
                sbTackerBallValueColorPen.Dispose();
            if (DataWndOHLCbr != null)
                DataWndOHLCbr.Dispose();
            if (PivotStudyBrush != null)
                PivotStudyBrush.Dispose();
            if (tempDataWndSolidBrush != null)
                tempDataWndSolidBrush.Dispose();
            if (sbPE != null)
                sbPE.Dispose();
            if (studyPen != null)
                studyPen.Dispose();
            if (tmpPen != null)
                tmpPen.Dispose();
            if (tmpExhaustColor != null)
                tmpExhaustColor.Dispose();
            if (solidBrush != null)
                solidBrush.Dispose();
            if (drawFont != null)
                drawFont.Dispose();
            if (drawFont15 != null)
                drawFont15.Dispose();
            if (drawFont20 != null)
                drawFont20.Dispose();
            if (penUp != null)
                penUp.Dispose();
            if (RenkoSBrush != null)
                RenkoSBrush.Dispose();
        }
    }
}
