/*
 * Listens on a second multicast client bound to port 6000 and, only when the logged-in user is a
 * dealer, answers ORDER_DETAIL packets that name the current user code. The answer goes out over
 * the order link. It is a header built with function code 1002, followed by a body that echoes the
 * received packet count and ends with a CLOSE_CONNECTION token. Packets for other users, other
 * message types, or any packet failing the packet-count check get no answer.
 */
using Pelralix.MCastRawSocket;
using Pelralix.RawSocket;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System;
using System.Text;

namespace Pelralix.TradeTiger
{
  public class CMcastDNT
  {
    private McRawSocketClient mcrsDNT;

    /// <summary>
    /// The handler is attached before joining groups and connecting; any setup exception is logged
    /// and leaves the client as it is.
    /// </summary>
    public CMcastDNT()
    {
      try
      {
        this.mcrsDNT = new McRawSocketClient();
        this.mcrsDNT.OnDataIn += new McRawSocketClient.OnDataInHandler(this.mcrsDNT_EvOnDataIn);
        this.mcrsDNT.RemotePort = 6000;
        this.mcrsDNT.AddMCastGroup(Constants.ADTVUSRTYP);
        this.mcrsDNT.AddMCastGroup(Constants.ADTVUSRTYP_2);
        this.mcrsDNT.AddMCastGroup(Constants.ADTVUSRTYP_3);
        this.mcrsDNT.Connect("239.235.100.20");
        Common.UpdateLogInfoMsg("CMcastDNT.CMcastDNT--Connect 239.235.100.20", DateTime.Now);
        AppLogger.Instance.LogInfo("CMcastDNT.CMcastDNT--Connect 239.235.100.20");
      }
      catch (Exception ex)
      {
        AppLogger.Instance.LogError("CMcastDNT.CMcastDNT:" + ex.ToString());
      }
    }

    private void mcrsDNT_EvOnDataIn(object sender, DataInEventArgs e)
    {
      try
      {
        string lngBuffer = string.Empty;
        lngBuffer = Common.ReadLongBuffer(e);
        // Non-dealer sessions still read each buffer but ignore it.
        if (Common.LoggedInUserType == Constants.UserType.Dealer)
        {
            string[] str1 = lngBuffer.Split(new char[] { '|' });
            // Only a result of exactly 1 counts as verified. After that, field 0 must read
            // "PACKET_COUNT=n" and field 1 "ORDER_DETAIL=code". Buffers with too few fields throw
            // and are logged by the catch below.
            if (Common.Bln_Verify_PktCnt(str1, 0) == 1)
            {
                string[] str2 = str1[0].Split(new char[] { '=' });
                string[] strArrays = str1[1].Split(new char[] { '=' });
                if (str2[0] == "PACKET_COUNT")
                {
                    if (strArrays[0] == "ORDER_DETAIL")
                    {
                        // Both sides are trimmed, so padding around the user code does not block
                        // the match.
                        if (strArrays[1].Trim() == Common.UserCode.Trim())
                        {
                            int functionCode = 1002;
                            string functionName = functionCode.ToString();
                            // The station ID is the function code text with DNTVUSRTYP appended,
                            // e.g. "1002" followed by that constant.
                            string stationId = functionName + Constants.DNTVUSRTYP;
                            StringBuilder stringBuilder1 = new StringBuilder();
                            OrderReportHeader orderReportHeader = new OrderReportHeader();
                            orderReportHeader.TRADER_ID = Convert.ToString(Constants.SessionID);
                            orderReportHeader.FUNCTION_NAME = functionName;
                            orderReportHeader.BROADCAST_STATION_ID = stationId;
                            orderReportHeader.Global_Destination_Code = "192002";
                            orderReportHeader.EXCHANGE_SEGMENT_CODE = " ";
                            orderReportHeader.BRANCH_UCC_NO = " ";
                            orderReportHeader.SOURCE_FLAG = string.Empty;
                            orderReportHeader.NoOfRecords = "1";
                            stringBuilder1.Append(orderReportHeader.ToString());
                            stringBuilder1.Append(Constants.DNTVUSRTYP).Append(Common.UserCode).Append("|");
                            // The received count is echoed as is. For
                            // "PACKET_COUNT=17|ORDER_DETAIL=U1" the body ends
                            // "PACKET_COUNT=17|CLOSE_CONNECTION".
                            stringBuilder1.Append("PACKET_COUNT=").Append(str2[1]).Append("|");
                            stringBuilder1.Append("CLOSE_CONNECTION");
                            MainController.Instance.OrderLink.SendRequest(stringBuilder1.ToString(), false);
                        }
                    }
                }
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
