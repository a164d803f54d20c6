using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The research server's side of the master: the requests sent to it on the trading link and its replies taken
    /// into the holders the research watches show (the today's calls, strategy and commodity watches bind them).
    /// </summary>
    public partial class ResearchMaster
    {
        /// <summary>
        /// The latest state of each leg that AdvResearchCallHolder.UpdateResearchData took in, by the leg's id.
        /// </summary>
        private static readonly Dictionary<string, object[]> legs = new Dictionary<string, object[]>();

        /// <summary>
        /// A request to the research server in the layout of the trading link's requests: the header's Name=Value
        /// pairs (the transaction code, the session), then each record after the record delimiter (Constants.RecordDelimiter, "#!").
        /// </summary>
        public static string GetResearchRequest(Constants.TradeRequestTranCode tranCode, string sessionId, IEnumerable<string> records)
        {
            OrderReportHeader header = new OrderReportHeader { TranCode = ((int)tranCode).ToString(), SessionId = sessionId };
            return header + string.Concat(records.Select(record => "#!" + record));
        }

        /// <summary>
        /// The calls of a reply of the research server (one message a leg; the legs of a call share its
        /// MasterResearchID) into the holder of each call's product type: a one-leg holder takes the call
        /// (ResearchCallHolder.Add, which replaces the call of the same id), a multi-leg holder its legs
        /// (AdvResearchCallHolder.UpdateResearchData). A call of a product no holder keeps is dropped.
        /// </summary>
        public void UpdateResearchCalls(IEnumerable<ResearchResponse> messages)
        {
            foreach (IGrouping<string, ResearchResponse> call in messages.GroupBy(message => message.MasterResearchID))
            {
                string productType = call.First().ProductType;
                foreach (FieldInfo field in typeof(ResearchMaster).GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    ResearchCallHolder holder = field.GetValue(this) as ResearchCallHolder;
                    AdvResearchCallHolder advHolder = field.GetValue(this) as AdvResearchCallHolder;
                    if (holder != null && holder.ResearchProductType == productType)
                    {
                        holder.Add(new SimpleResearchCall(call.First()));
                    }
                    else if (advHolder != null && advHolder.ResearchProductType == productType)
                    {
                        advHolder.UpdateResearchData(new AdvancedResearchCall(call));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the latest state of a leg of a multi-leg call (its call, entry levels, exchange, scrip, strike, whether
        /// the user acted on the call, whether the leg is published, stop loss, option type and update time), replacing
        /// what an older version of the call left.
        /// </summary>
        public static void Update(string masterResearchID, string researchUniqueID, string entryLevel, string entryLevelRangeLow, string exchange,
            string scripCode, string strikePrice, bool hasActed, bool isPublished, string stopLossLevel, string optionType, string updatedDateTime)
        {
            lock (legs)
            {
                legs[researchUniqueID] = new object[] { masterResearchID, entryLevel, entryLevelRangeLow, exchange, scripCode, strikePrice, hasActed, isPublished, stopLossLevel, optionType, updatedDateTime };
            }
        }
    }
}
