using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// A call in the research message layout (Global's ResearchResponse: one message a leg, which carries the call's
    /// fields with the leg's), as the research server takes a published call and sends the calls back
    /// (ResearchMaster.UpdateResearchCalls); and the call's levels that AdvResearchCallHolder reads.
    /// </summary>
    public partial class AdvancedResearchCall
    {
        /// <summary>The call's entry level, range low, stop loss, target, call type and research id (AdvResearchCallHolder.UpdateBaseData copies them from a newer version of the call).</summary>
        public string EntryLevel { get; set; }
        public string EntryLevelRangeLow { get; set; }
        public string StopLossLevel { get; set; }
        public string TargetLevel { get; set; }
        public string CallType { get; set; }
        public string ResearchID { get; set; }

        /// <summary>
        /// The call the messages of its legs make (the rows of a research reply that share its MasterResearchID): the
        /// call's fields from the first message, a leg from each.
        /// </summary>
        public AdvancedResearchCall(IEnumerable<ResearchResponse> legs)
        {
            ResearchResponse first = legs.First();
            ResearchRecords.Copy(first, this);
            foreach (ResearchResponse leg in legs)
            {
                ResearchDataList.Add(ResearchRecords.ToLeg(leg));
            }
        }

        /// <summary>
        /// The call's legs as research messages (ResearchResponse.ToString): the call's fields, then the leg's, the
        /// leg's side as the Recommendation.
        /// </summary>
        public List<string> GetResearchRecords()
        {
            return ResearchDataList.Select(leg =>
            {
                ResearchResponse message = new ResearchResponse();
                ResearchRecords.Copy(this, message);
                ResearchRecords.Copy(leg, message);
                message.Recommendation = leg.OrderTradeType;
                return message.ToString();
            }).ToList();
        }
    }

    /// <summary>A leg's strike price and option type (AdvResearchCallHolder.UpdateResearchData reports them).</summary>
    public partial class ResearchCallBaseData
    {
        public string StrikePrice { get; set; }
        public string OptionType { get; set; }
    }

    public partial class SimpleResearchCall
    {
        /// <summary>A one-leg call from its research message.</summary>
        public SimpleResearchCall(ResearchResponse message)
        {
            ResearchRecords.Copy(message, this);
            OrderTradeType = message.Recommendation;
            CallStatus = message.Status;
        }
    }

    /// <summary>
    /// Copies between a research message and the call classes the text fields of the same name; a message's
    /// Recommendation is a leg's side (OrderTradeType) and its Status the leg's status.
    /// </summary>
    internal static class ResearchRecords
    {
        internal static ResearchCallBaseData ToLeg(ResearchResponse message)
        {
            ResearchCallBaseData leg = new ResearchCallBaseData();
            Copy(message, leg);
            leg.OrderTradeType = message.Recommendation;
            leg.CallStatus = message.Status;
            return leg;
        }

        internal static void Copy(object from, object to)
        {
            foreach (PropertyInfo source in from.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanRead))
            {
                PropertyInfo target = to.GetType().GetProperty(source.Name, typeof(string));
                if (target != null && target.CanWrite)
                {
                    target.SetValue(to, source.GetValue(from, null), null);
                }
            }
        }
    }
}
