namespace Pelralix.TradeTiger.Chart
{
    public partial class MeasureTool
    {
        /// <summary>The kind of measure the next drawing of the tool makes (0: the plain measure).</summary>
        public static int MeasureToolType;
    }
}
