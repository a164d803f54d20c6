using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the heartbeat loops (MainWindow.HeartBeatTSLoop and HeartBeatFSLoop) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The trading link's heartbeat, sent each CounterTSHeartBeatTime seconds: a request header (the layout the
        /// trading requests use) with the heartbeat code that GETExchange takes back and the session.
        /// </summary>
        string GetHeartBeatCodeTS()
        {
            return new OrderReportHeader
            {
                TranCode = ((int)Constants.TradeRequestTranCode.HeartBeatRequestTransaction).ToString(),
                SessionId = Convert.ToString(Constants.SessionID)
            }.ToString();
        }

        /// <summary>
        /// The feed link's heartbeat, sent each CounterFSHeartBeatTime seconds: a request header with the heartbeat
        /// code and the session.
        /// </summary>
        string GetHeartBeatCodeFS()
        {
            return new OrderReportHeader
            {
                TranCode = ((int)Constants.TradeRequestTranCode.HeartBeat).ToString(),
                SessionId = Convert.ToString(Constants.SessionID)
            }.ToString();
        }

        /// <summary>A trading heartbeat that could not go out (session, link or network down): it is logged.</summary>
        void OnTSHeartBeatFailed()
        {
            TTLogger.Log("TS heartbeat not sent, session connected " + Constants.IsTSSessionConnected + ", session " + Constants.SessionID);
        }

        /// <summary>A feed heartbeat that could not go out (session, link or network down): it is logged.</summary>
        void OnFSHeartBeatFailed()
        {
            TTLogger.Log("FS heartbeat not sent, session connected " + Constants.IsTSSessionConnected);
        }
    }
}
