namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>Alert kinds of an Ignite call, written from IgniteBusinessObjects' call filters (no file gives their numbers).</summary>
    public enum IgniteAlertType : byte
    {
        Pop,
        Popup_Flag_Unsigned
    }

    /// <summary>Alert kinds of an Ignite hit list trade, written from IgniteBusinessObjects' hit list filters.</summary>
    public enum IgniteHitListAlertType : byte
    {
        PreAlert,
        PostSignal
    }

    /// <summary>Trade types of an Ignite call or hit list trade, written from IgniteBusinessObjects' filters.</summary>
    public enum eTradeType
    {
        ReSignal
    }
}
