using System.Drawing;

namespace A
{
    // The chart designer's proxies: they read GraphDesigner and GraphDataHolder members, so this file is
    // left out (build/Excluded.props) until those pieces build.
    // The designer's line plotting (GraphDesigner.29): a result's bar index and value, the holder's
    // visible records, the Ichimoku shift, the client area's left, top, height and bounds, the
    // reference level (the value at the area's bottom), and the segment drawn.
    internal static class SVH { internal static int A(Pelralix.TradeTiger.Global.ResultData data) { return data.Index; } }
    internal static class GRH { internal static float A(Pelralix.TradeTiger.Global.ResultData data) { return data.Result; } }
    internal static class HRH { internal static Pelralix.TradeTiger.Global.ResultData A(System.Collections.Generic.List<Pelralix.TradeTiger.Global.ResultData> values, int index) { return values[index]; } }
    internal static class XOH { internal static int A(Pelralix.TradeTiger.Chart.GraphDataHolder holder) { return holder.StartRecord; } }
    internal static class MAI { internal static int A(Pelralix.TradeTiger.Chart.GraphDataHolder holder) { return holder.EndRecord; } }
    internal static class QFM { internal static int A(Pelralix.TradeTiger.Indicators.Ichimoku ichimoku) { return (int)ichimoku.Displacement; } }
    internal static class LXH { internal static float A(Pelralix.TradeTiger.Chart.GraphDesigner owner) { return owner.ClientAreaLeft; } }
    internal static class FVH { internal static float A(Pelralix.TradeTiger.Chart.GraphDesigner owner) { return owner.ClientAreaTop; } }
    internal static class EVH { internal static float A(Pelralix.TradeTiger.Chart.GraphDesigner owner) { return owner.ClientAreaHeight; } }
    internal static class DVH { internal static float A(Pelralix.TradeTiger.Chart.GraphDesigner owner) { return owner.YMin; } }
    internal static class RZH { internal static Rectangle A(Pelralix.TradeTiger.Chart.GraphDesigner owner) { return owner.RecClientArea; } }
    internal static class RAI { internal static int A(ref Rectangle bounds) { return bounds.Right; } }
    internal static class DMG { internal static void A(Graphics graphics, Pen pen, float x1, float y1, float x2, float y2) { graphics.DrawLine(pen, x1, y1, x2, y2); } }
}
