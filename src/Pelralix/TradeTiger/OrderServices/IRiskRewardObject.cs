namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The risk-reward figures of an order's plan, as the plan panel (UCPlan) reads and writes
    /// them: both are texts (the maximum risk percentage is read as a number and written back
    /// with ToString; the target/loss ratio is a rounded number or Constants.NA).
    /// </summary>
    public interface IRiskRewardObject
    {
        string MaximumRiskPercentage { get; set; }
        string TargetLossRatio { get; set; }
    }
}
