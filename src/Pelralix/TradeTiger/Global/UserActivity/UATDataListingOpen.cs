/*
 * Holds the exchange, scrip and invoking chart for a data-listing open action, fixing the
 * transaction code to 10804 and not overriding ToString.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using Pelralix.TradeTiger.Global.UAT;

    public class UATDataListingOpen : UATHeader
    {
        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;

        public UATDataListingOpen()
            : base()
        {
            this.TranCode = 10804;
        }
    }

}
