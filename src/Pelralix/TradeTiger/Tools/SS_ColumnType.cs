/*
 * NONE is 5, so the default value 0 is ALL.
 */
namespace Pelralix.TradeTiger.Tools
{
    #region Namespaces
    #endregion

    public enum SS_ColumnType
    {
        ALL = 0,
        NSE = 1,
        BSE = 2,
        FUTURE = 3,
        LTP = 4,
        NONE = 5,
    }
}
