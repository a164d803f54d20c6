using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Members take implicit values 0 through 9 in declaration order. Reordering or inserting
    /// members changes any persisted or compared numeric value.
    /// </summary>
    public enum ComparisionOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        Inside,
        CrossOver,
        CrossUnder,
        Between
    }

    /// <summary>
    /// Implicit values 0 through 13, with Value as 0 and the default. Append new members to keep
    /// existing numbers stable.
    /// </summary>
    public enum StudyType
    {
        Value,
        Price,
        Volume,
        ADX,
        Stococh,
        PerChange,
        SuperTrend,
        Ichimoku,
        GannHilo,
        Candlestick,
        PeBand,
        Structure,
        ParabolicSar,
        Pattern
    }
}
