using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// One row of a DOCF panel's result set.
    /// </summary>
    [Serializable]
    public partial class ResultSet
    {
    }
}
