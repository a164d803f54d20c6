using System;
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// JSON contract for one row of the virtual portfolio "all positions" reply; the DataMember
    /// names must match the server's keys exactly, spaces and punctuation included.
    /// </summary>
    [DataContract]
    public class VirtualEquityTabAllPosition
    {
       

       string _stockName;
       decimal _avgBuyPrice;
       decimal _currentMarketPrice;
       int _quantity;
       decimal _holdingCost;
       decimal _marketValue;
       decimal _realizedGainLoss;
       decimal _unRealizedGainLoss;
       decimal _percentUnRealizedGainLoss;
       decimal _priceChange;
       decimal _percentChange;
       bool _canEdit;
       decimal _todaysProfit;
       string _CompanyCode;
       string _SSKIScripLongName;
       private string _date;
       
      

        #region "Constructor"

       /// <summary>
       /// Each construction replaces the static details collection, so every instance shares
       /// whichever collection was made last.
       /// </summary>
       public VirtualEquityTabAllPosition()
        {
            EquityDetailsScrip = new System.Collections.ObjectModel.ObservableCollection<VirtualEquityDetailsScrip>();
          
        }

        #endregion

        #region "Methods"
        
        /// <summary>
        /// Adds to the static collection shared by all instances, not to a per-position list.
        /// </summary>
        public void AddEquityDetailsScrip(VirtualEquityDetailsScrip detailsScrip)
        {
            EquityDetailsScrip.Add(detailsScrip);
        }
       

        #endregion

        #region "Properties"
       [DataMember(Name = "Stock Name")]
        public string StockName
        {
            get { return _stockName; }
            set { _stockName = value; }
        }
       [DataMember(Name = "Avg Buy Price")]
       public decimal Avg_Buy_Price
       {
           get { return _avgBuyPrice; }
           set { _avgBuyPrice = value; }
       }
       [DataMember(Name = "Current Market Price")]
       public decimal Current_Market_Price
       {
           get { return _currentMarketPrice; }
           set { _currentMarketPrice = value; }
       }
       [DataMember(Name = "Quantity")]
       public int Quantity
       {
           get { return _quantity; }
           set { _quantity = value; }
       }

       [DataMember(Name = "Holding Cost")]
       public decimal Holding_Cost
       {
           get { return _holdingCost; }
           set { _holdingCost = value; }
       }
       [DataMember(Name = "Market Value")]
       public decimal Market_Value
       {
           get { return _marketValue; }
           set { _marketValue = value; }
       }
       [DataMember(Name = "Realized Gain/Loss")]
       public decimal Realized_Gain_Loss
       {
           get { return _realizedGainLoss; }
           set { _realizedGainLoss = value; }
       }
       [DataMember(Name = "UnRealized Gain/Loss")]
       public decimal UnRealized_Gain_Loss
       {
           get { return _unRealizedGainLoss; }
           set { _unRealizedGainLoss = value; }
       }
       [DataMember(Name = "Percent UnRealized Gain/Loss")]
       public decimal Percent_UnRealized_Gain_Loss
       {
           get { return _percentUnRealizedGainLoss; }
           set { _percentUnRealizedGainLoss = value; }
       }
       [DataMember(Name = "Price Change")]
       public decimal Price_Change
       {
           get { return _priceChange; }
           set { _priceChange = value; }
       }

       [DataMember(Name = "Percentage Change")]
       public decimal Percentage_Change
       {
           get { return _percentChange; }
           set { _percentChange = value; }
       }

       [DataMember(Name = "Can Edit")]
       public Boolean Can_Edit
       {
           get { return _canEdit; }
           set { _canEdit = value; }
       }

       /// <summary>
       /// The key holds a backtick rather than an apostrophe; changing it stops this value from
       /// being read.
       /// </summary>
       [DataMember(Name = "Today`s Profit")]
       public decimal Todays_Profit
       {
           get { return _todaysProfit; }
           set { _todaysProfit = value; }
       }

       [DataMember(Name = "CompanyCode")]
       public string CompanyCode
       {
           get { return _CompanyCode; }
           set { _CompanyCode = value; }
       
       }

       [DataMember(Name = "SSKIScripLongName")]
       public string SSKIScripLongName
       {
           get { return _SSKIScripLongName; }
           set { _SSKIScripLongName = value; }
       }

       [DataMember(Name = "Date")]
       public string Date
       {
           get { return _date; }
           set { _date = value; }
       }

      
       /// <summary>
       /// Static and without DataMember, so it is never read from or written to the JSON.
       /// </summary>
       private static System.Collections.ObjectModel.ObservableCollection<VirtualEquityDetailsScrip> EquityDetailsScrip { get; set; }
       
       #endregion

    }
}
