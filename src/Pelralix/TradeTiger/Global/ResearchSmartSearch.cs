/*
 * A plain holder for one research recommendation row: scrip name, recommendation, price, target,
 * stop loss, call status and profit or loss potential, each behind a get/set property with no
 * checks.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class ResearchSmartSearch
    {
        string scripName;
        string reco;
        string price;
        string target;
        /// <summary>
        /// The only numeric field; price, target and stop loss are kept as strings, so computing
        /// with them requires parsing.
        /// </summary>
        decimal profitLossPotential;
        string stopLoss;
        string callStatus;
        /// <summary>
        /// ResearchSmartSearch
        /// </summary>
        public ResearchSmartSearch()
        {
        }

        /// <summary>
        /// ScripName
        /// </summary>
        public string ScripName { get => scripName; set => scripName = value; }
        /// <summary>
        /// Reco
        /// </summary>
        public string Reco { get => reco; set => reco = value; }
        /// <summary>
        /// Price
        /// </summary>
        public string Price { get => price; set => price = value; }
        /// <summary>
        /// Target
        /// </summary>
        public string Target { get => target; set => target = value; }
        /// <summary>
        /// ProfitLossPotential
        /// </summary>
        public decimal ProfitLossPotential { get => profitLossPotential; set => profitLossPotential = value; }
        /// <summary>
        /// StopLoss
        /// </summary>
        public string StopLoss { get => stopLoss; set => stopLoss = value; }
        /// <summary>
        /// CallStatus
        /// </summary>
        public string CallStatus { get => callStatus; set => callStatus = value; }
    }
}
