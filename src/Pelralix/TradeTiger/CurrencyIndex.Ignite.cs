using System;

namespace Pelralix.TradeTiger
{
    public partial class CurrencyIndex
    {
        /// <summary>
        /// The contract chosen for a currency index of the top bar, set by TopBarSettingWnd.UpdateTopBarIndicesList:
        /// the expiry picked (set to the time of the pick) and the exchange segment of the chosen contract
        /// (BO, NO or MO for an option contract, whose entry of CurrecnyChild the pick puts back to USDINR).
        /// </summary>
        public DateTime SelectedContractExpiry { get; set; }
        public string SelectedExchSegment { get; set; }
    }
}
