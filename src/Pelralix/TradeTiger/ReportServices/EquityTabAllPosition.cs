/*
 * Holds one row of a demat summary position, which PortfolioData reads with
 * DataContractJsonSerializer. Each DataMember Name is the exact JSON key, spaces and punctuation
 * included, and the C# property name may differ from it. Only properties marked with DataMember
 * are read. PortfolioData keeps rows with a null CustomerId in its array but passes only the
 * others on for download.
 */
using System;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.ReportServices
{
    [Serializable]
    [DataContract]
    public class EquityTabAllPosition
    {
        public EquityTabAllPosition()
        {
        }
        [DataMember(Name = "CustomerId")]
        public string CustomerId { get; set; }
        [DataMember(Name = "SKScripCode")]
        public string SKScripCode { get; set; }
        /// <summary>
        /// Parsing depends on the Name string, not on the property name. A key missing from the
        /// JSON leaves its property at the default, for example 0 for a decimal.
        /// </summary>
        [DataMember(Name = "Stock Name")]
        public string Stock_Name { get; set; }
        [DataMember(Name = "Quantity")]
        public int Quantity { get; set; }
        [DataMember(Name = "Avg Buy Price")]
        public decimal Avg_Buy_Price { get; set; }
        [DataMember(Name = "Current Market Price")]
        public decimal Current_Market_Price { get; set; }
        [DataMember(Name = "Holding Cost")]
        public decimal Holding_Cost { get; set; }
        [DataMember(Name = "Market Value")]
        public decimal Market_Value { get; set; }
        [DataMember(Name = "Realized Gain/Loss")]
        public decimal Realized_Gain_Loss { get; set; }
        [DataMember(Name = "UnRealized Gain/Loss")]
        public decimal UnRealized_Gain_Loss { get; set; }
        [DataMember(Name = "Percent UnRealized Gain/Loss")]
        public decimal Percent_UnRealized_Gain_Loss { get; set; }
        [DataMember(Name = "Price Change")]
        public decimal Price_Change { get; set; }
        [DataMember(Name = "Percentage Change")]
        public decimal Percentage_Change { get; set; }
        [DataMember(Name = "Can Edit")]
        public bool Can_Edit { get; set; }
        /// <summary>
        /// The key uses a backtick, not an apostrophe, and must match the incoming JSON exactly.
        /// </summary>
        [DataMember(Name = "Today`s Profit")]
        public decimal Todays_Profit { get; set; }
        [DataMember(Name = "Bo_Client_SrNo")]
        public string Bo_Client_SrNo { get; set; }
        [DataMember(Name = "Bo_Scrip_SrNo")]
        public string Bo_Scrip_SrNo { get; set; }
        [DataMember(Name = "isBond")]
        public bool IsBond { get; set; }
        [DataMember(Name = "isTradable")]
        public char IsTradable
        { get; set; }
    }
}
