using System;
using System.IO;
using System.Threading;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Asks the trading server for the stock ideas on a pool thread, so that the stock-ideas window opens without
        /// waiting: one request for each of the three lists the stock ideas screen shows (all calls, updates, booked:
        /// ResearchStockIdea, ResearchStockIdeaUpdates, ResearchStockIdeaBooked), in the layout of the trading link's
        /// requests (OrderReportHeader with the session and the transaction code, on the primary link). The replies
        /// (6340-6342) reach StockIdeaProcessor through TradingServerExchanges' OnResearchStkIdeaResponse.
        /// </summary>
        internal void StockIdeaRequestAsync()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    TradeTigerClient client = TradeTigerClient.Reference;
                    if (client == null || client.TradingServer == null)
                    {
                        return;
                    }
                    Constants.TradeRequestTranCode[] lists =
                    {
                        Constants.TradeRequestTranCode.ResearchStockIdea,
                        Constants.TradeRequestTranCode.ResearchStockIdeaUpdates,
                        Constants.TradeRequestTranCode.ResearchStockIdeaBooked
                    };
                    foreach (Constants.TradeRequestTranCode tranCode in lists)
                    {
                        OrderReportHeader header = new OrderReportHeader();
                        header.SessionID = Constants.SessionID.ToString();
                        header.TransactionCode = ((int)tranCode).ToString();
                        client.TradingServer.SendToPrimary(header.ToString());
                    }
                }
                catch (Exception ex)
                {
                    TTLogger.Log("StockIdeaRequestAsync : " + ExceptionUtility.FormatException(ex));
                }
            });
        }

        /// <summary>
        /// Deletes the log files that the lecture series (ReportsFolderPath\Lecture_Series) leaves in its folders, before
        /// a lecture series opens again; a file that cannot be deleted is logged and kept.
        /// </summary>
        private void ClearTempLogFiles()
        {
            try
            {
                string lectureSeries = FoldersPath.Reference.ReportsFolderPath + @"\Lecture_Series";
                if (!Directory.Exists(lectureSeries))
                {
                    return;
                }
                foreach (string logFile in Directory.GetFiles(lectureSeries, "*.log", SearchOption.AllDirectories))
                {
                    Utility.DeleteTempFile(logFile);
                }
            }
            catch (Exception ex)
            {
                TTLogger.Log("ClearTempLogFiles : " + ExceptionUtility.FormatException(ex));
            }
        }

        /// <summary>
        /// Opens a lecture series (state: its folder under ReportsFolderPath\Lecture_Series) in the program Windows
        /// gives it, as the log directory and the sample files open (OpenExeFile); a failure is logged.
        /// </summary>
        private void NavigateLectureSeries(object state)
        {
            OpenExeFile(state as string);
        }
    }
}
