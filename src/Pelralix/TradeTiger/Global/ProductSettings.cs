namespace Pelralix.TradeTiger.Global
{
    // The product settings the order window's product list (FillProductTypeConverter) reads: which
    // user type the broker set-up gives, and which products each exchange has enabled. Nothing loads
    // them: every product flag stays off until something sets it, so only Investment is offered.

    public sealed class MultiBrokerSetting
    {
        public static MultiBrokerSetting Instance { get; } = new MultiBrokerSetting();

        /// <summary>The logged-in user's type, the one UserInfo holds.</summary>
        public Constants.UserType UserType { get { return UserInfo.UserType; } }
    }

    public sealed class ECWatchSetting
    {
        public static ECWatchSetting Instance { get; } = new ECWatchSetting();
        public bool IsECApplicableToAll { get; set; }
        public bool IsBigTradePlusApplicable { get; set; }
        public bool IsEMFApplicable { get; set; }
    }

    public sealed class NSESetting
    {
        public static NSESetting Instance { get; } = new NSESetting();
        public bool IsBigTradeApplicable { get; set; }
    }

    public sealed class BSESetting
    {
        public static BSESetting Instance { get; } = new BSESetting();
        public bool IsBigTradeApplicable { get; set; }
    }

    public sealed class NSEFOSetting
    {
        public static NSEFOSetting Instance { get; } = new NSEFOSetting();
        public bool IsBigTradePlusApplicable { get; set; }
    }

    public sealed class NSEFutOptSetting
    {
        public static NSEFutOptSetting Instance { get; } = new NSEFutOptSetting();
        public bool IsBigTradePlusApplicable { get; set; }
    }

    public sealed class MCXSetting
    {
        public static MCXSetting Instance { get; } = new MCXSetting();
        public bool IsBigTradeApplicable { get; set; }
        public bool IsBigTradePlusApplicable { get; set; }
    }

    public sealed class NCDEXSetting
    {
        public static NCDEXSetting Instance { get; } = new NCDEXSetting();
        public bool IsBigTradeApplicable { get; set; }
    }

    public sealed class NSECURSetting
    {
        public static NSECURSetting Instance { get; } = new NSECURSetting();
        public bool IsBigTradeApplicable { get; set; }
    }

    public sealed class MCXCURSetting
    {
        public static MCXCURSetting Instance { get; } = new MCXCURSetting();
        public bool IsBigTradeApplicable { get; set; }
    }
}
