namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// The PE band study (price bands at multiples of earnings per share) that the chart's study
    /// form and designer name; its members are written from their callers as those compile.
    /// </summary>
    public class PEBand
    {
    }
}
