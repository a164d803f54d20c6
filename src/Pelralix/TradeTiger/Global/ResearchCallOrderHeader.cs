namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The order header a research call's server header carries.
    /// </summary>
    public class ResearchCallOrderHeader
    {
    }
}
