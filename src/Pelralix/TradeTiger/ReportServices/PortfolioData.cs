/*
 * Parses report JSON away from the caller's thread and keeps the latest results in static fields.
 * Callers pass a transaction code and its JSON to EnQData on the instance returned by Reference.
 * The background thread takes each item from the queue, picks a parser by code and replaces the
 * matching static container. After the portfolio list or the demat summary is parsed, it invokes
 * OnDataCompleted on that thread. The getters return whatever was last stored.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Pelralix.TradeTiger.ReportServices
{
    public class PortfolioData : IDisposable
    {
        private Thread portfolioHandler;

        /// <summary>
        /// Carries (code, JSON) pairs from EnQData on any thread to the single worker, which
        /// handles them one at a time.
        /// </summary>
        private CQueue<Tuple<Constants.TradeRequestTranCode, string>> reportCQueue = new CQueue<Tuple<Constants.TradeRequestTranCode, string>>("Report C-Queue");

        /// <summary>
        /// This field is static, so it outlives an instance until Dispose clears it. It is invoked
        /// only for EquityPortFolio and DematSummary, with that code as the argument.
        /// </summary>
        public static Action<Constants.TradeRequestTranCode> OnDataCompleted;

        private PortfolioData()
        {
            PortfolioWorker();
        }

        #region Singleton Object

        private static object reportCreationLock = new object();
        private static PortfolioData reportCreationInstance = null;

        #region Containers

        /// <summary>
        /// Each parse assigns a new object to these fields instead of editing the old one, so a
        /// reader holding an earlier array keeps it unchanged.
        /// </summary>
        private static Portfolio[] allPortfolio = null;
        private static EquityTabAllPosition[] arrEquityAllPosition = null;
        private static EquityDetailsScrip[] arrEquityScripDetails = null;
        private static List<Dictionary<string, object>> dicMFData = null;

        public static event Action OnEquityMFSummaryCompleted;        

        #endregion

        private void PortfolioWorker()
        {
            #region Equity Portfolio

            portfolioHandler = new Thread(new ThreadStart(portfolioParser));
            portfolioHandler.IsBackground = true;
            portfolioHandler.Name = "PortfolioParser";
            portfolioHandler.Start();

            #endregion
        }

        private void portfolioParser()
        {
            Tuple<Constants.TradeRequestTranCode, string> data = null;

            // If a parse throws, the exception is reported and the loop goes on to the next queued
            // item.
            while (true)
            {
                try
                {
                    #region Equity Portfolio

                    data = reportCQueue.DeQueue();

                    switch (data.Item1)
                    {
                        case Constants.TradeRequestTranCode.EquityPortFolio:
                            ParseScripPortfolio(data.Item2);
                            if (OnDataCompleted != null)
                                OnDataCompleted(data.Item1);

                            break;

                        // Scrip details and the MF summary raise no OnDataCompleted, so readers
                        // see them only through the getters.
                        case Constants.TradeRequestTranCode.EquityScripsInfo:
                            ParseEquityDetailsScrip(data.Item2);
                            break;

                        case Constants.TradeRequestTranCode.DematSummary:
                            ParseEquityAllPosition(data.Item2);
                            if (OnDataCompleted != null)
                                OnDataCompleted(Constants.TradeRequestTranCode.DematSummary);
                            break;

                        case Constants.TradeRequestTranCode.EquityMFSummary:
                            ParseEquityMFSummary(data.Item2);
                            break;
                    }


                    #endregion
                }
                catch (ThreadAbortException)
                {
                    // Under .NET Framework the runtime re-raises ThreadAbortException at the end
                    // of this catch, so the thread ends after the report. This is how Dispose
                    // stops the worker.
                    GeneralEvents.Reference.OnParseException(null, "portfolio Parser Aborted");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnParseException(null, String.Concat("PortfolioParser: ", ex.Message, ", ", ex.StackTrace));
                }
            }
        }

        public static PortfolioData Reference
        {
            get
            {
                // The outer test skips the lock once the instance exists. The inner test stops two
                // threads that both saw null from each creating a worker thread.
                if (reportCreationInstance == null)
                {
                    lock (reportCreationLock)
                    {
                        if (reportCreationInstance == null)
                        {
                            reportCreationInstance = new PortfolioData();
                        }
                    }
                }

                return reportCreationInstance;
            }
        }

        /// <summary>
        /// This only queues the data; parsing happens later on the worker, so the getters may still
        /// return old data right after this returns.
        /// </summary>
        public void EnQData(Constants.TradeRequestTranCode transCode, string data)
        {
            reportCQueue.EnQueue(new Tuple<Constants.TradeRequestTranCode, string>(transCode, data));
        }

        public Portfolio[] GeAlltPortfolio()
        {
            return allPortfolio;
        }

        public Portfolio GetLivePortfolio()
        {
            // Returns null if no portfolio data has arrived yet, since allPortfolio is then null.
            Portfolio[] portfolios = allPortfolio;
            return portfolios == null ? null : portfolios.FirstOrDefault(x => x.Portfolio_Type);
        }

        public IEnumerable<Portfolio> GetCustomPortfolio()
        {
            // Reading the static field once into a local means a ClearData call in between cannot
            // null it mid-query. No data gives an empty sequence.
            Portfolio[] portfolios = allPortfolio;
            return portfolios == null ? Enumerable.Empty<Portfolio>() : portfolios.Where(x => !x.Portfolio_Type);
        }

        public EquityTabAllPosition[] GetEquityAllPosition()
        {
            return arrEquityAllPosition;
        }

        public EquityDetailsScrip[] GetEquityDetailsScrip()
        {
            return arrEquityScripDetails;
        }

        public IEnumerable<Dictionary<string, object>> GetEquityMFData()
        {
            return dicMFData;
        }

        public Portfolio GetPortfolioById(string portfolioId)
        {
            Portfolio[] portfolios = allPortfolio;
            return portfolios == null ? null : portfolios.FirstOrDefault(x => x.Portfolio_ID == portfolioId);
        }

        #endregion

        #region Parser

        private void ParseScripPortfolio(string jsonData)
        {
            // If deserialization throws, the assignment never runs and the previous array stays in
            // place.
            allPortfolio =  new JavaScriptSerializer().Deserialize<Portfolio[]>(jsonData);
        }

        private void ParseEquityDetailsScrip(string JsonData)
        {
            arrEquityScripDetails = new JavaScriptSerializer().Deserialize<EquityDetailsScrip[]>(JsonData);
        }

        private void ParseEquityAllPosition(string JsonData)
        {
            System.Runtime.Serialization.Json.DataContractJsonSerializer ser =
new System.Runtime.Serialization.Json.DataContractJsonSerializer(
typeof(EquityTabAllPosition[]));

            // Encoded as UTF-8, so non-ASCII characters are kept intact for parsing.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(
       System.Text.Encoding.UTF8.GetBytes(JsonData));
            ms.Position = 0;
            // The array is stored before the loop, so if a Download call throws,
            // GetEquityAllPosition already returns the new rows even though later rows were never
            // passed on.
            arrEquityAllPosition = (EquityTabAllPosition[])ser.ReadObject(ms);

            foreach (EquityTabAllPosition item in arrEquityAllPosition)
            {
                // Rows without a CustomerId stay in the array but are skipped for Download.
                if (item.CustomerId == null)
                    continue;

                GlobalCollections.Reference.Download(item, Constants.ReportType.DematSummary);
            }
        }

        private void ParseEquityMFSummary(string JsonData)
        {
            dicMFData = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(JsonData);
        }

        #endregion

        public void Dispose()
        {
            // Abort sends the worker into its ThreadAbortException handler. Resetting the instance
            // makes the next Reference call start a new queue and thread. The static data is left
            // in place.
            this.portfolioHandler.Abort();
            this.reportCQueue = null;
            OnDataCompleted = null;
            this.portfolioHandler = null;
            PortfolioData.reportCreationInstance = null;
        }

        public void ClearData()
        {
            // Clears only the parsed results; the worker keeps running. The getters then return
            // null, and GetCustomPortfolio returns an empty sequence.
            PortfolioData.allPortfolio = null;
            PortfolioData.arrEquityAllPosition = null;
            PortfolioData.arrEquityScripDetails = null;
            PortfolioData.dicMFData = null;
        }
    }
}
