namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Marks the settings objects a DOCF panel keeps.
    /// </summary>
    public interface IDOCFSettings
    {
    }
}
