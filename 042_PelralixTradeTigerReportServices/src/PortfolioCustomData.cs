using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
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
    /// <summary>
    /// Singleton that takes queued server replies on one background thread, parses them by
    /// transaction code and raises the matching event.
    /// </summary>
    public class PortfolioCustomData : IDisposable
    {
        #region Portfolio Univeral Members

        public static Action<TradeRequestTranCode, ResponseAddNewPortfolio> OnCrudPortfolio;
        public static Action<TradeRequestTranCode, ResponseDelPortfolio> OnCrudStocks;
        private Thread _portfolioThread;
        /// <summary>
        /// Queue capacity is (10 * 1000) / 30 = 333 entries in integer division.
        /// </summary>
        private CQueue<Tuple<TradeRequestTranCode, string>> _queData = new CQueue<Tuple<TradeRequestTranCode, string>>((10 * 1000) / 30);

        public static event Action OnAllPositionCompleted;

        public static event Action OnEquityMFSummaryCompleted;

        public static event Action OnVirtualEquityDetailsScripwiseCompleted;


        /// <summary>
        /// Private so that instances are only made through Reference; the worker thread starts at
        /// once and runs for the life of the instance.
        /// </summary>
        private PortfolioCustomData()
        {
            // A background thread so it does not keep the process alive at shutdown.
            _portfolioThread = new Thread(DeQueData) { IsBackground = true, Name = "PortfolioThread" };
            _portfolioThread.Start();
        }

        /// <summary>
        /// Worker loop. Each reply is parsed before its event fires, so handlers can read the new
        /// arrays through the getters.
        /// </summary>
        private void DeQueData()
        {
            Tuple<TradeRequestTranCode, string> arrResults = null;
            // The try sits inside the loop, so a bad reply is reported and the loop goes on with
            // the next item.
            while (true)
            {
                try
                {
                    arrResults = _queData.DeQueue();
                    // Transaction codes with no case here are dequeued and dropped without notice.
                    switch (arrResults.Item1)
                    {
                        case TradeRequestTranCode.VirtualTrade:
                            DeserializeVirtualEquityDetailsJsonData(arrResults.Item2);
                            OnVirtualEquityDetailsScripwiseCompleted.InvokeEasy();
                            break;
                        case TradeRequestTranCode.VirtualPortfolio:

                            VirtualEquityTabAllPositionJsonData(arrResults.Item2);
                            OnAllPositionCompleted.InvokeEasy();
                            break;
                        case TradeRequestTranCode.EquityMFAccountSummary:
                            DeserializeEquityMFAccountSummaryJsonData(arrResults.Item2);
                            OnEquityMFSummaryCompleted.InvokeEasy();
                            break;


                        // Add and rename replies have the same shape and share OnCrudPortfolio,
                        // and the code passed with them tells them apart.
                        case TradeRequestTranCode.AddNewPortfolio:
                        case TradeRequestTranCode.RenamePortfolio:
                            ResponseAddNewPortfolio objResponse = Serializer.Reference.Deserialize<ResponseAddNewPortfolio>(arrResults.Item2);
                            OnCrudPortfolio.InvokeSafe(arrResults.Item1, objResponse);
                            break;

                        // Every stock and portfolio edit apart from add and rename is read as
                        // ResponseDelPortfolio and raised through OnCrudStocks.
                        case TradeRequestTranCode.DelPortfolio:
                        case TradeRequestTranCode.AutoBuyPortfolio:
                        case TradeRequestTranCode.AddStocks:
                        case TradeRequestTranCode.EditStocks:
                        case TradeRequestTranCode.DelStocks:
                            ResponseDelPortfolio objResponse2 = Serializer.Reference.Deserialize<ResponseDelPortfolio>(arrResults.Item2);
                            OnCrudStocks.Raise(arrResults.Item1, objResponse2);
                            break;
                    }
                }
                catch (ThreadAbortException) { GeneralEvent.Raise(GeneralEvents.Reference, null, "Portfolio Thread Closing"); }
                catch (Exception ex) { GeneralEvent.Raise(GeneralEvents.Reference, null, ex.Field() + ex.Description() + "\n\n" + ex.ToStr()); }
            }
        }
        #endregion

        private static readonly object _syncRoot1 = new Object();
        private static PortfolioCustomData _portfolioData = null;
        /// <summary>
        /// Double-checked lazy creation under _syncRoot1, so concurrent first calls still build
        /// only one instance and one thread.
        /// </summary>
        public static PortfolioCustomData Reference
        {
            get
            {
                if (PortfolioCustomData._portfolioData == null)
                {
                    lock (_syncRoot1)
                    {
                        if (PortfolioCustomData._portfolioData == null)
                        {
                            PortfolioCustomData._portfolioData = new PortfolioCustomData();
                        }
                    }
                }
                return _portfolioData;
            }
        }


        /// <summary>
        /// Safe to call from any thread; the work is done later on the portfolio thread.
        /// </summary>
        public void EnQData(TradeRequestTranCode transCode, string data)
        {
            _queData.EnQueue(new Tuple<TradeRequestTranCode, string>(transCode, data));
        }

        /// <summary>
        /// Returns the array shared by all callers, or null before the first reply arrives or after
        /// ClearData.
        /// </summary>
        public VirtualEquityTabAllPosition[] GetEquityAllPosition()
        {
            return equityAllPosition;
        }
        
        public VirtualEquityDetailsScrip[] GetEquityDetailsScrip()
        {
            return virtualEquityDetailsScrip;
        }
        
        public IEnumerable<Dictionary<string, object>> GetEquityMFData()
        {
            
            return objEquityMFSummary;
            
            
        }
        /// <summary>
        /// Static and replaced whole on each reply, so a caller holding an older array never sees
        /// it change.
        /// </summary>
        public static VirtualEquityTabAllPosition[] equityAllPosition = null;
        private static VirtualEquityDetailsScrip[] virtualEquityDetailsScrip = null;
        private static List<Dictionary<string, object>> objEquityMFSummary = null;

        private void DeserializeVirtualEquityDetailsJsonData(string jsonData)
        {
            virtualEquityDetailsScrip = Serializer.Reference.Deserialize<VirtualEquityDetailsScrip[]>(jsonData);
        }



        private void DeserializeEquityMFAccountSummaryJsonData(string jsonData)
        {
            objEquityMFSummary = Serializer.Reference.Deserialize<List<Dictionary<string, object>>>(jsonData);
        }
        
        /// <summary>
        /// Aborts the worker, drops the listeners and clears the singleton, so the next Reference
        /// access builds a fresh instance and thread.
        /// </summary>
        public void Dispose()
        {
            _portfolioThread.SafeAbort();
            OnCrudPortfolio = null;
            OnCrudStocks = null;
            OnAllPositionCompleted = null;
            OnEquityMFSummaryCompleted = null;

            _queData = null;
            _portfolioThread = null;
            _portfolioData = null;
           
        }
        /// <summary>
        /// Resets the cached results to null without stopping the worker; the getters return null
        /// until new replies come in.
        /// </summary>
        public void ClearData()
        {
            equityAllPosition = null;
            virtualEquityDetailsScrip = null;
            objEquityMFSummary = null;

        }


        /// <summary>
        /// Read with DataContractJsonSerializer rather than Serializer so that the spaced
        /// DataMember names on VirtualEquityTabAllPosition are honoured.
        /// </summary>
        private void VirtualEquityTabAllPositionJsonData(string jsonData)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(VirtualEquityTabAllPosition[]));
            using (var mStream = jsonData.ToBytes().ToStream())
            {
                // Rewinds to the start in case the stream's position was left at the end after it
                // was written.
                mStream.Seek(0, System.IO.SeekOrigin.Begin);
                equityAllPosition = (VirtualEquityTabAllPosition[])serializer.ReadObject(mStream);
            }

        }
    }
}
