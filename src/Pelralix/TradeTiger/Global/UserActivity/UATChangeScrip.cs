/*
 * Holds the exchange, scrip, invoking chart and shortcut flag of a chart scrip change, with the
 * constructor fixing the transaction code to 10807; this class does not override ToString.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using Pelralix.TradeTiger.Global.UAT;

    public class UATChangeScrip : UATHeader
    {
        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;
        public bool IsShortCutUse;

        public UATChangeScrip()
            : base()
        {
            this.TranCode = 10807;
        }
    }

}
