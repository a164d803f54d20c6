/*
 * Joins three multicast groups on a raw-socket client when constructed and screens every datagram
 * it receives before handing it to the market-watch dispatcher. The data-in handler is attached
 * before the groups are added and Connect is called. Each buffer then passes length and
 * packet-count checks, and only those whose first pipe-delimited field starts with a known token
 * or the session ID are forwarded whole.
 */
using Pelralix.MCastRawSocket;
using Pelralix.RawSocket;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger
{
    public class CMCast
    {
        private McRawSocketClient m_mcrs;

        /// <summary>
        /// Setup failures are only logged, so the instance can exist with a client that never
        /// connected.
        /// </summary>
        public CMCast()
        {
            try
            {
                m_mcrs = new McRawSocketClient();
                m_mcrs.OnDataIn += new McRawSocketClient.OnDataInHandler(m_mcrs_EvOnDataIn);
                m_mcrs.RemotePort = 5439;
                m_mcrs.AddMCastGroup(Constants.ADTVUSRTYP);
                m_mcrs.AddMCastGroup(Constants.ADTVUSRTYP_2);
                m_mcrs.AddMCastGroup(Constants.ADTVUSRTYP_3);
                m_mcrs.Connect(Constants.AUTHENTICATION_TYPE_DEALER);
                Common.UpdateLogInfoMsg("CMCast: Connected - " + Constants.AUTHENTICATION_TYPE_DEALER, DateTime.Now);
                AppLogger.Instance.LogInfo("CMCast: Connected - " + Constants.AUTHENTICATION_TYPE_DEALER);
            }
            catch (Exception ex)
            {
                AppLogger.Instance.LogError("CMCast:" + ex.ToString());
            }
        }

        private void m_mcrs_EvOnDataIn(object sender, DataInEventArgs e)
        {
            try
            {
                String lngBuffer = Common.ReadLongBuffer(e);
                if (lngBuffer == null)
                {
                    return;
                }
                // Nine characters is the shortest buffer accepted; anything shorter is silently
                // dropped.
                if (lngBuffer.Length < 9)
                {
                    return;
                }
                if (lngBuffer.IndexOf(Constants.DELIMITER) == -1)
                {
                    // Without the delimiter, the first five characters are read as the count of
                    // the characters after them, e.g. "00012" followed by 12 characters matches. A
                    // non-numeric prefix leaves the count at 0 and is treated as a mismatch.
                    int l_pktcnt = 0;
                    bool Isnumeric = int.TryParse(lngBuffer.Substring(0, 5), out l_pktcnt);
                    if (l_pktcnt == 0 || l_pktcnt != lngBuffer.Length - 5)
                    {
                        // On a mismatch the buffer is kept unchanged and still goes through the
                        // field filter below.
                        AppLogger.Instance.LogInfo(string.Concat("CMCast.m_mcrs_EvOnDataIn:Packet count mismatch ", (l_pktcnt - (lngBuffer.Length - 5)).ToString(), " inbuffer is '", lngBuffer));
                    }
                    else
                    {
                        lngBuffer = PacketCounter.Instance.RemovePacketCount(lngBuffer);
                    }
                }
                // With fewer than two pipes, l_pos is not less than l_posEnd, so nothing is
                // dispatched.
                Int32 l_pos = lngBuffer.IndexOf("|", 0);
                Int32 l_posEnd = lngBuffer.IndexOf("|", l_pos + 1);
                if (l_pos < l_posEnd)
                {
                    string l_buffer = lngBuffer.Substring(l_pos + 1, (l_posEnd - l_pos) - 1);
                    // IndexOf == 0 works as a prefix test on the field between the first two
                    // pipes. The whole buffer, not just that field, is dispatched.
                    if (l_buffer.IndexOf("mq_activation") == 0 || l_buffer.IndexOf(Constants.SessionID.ToString()) == 0 || l_buffer.IndexOf("Double") == 0 || l_buffer.IndexOf("Single") == 0 || l_buffer.IndexOf("Levels") == 0 || l_buffer.IndexOf("UpperLimit") == 0 || l_buffer.IndexOf("LowerLimit") == 0 || l_buffer.IndexOf("close") == 0)
                    {
                        MqDispatcher.Dispatch(MainController.Instance.MarketWatchLayer.PrimClient.mqClient, lngBuffer);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.Instance.LogError(ex.ToString());
            }
        }
    }
}
