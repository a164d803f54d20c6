/*
 * Turns portfolio operations (fetch, add, delete, rename) into request strings. Each static
 * builder creates the matching message object, fills in the customer ID, the transaction code as
 * its integer value and any portfolio ID or name, and returns that object's ToString as the text
 * to send. GetOrderreportHeader separately builds a checksummed header from the current session
 * ID. The class holds no state, so the builders can be called in any order.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Global
{
    public class PortfolioRequest
    {
        #region Methods

        /// <summary>
        /// PortfolioRequest
        /// </summary>
        public PortfolioRequest()
        {

        }
        /// <summary>
        /// Get Portfolio
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="custId"></param>
        /// <returns></returns>
        public static string GetPortfolio(Constants.TradeRequestTranCode transCode, string custId)
        {
            GetPortfolio sPortfolio = new GetPortfolio();
            try
            {
                sPortfolio.custId = custId;
                sPortfolio.transcode = (int)transCode;
            }
            catch (Exception ex)
            {
                // Errors while filling the object are reported and the method still returns the
                // string of the partly filled object, not null.
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
            }
            return sPortfolio.ToString();
        }

        /// <summary>
        /// GetOrderreportHeader
        /// </summary>
        /// <param name="transCode"></param>
        /// <returns></returns>
        public static OrderReportHeader GetOrderreportHeader(Constants.TradeRequestTranCode transCode)
        {
            // Unlike the login header, this header sets no EndTime.
            OrderReportHeader orderReport = new OrderReportHeader();
            orderReport.SessionId = Constants.SessionID.ToString();
            orderReport.TranCode = ((int)transCode).ToString();
            // The hash is taken before PacketNo, Filter and ChannelId are assigned, so reordering
            // these lines can change the checksum.
            orderReport.CheckSum = Utilities.Utilities.GetMD5Hash(orderReport.ToString());
            orderReport.PacketNo = "0";
            orderReport.Filter = "0";
            orderReport.ChannelId = "INT";
            return orderReport;
        }

        /// <summary>
        /// GetAddNewPortfolio
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="custId"></param>
        /// <param name="portfolioName"></param>
        /// <returns></returns>
        public static string GetAddNewPortfolio(Constants.TradeRequestTranCode transCode, string custId, string portfolioName)
        {
            AddNewPortfolio sPortfolio = new AddNewPortfolio();
            try
            {
                sPortfolio.custId = custId;
                sPortfolio.portfolio_name = portfolioName;
                sPortfolio.transcode = (int)transCode;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
            }
            return sPortfolio.ToString();
        }

        /// <summary>
        /// GetDeletePortfolio
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="custId"></param>
        /// <param name="portfolioId"></param>
        /// <returns></returns>
        public static string GetDeletePortfolio(Constants.TradeRequestTranCode transCode, string custId, string portfolioId)
        {
            DeletePortfolio sPortfolio = new DeletePortfolio();
            try
            {
                sPortfolio.custId = custId;
                sPortfolio.portfolio_id = portfolioId;
                sPortfolio.transcode = (int)transCode;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
            }
            return sPortfolio.ToString();
        }

        /// <summary>
        /// GetEditPortfolio
        /// </summary>
        /// <param name="transCode"></param>
        /// <param name="custId"></param>
        /// <param name="portfolioId"></param>
        /// <param name="portfolioName"></param>
        /// <returns></returns>
        public static string GetEditPortfolio(Constants.TradeRequestTranCode transCode, string custId, string portfolioId, string portfolioName)
        {
            EditPortfolioName sPortfolio = new EditPortfolioName();
            try
            {
                sPortfolio.custId = custId;
                sPortfolio.portfolio_id = portfolioId;
                sPortfolio.portfolio_name = portfolioName;
                sPortfolio.transcode = (int)transCode;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler(null, ex.ToString());
            }
            return sPortfolio.ToString();
        }
        #endregion
    }
}
