namespace Pelralix.TradeTiger.OrderServices
{
    // IOrder's plan members (AutoCalculate, RiskRewardObject, CurrentDepositPercent) in each order
    // model: plain values that the plan panel (UCPlan) reads and sets; nothing else in the program
    // sets them, so AutoCalculate stays false and RiskRewardObject null until a caller does.
    public partial class NormalOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class TSLOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class BracketOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class NFBracketOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class NFBracketTSLOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class NFCoverOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }

    public partial class BracketTSLOrder
    {
        public bool AutoCalculate { get; set; }
        public IRiskRewardObject RiskRewardObject { get; set; }
        public decimal CurrentDepositPercent { get; set; }
    }
}
