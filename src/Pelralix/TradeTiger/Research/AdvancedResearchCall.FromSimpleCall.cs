using System.ComponentModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class AdvancedResearchCall
    {
        /// <summary>
        /// A one-leg call made from a simple call, as the today's calls list hands a call on to the close-call and
        /// update-call windows: the master fields of the same names that can be set, the call's exchange, sector, scrip and instrument
        /// type, and one leg (ListResDetail) holding the call's id, scrip, side, price, quantity, targets, stop losses and status.
        /// </summary>
        public AdvancedResearchCall(SimpleResearchCall call)
        {
            MasterResearchID = call.MasterResearchID;
            ProductType = call.ProductType;
            CallName = call.CallName;
            Source = call.Source;
            Rating = call.Rating;
            Message = call.Message;
            CreatedDateTime = call.CreatedDateTime;
            UpdatedDateTime = call.UpdatedDateTime;
            RecommendedBy = call.RecommendedBy;
            UpdatedBy = call.UpdatedBy;
            Status = call.Status;
            HasActed = call.HasActed;
            Exchange = call.Exchange;
            Sector = call.Sector;
            Script = call.ScripName;
            Instrumenttype = call.Instrument;
            ListResDetail = new BindingList<ResearchCallBaseData>();
            ListResDetail.Add(new ResearchCallBaseData
            {
                ResearchUniqueID = call.ResearchUniqueID,
                Instrument = call.Instrument,
                Exchange = call.Exchange,
                ScripCode = call.ScripCode,
                ScripName = call.ScripName,
                OrderTradeType = call.OrderTradeType,
                CMP = call.CMP,
                Quantity = call.Quantity,
                Target1 = call.Target1,
                Target2 = call.Target2,
                StopLoss1 = call.StopLoss1,
                StopLoss2 = call.StopLoss2,
                CallStatus = call.CallStatus
            });
        }
    }
}
