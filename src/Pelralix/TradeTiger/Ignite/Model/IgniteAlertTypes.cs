namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>Alert kinds of an Ignite call, as IgniteBusinessObjects' call filters test them.</summary>
    public enum IgniteAlertType : byte
    {
        Pop,
        Popup_Flag_Unsigned
    }

    /// <summary>Alert kinds of an Ignite hit list trade, as IgniteBusinessObjects' hit list filters test them.</summary>
    public enum IgniteHitListAlertType : byte
    {
        PreAlert,
        PostSignal
    }

    /// <summary>Trade types of an Ignite call or hit list trade, as IgniteBusinessObjects' filters test them.</summary>
    public enum eTradeType
    {
        ReSignal
    }
}
