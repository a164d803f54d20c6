namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The chart studies a search command can name (its members are the names that TradeTigerClient's
    /// smart search chart action switches on and that SSChart matches by name with Enum.GetNames/Enum.Parse).
    /// Members have no explicit values, so each one's number is its position counted from 0.
    /// </summary>
    public enum SS_ChartIndicators
    {
        Accumulative_Swing_Index,
        DCR,
        MAXWEEK52,
        MAXWEEK25,
        MAXWEEK12,
        MAX_1Y,
        MAX_6M,
        MAX_3M,
        MAX_1M,
        MACD,
        EMA,
        MIN_1Y,
        MIN_25W,
        MAX_12W,
        MIN_52W,
        MIN_6M,
        MIN_3M,
        MIN_1M,
        NVI,
        PPO,
        Reg_Slope,
        ROC,
        RSI,
        PVI,
        SMA,
        SAR,
        SD,
        Stochstics,
        Swing_Index,
        TMA,
        Volume_Chart,
        VMA,
        VIDYA,
        VR,
        AccumulationDistribution,
        AverageDirectionalMovementIndex,
        AverageTrueRange,
        BB,
        CCI,
        ChaikinMoneyFlow,
        ChaikinOscillator,
        ChaikinVolatility,
        ChandeMomentumOscillator,
        FourTickIndex,
        ForceIndex,
        HighestHigh,
        HighMinusLow,
        Intraday_Intensity_Index,
        LowestLow
    }
}
