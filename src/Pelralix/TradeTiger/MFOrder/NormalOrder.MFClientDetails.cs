using System.Collections.Generic;
using Pelralix.TradeTiger.TS.MutualFund;

namespace Pelralix.TradeTiger.MFOrder
{
    public partial class NormalOrder
    {
        /// <summary>
        /// The nominee details the mutual fund link last sent for the client of this order screen.
        /// </summary>
        public List<NamineeDetailsResponce> NamineeDetails { get; private set; }

        /// <summary>
        /// The customer profile the mutual fund link last sent for the client of this order screen.
        /// </summary>
        public List<CustomerProfileResponce> CustomerProfile { get; private set; }

        /// <summary>
        /// The positions the mutual fund link last sent for the client of this order screen.
        /// </summary>
        public List<PositionReportResponse> PositionReport { get; private set; }

        /// <summary>
        /// Keeps the nominee details of the mutual fund link's reply (TradingServerExchanges.MFTExchange_OnNamineeDetailsResponceHandler).
        /// </summary>
        public void ParseMFNamineeOrderDetails(List<NamineeDetailsResponce> details)
        {
            NamineeDetails = details;
        }

        /// <summary>
        /// Keeps the customer profile of the mutual fund link's reply (TradingServerExchanges.MFTExchange_OnCustomerProfileResponceHandler).
        /// </summary>
        public void ParseMFCustomerProfileData(List<CustomerProfileResponce> profile)
        {
            CustomerProfile = profile;
        }

        /// <summary>
        /// Keeps the positions of the mutual fund link's reply (TradingServerExchanges.MFTExchange_OnPositionReportResponseHandler).
        /// </summary>
        public void ParseMFPositionReport(List<PositionReportResponse> positions)
        {
            PositionReport = positions;
        }
    }
}
