/*
 * Parses JSON report responses on one background worker thread. Callers queue a transaction code
 * with its raw payload through EnQData. The worker deserializes each payload according to its
 * code. Report results go into static fields, followed by a completion event, and portfolio and
 * stock CRUD responses go straight to the static callbacks. Readers use the Get methods after an
 * event, ClearData drops the stored results, and Dispose stops the worker and detaches every
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger.ReportServices
{
    public class PortfolioCustomData : IDisposable
    {
        #region Portfolio Univeral Members

        /// <summary>
        /// Gets both AddNewPortfolio and EditPortfolioName responses, so a handler must check the
        /// code to tell them apart; it is invoked on the worker thread.
        /// </summary>
        public static Action<TradeRequestTranCode, ResponseAddNewPortfolio> OnCrudPortfolio;
        /// <summary>
        /// Shared by DelPortfolio, AutoBuyPortfolio, AddStocks, EditStocks and DelStock, all parsed
        /// as ResponseDelPortfolio.
        /// </summary>
        public static Action<TradeRequestTranCode, ResponseDelPortfolio> OnCrudStocks;
        private Thread _portfolioThread;
        /// <summary>
        /// The program's CQueue takes no capacity (another version passes (10 * 1000) / 30 = 333); it is named after its item type.
        /// </summary>
        private CQueue<Tuple<TradeRequestTranCode, string>> _queData = new CQueue<Tuple<TradeRequestTranCode, string>>();

        /// <summary>
        /// Raised on the worker thread after equityAllPosition has been replaced, so a handler can
        /// read GetEquityAllPosition at once but must marshal to a UI thread itself.
        /// </summary>
        public static event Action OnAllPositionCompleted;

        public static event Action OnEquityMFSummaryCompleted;

        public static event Action OnVirtualEquityDetailsScripwiseCompleted;

        /// <summary>
        /// The constructor is private and starts the worker, so the first read of Reference also
        /// starts parsing. IsBackground lets the process exit without stopping this thread.
        /// </summary>
        private PortfolioCustomData()
        {
            _portfolioThread = new Thread(DeQueData) { IsBackground = true, Name = "PortfolioThread" };
            _portfolioThread.Start();
        }

        /// <summary>
        /// Each pass takes one queued item and dispatches on its code; a code not listed in the
        /// switch is taken off the queue and dropped with no callback.
        /// </summary>
        private void DeQueData()
        {
            Tuple<TradeRequestTranCode, string> arrResults = null;
            while (true)
            {
                // The runtime raises ThreadAbortException again at the end of its catch, so an
                // Abort from Dispose reports once and ends the loop. Any other exception is
                // reported and the loop moves on to the next item.
                try
                {
                    arrResults = _queData.DeQueue();
                    switch (arrResults.Item1)
                    {
                        case TradeRequestTranCode.GetVirtualEquityDetailsScripwise:
                            DeserializeVirtualEquityDetailsJsonData(arrResults.Item2);
                            OnVirtualEquityDetailsScripwiseCompleted?.Invoke();
                            break;
                        case TradeRequestTranCode.GetVirtualEquityTabAllPosition:

                            VirtualEquityTabAllPositionJsonData(arrResults.Item2);
                            OnAllPositionCompleted?.Invoke();
                            break;
                        case TradeRequestTranCode.GetEquityMFSummary:
                            DeserializeEquityMFAccountSummaryJsonData(arrResults.Item2);
                            OnEquityMFSummaryCompleted?.Invoke();
                            break;

                        case TradeRequestTranCode.AddNewPortfolio:
                        case TradeRequestTranCode.EditPortfolioName:
                            ResponseAddNewPortfolio objResponse = new JavaScriptSerializer().Deserialize<ResponseAddNewPortfolio>(arrResults.Item2);
                            OnCrudPortfolio?.Invoke(arrResults.Item1, objResponse);
                            break;

                        case TradeRequestTranCode.DelPortfolio:
                        case TradeRequestTranCode.AutoBuyPortfolio:
                        case TradeRequestTranCode.AddStocks:
                        case TradeRequestTranCode.EditStocks:
                        case TradeRequestTranCode.DelStock:
                            ResponseDelPortfolio objResponse2 = new JavaScriptSerializer().Deserialize<ResponseDelPortfolio>(arrResults.Item2);
                            OnCrudStocks?.Invoke(arrResults.Item1, objResponse2);
                            break;
                    }
                }
                catch (ThreadAbortException) { GeneralEvents.Reference.OnParseException(null, "Portfolio Thread Closing"); }
                catch (Exception ex) { GeneralEvents.Reference.OnParseException(null, ex.TargetSite + ": " + ex.Message + "\n\n" + ex.StackTrace); }
            }
        }
        #endregion

        private static readonly object _syncRoot1 = new Object();
        private static PortfolioCustomData _portfolioData = null;
        /// <summary>
        /// The second null test inside the lock stops two threads that both saw null from each
        /// building an instance and a worker. Once Dispose clears the field, the next read builds a
        /// fresh instance.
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
        /// Only wraps the code and JSON; parsing and events happen later on the worker, so no
        /// result exists yet when this returns.
        /// </summary>
        public void EnQData(TradeRequestTranCode transCode, string data)
        {
            _queData.EnQueue(new Tuple<TradeRequestTranCode, string>(transCode, data));
        }

        /// <summary>
        /// Returns the latest static snapshot, which is null until the first matching response is
        /// parsed or after ClearData.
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
        public static VirtualEquityTabAllPosition[] equityAllPosition = null;
        private static VirtualEquityDetailsScrip[] virtualEquityDetailsScrip = null;
        private static List<Dictionary<string, object>> objEquityMFSummary = null;

        /// <summary>
        /// Assigns the field only after a full parse, so a failed parse leaves the earlier result
        /// in place.
        /// </summary>
        private void DeserializeVirtualEquityDetailsJsonData(string jsonData)
        {
            virtualEquityDetailsScrip = new JavaScriptSerializer().Deserialize<VirtualEquityDetailsScrip[]>(jsonData);
        }

        private void DeserializeEquityMFAccountSummaryJsonData(string jsonData)
        {
            objEquityMFSummary = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(jsonData);
        }
        
        /// <summary>
        /// The static result fields are left untouched here; only ClearData removes them.
        /// </summary>
        public void Dispose()
        {
            _portfolioThread.Abort();
            OnCrudPortfolio = null;
            OnCrudStocks = null;
            OnAllPositionCompleted = null;
            OnEquityMFSummaryCompleted = null;
            OnVirtualEquityDetailsScripwiseCompleted = null;

            _queData = null;
            _portfolioThread = null;
            _portfolioData = null;
           
        }
        public void ClearData()
        {
            equityAllPosition = null;
            virtualEquityDetailsScrip = null;
            objEquityMFSummary = null;

        }

        /// <summary>
        /// Reads the UTF-8 bytes of the string with DataContractJsonSerializer, unlike the other
        /// parsers; if ReadObject throws, the previous array stays.
        /// </summary>
        private void VirtualEquityTabAllPositionJsonData(string jsonData)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(VirtualEquityTabAllPosition[]));
            using (var mStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonData)))
            {
                mStream.Seek(0, System.IO.SeekOrigin.Begin);
                equityAllPosition = (VirtualEquityTabAllPosition[])serializer.ReadObject(mStream);
            }

        }
    }
}
