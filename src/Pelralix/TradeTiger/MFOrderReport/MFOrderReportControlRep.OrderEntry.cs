using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MFOrderReport
{
    public partial class MFOrderReportControlRep
    {
        /// <summary>
        /// The host opens the order entry on OnModifyOrder with the scheme's order; the entry shows
        /// the price of the scheme's exchange scrip too, so its tick is asked for here when it is
        /// another code than the scheme's.
        /// </summary>
        private void ShowOrderEntry(string schemeCode, string scripCode)
        {
            if (!string.IsNullOrEmpty(scripCode) && scripCode != schemeCode)
            {
                RaiseTickRequest(Constants.CONST_EXCHANGE_MFUND, scripCode);
            }
        }
    }
}
