/*
 * Answers scrip-master requests arriving on the server socket. C decodes the request bytes and
 * picks a branch by the requested name. It checks that branch's trade status: if the status is
 * set, it passes the matching static MarketData scrip-master dictionary to A, otherwise it calls
 * OUAB.A with 21 and returns. A copies each dictionary entry into the item type for its market
 * family (cash, commodity, derivative or currency), puts the array on a response tagged 21 and
 * writes it to the first connection in ServerListener.ConnList. SendGeneralMsg sends a text
 * message tagged 99 along the same path, and each of these paths also logs and may report to
 * APITracker.Reference.
 */
using A;
using System;
using System.Net.Sockets;
using System.Linq;
using System.Collections.Generic;



using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
  public partial class TTServer
  {
    /// <summary>
    /// Builds and sends one scrip-master reply; scripMaster must be a dictionary whose value type
    /// matches the branch chosen by scripMasterName, or the cast throws and only the inner catch
    /// runs.
    /// </summary>
    private void A(string scripMasterName, object scripMaster)
    {
      try
      {
        // The response is created outside the inner try, so it still exists, and is still sent
        // below, when building fails or no branch matches the name.
        ScripMasterResponse response = BEBB.A();
        AEBB.A(response, scripMasterName);
        // 21 is the same transcode C passes to OUAB.A when a market's status is unset, so both
        // outcomes share that code.
        SJY.B(response, 21);
        // Assigned in each matching branch only, and read nowhere outside that branch.
        ScripMasterBase[] items;
        // Counts only the items that were copied successfully, so it is also the next free slot in
        // items.
        int index = 0;
        try
        {
          // The name is passed through BPY.A before the comparisons here, while C compares the raw
          // request value, so both methods rely on GFAB.A matching the same constants.
          string name = BPY.A(scripMasterName);
          if (GFAB.A(name, HIY.A(15646)))
          {
            Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster> cashMaster = (Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster>)scripMaster;
            // The array is sized from the dictionary before copying, so an entry whose copy throws
            // leaves its slot null; because index advances only on success, any null slots are at
            // the end.
            items = new ScripMasterBase[ZDBB.A(cashMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster>.Enumerator cashEnumerator = YDBB.A(cashMaster);
            try
            {
              // The enumerator is stepped by hand and disposed in finally, the same steps a
              // foreach over the dictionary would take.
              while (SDBB.A(ref cashEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.CashScripMaster> entry = XDBB.A(ref cashEnumerator);
                try
                {
                  CashScripMasterItem item = WDBB.A();
                  // Only each entry's value (via UDBB.A) is read; the dictionary key is never
                  // used.
                  KCBB.A(item, LCBB.A(UDBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(UDBB.A(ref entry)));
                  VVAB.A(item, VDBB.A(UDBB.A(ref entry)));
                  TDBB.A(item, NCBB.A(UDBB.A(ref entry)));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  // A failure on one entry is logged with the exception's two parts joined by
                  // HIY.A(88), and the loop carries on with the next entry instead of abandoning
                  // the reply.
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22428), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              cashEnumerator.Dispose();
            }
            // Attached only after the whole loop, so the response never holds a half-filled array
            // from an enumerator failure caught by the outer handler.
            IBBB.A(response, items);
          }
          else if (GFAB.A(name, HIY.A(15651)))
          {
            // Same copying as the branch above, using a different log text for failed entries.
            Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster> cashMaster = (Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster>)scripMaster;
            items = new ScripMasterBase[ZDBB.A(cashMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.CashScripMaster>.Enumerator cashEnumerator = YDBB.A(cashMaster);
            try
            {
              while (SDBB.A(ref cashEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.CashScripMaster> entry = XDBB.A(ref cashEnumerator);
                try
                {
                  CashScripMasterItem item = WDBB.A();
                  KCBB.A(item, LCBB.A(UDBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(UDBB.A(ref entry)));
                  VVAB.A(item, VDBB.A(UDBB.A(ref entry)));
                  TDBB.A(item, NCBB.A(UDBB.A(ref entry)));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22495), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              cashEnumerator.Dispose();
            }
            IBBB.A(response, items);
          }
          else if (GFAB.A(name, HIY.A(15661)))
          {
            // Commodity entries carry more fields than cash entries; two of them are cast to int
            // from their source type before being set.
            Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster> commMaster = (Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster>)scripMaster;
            items = new ScripMasterBase[RDBB.A(commMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster>.Enumerator commEnumerator = QDBB.A(commMaster);
            try
            {
              while (YCBB.A(ref commEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.CommScripMaster> entry = PDBB.A(ref commEnumerator);
                try
                {
                  CommScripMasterItem item = ODBB.A();
                  KCBB.A(item, LCBB.A(BDBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(BDBB.A(ref entry)));
                  // The explicit int cast truncates or wraps the source value if it is wider or
                  // fractional.
                  MDBB.A(item, (int)NDBB.A(BDBB.A(ref entry)));
                  KDBB.A(item, LDBB.A(BDBB.A(ref entry)));
                  IDBB.A(item, JDBB.A(BDBB.A(ref entry)));
                  GDBB.A(item, (int)HDBB.A(BDBB.A(ref entry)));
                  EDBB.A(item, FDBB.A(BDBB.A(ref entry)));
                  // The price is copied into a local because JQAB.A takes it by ref.
                  float price = DDBB.A(BDBB.A(ref entry));
                  // Commodity prices are passed to IQAB.A with 4, while derivative and currency
                  // prices use 2 and the second commodity value below also uses 2.
                  CDBB.A(item, IQAB.A(JQAB.A(ref price), 4));
                  ZCBB.A(item, IQAB.A(ADBB.A(BDBB.A(ref entry)), 2));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22562), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              commEnumerator.Dispose();
            }
            IBBB.A(response, items);
          }
          else if (GFAB.A(name, HIY.A(15666)))
          {
            // Identical to the commodity branch above except for the dictionary name matched and
            // the log text.
            Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster> commMaster = (Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster>)scripMaster;
            items = new ScripMasterBase[RDBB.A(commMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.CommScripMaster>.Enumerator commEnumerator = QDBB.A(commMaster);
            try
            {
              while (YCBB.A(ref commEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.CommScripMaster> entry = PDBB.A(ref commEnumerator);
                try
                {
                  CommScripMasterItem item = ODBB.A();
                  KCBB.A(item, LCBB.A(BDBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(BDBB.A(ref entry)));
                  MDBB.A(item, (int)NDBB.A(BDBB.A(ref entry)));
                  KDBB.A(item, LDBB.A(BDBB.A(ref entry)));
                  IDBB.A(item, JDBB.A(BDBB.A(ref entry)));
                  GDBB.A(item, (int)HDBB.A(BDBB.A(ref entry)));
                  EDBB.A(item, FDBB.A(BDBB.A(ref entry)));
                  float price = DDBB.A(BDBB.A(ref entry));
                  CDBB.A(item, IQAB.A(JQAB.A(ref price), 4));
                  ZCBB.A(item, IQAB.A(ADBB.A(BDBB.A(ref entry)), 2));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22629), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              commEnumerator.Dispose();
            }
            IBBB.A(response, items);
          }
          else if (GFAB.A(name, HIY.A(15656)))
          {
            // Derivative entries start with the NCBB.A field, the same getter the cash branches
            // use for their fourth field.
            Dictionary<string, Pelralix.TradeTiger.Global.DerScripMaster> derMaster = (Dictionary<string, Pelralix.TradeTiger.Global.DerScripMaster>)scripMaster;
            items = new ScripMasterBase[XCBB.A(derMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.DerScripMaster>.Enumerator derEnumerator = WCBB.A(derMaster);
            try
            {
              while (SCBB.A(ref derEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.DerScripMaster> entry = VCBB.A(ref derEnumerator);
                try
                {
                  DerScripMasterItem item = UCBB.A();
                  MCBB.A(item, NCBB.A(TCBB.A(ref entry)));
                  KCBB.A(item, LCBB.A(TCBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(TCBB.A(ref entry)));
                  GCBB.A(item, HCBB.A(TCBB.A(ref entry)));
                  ECBB.A(item, FCBB.A(TCBB.A(ref entry)));
                  float price = DCBB.A(TCBB.A(ref entry));
                  // The price goes through JQAB.A and then IQAB.A with 2, as in the currency
                  // branch.
                  CCBB.A(item, IQAB.A(JQAB.A(ref price), 2));
                  // This value is read through two getters, BCBB.A and then ACBB.A, before being
                  // set.
                  ZBBB.A(item, ACBB.A(BCBB.A(TCBB.A(ref entry))));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22696), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              derEnumerator.Dispose();
            }
            IBBB.A(response, items);
          }
          else if (GFAB.A(name, HIY.A(15671)) || GFAB.A(name, HIY.A(15676)))
          {
            Dictionary<string, Pelralix.TradeTiger.Global.CurrencyScripMaster> currencyMaster = (Dictionary<string, Pelralix.TradeTiger.Global.CurrencyScripMaster>)scripMaster;
            items = new ScripMasterBase[RCBB.A(currencyMaster)];
            Dictionary<string, Pelralix.TradeTiger.Global.CurrencyScripMaster>.Enumerator currencyEnumerator = QCBB.A(currencyMaster);
            try
            {
              while (JBBB.A(ref currencyEnumerator))
              {
                KeyValuePair<string, Pelralix.TradeTiger.Global.CurrencyScripMaster> entry = PCBB.A(ref currencyEnumerator);
                try
                {
                  // Starts with the same eight fields as a derivative item and then adds
                  // currency-only fields.
                  CurrScripMaster item = OCBB.A();
                  MCBB.A(item, NCBB.A(MBBB.A(ref entry)));
                  KCBB.A(item, LCBB.A(MBBB.A(ref entry)));
                  ICBB.A(item, JCBB.A(MBBB.A(ref entry)));
                  GCBB.A(item, HCBB.A(MBBB.A(ref entry)));
                  ECBB.A(item, FCBB.A(MBBB.A(ref entry)));
                  float price = DCBB.A(MBBB.A(ref entry));
                  CCBB.A(item, IQAB.A(JQAB.A(ref price), 2));
                  ZBBB.A(item, ACBB.A(BCBB.A(MBBB.A(ref entry))));
                  XBBB.A(item, YBBB.A(MBBB.A(ref entry)));
                  // The price local is reused for a second float so it can again be passed by ref
                  // to JQAB.A; unlike the first price, this one is not passed through IQAB.A.
                  price = WBBB.A(MBBB.A(ref entry));
                  VBBB.A(item, JQAB.A(ref price));
                  TBBB.A(item, UBBB.A(MBBB.A(ref entry)));
                  RBBB.A(item, (int)SBBB.A(MBBB.A(ref entry)));
                  PBBB.A(item, QBBB.A(MBBB.A(ref entry)));
                  NBBB.A(item, OBBB.A(MBBB.A(ref entry)));
                  KBBB.A(item, (int)LBBB.A(MBBB.A(ref entry)));
                  items[index] = item;
                  index++;
                }
                catch (Exception itemException)
                {
                  ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(22763), CJY.A(itemException), HIY.A(88), BJY.A(itemException)));
                }
              }
            }
            finally
            {
              currencyEnumerator.Dispose();
            }
            IBBB.A(response, items);
          }
          else
          {
            // An unrecognised name is only logged; items stays unset and the empty response is
            // still sent below.
            MJY.A(OJY.A(), PLY.A(HIY.A(22836), BPY.A(scripMasterName), HIY.A(22919)));
          }
        }
        catch (Exception buildException)
        {
          // Build failures go both to the general event log and to the RMY.A log, and sending
          // continues afterwards.
          ZIY.A(GeneralEvents.Reference, this, AJY.A(HIY.A(22968), CJY.A(buildException), HIY.A(88), BJY.A(buildException)));
          RMY.A(OJY.A(), AJY.A(HIY.A(22968), CJY.A(buildException), HIY.A(88), BJY.A(buildException)));
        }
        SocketListener listener = this.ServerListener;
        // If ConnList is empty, FirstOrDefault returns the default pair (key 0, null StateObject),
        // and that is what PIAB.A receives; with several connections only the first one listed
        // gets the reply.
        KeyValuePair<int, StateObject> connection = this.ServerListener.ConnList.FirstOrDefault<KeyValuePair<int, StateObject>>();
        // The response is passed through WIY.A before OIAB.B writes it to the chosen connection.
        OIAB.B(listener, PIAB.A(ref connection), WIY.A(response));
        MJY.A(OJY.A(), JMY.A(HIY.A(23001), IOAB.A(response)));
        // Tracker reporting needs APITracker.Reference, a non-null XLY.A() and IsGeneral all at
        // once; IsSimple then picks between the IOAB.A and NJY.A forms of the response.
        bool flag = APITracker.Reference != null;
        if (flag)
        {
          flag = (XLY.A() != null);
          if (flag)
          {
            flag = XLY.A().IsGeneral;
            if (flag)
            {
              flag = XLY.A().IsSimple;
              if (flag)
              {
                HOAB.A(APITracker.Reference, IOAB.A(response));
              }
              else
              {
                HOAB.A(APITracker.Reference, NJY.A(response));
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        // Catches failures in sending, logging or tracking, so a broken connection never escapes
        // to the caller.
        ZIY.A(GeneralEvents.Reference, null, AJY.A(HIY.A(23078), CJY.A(exception), HIY.A(88), BJY.A(exception)));
      }
    }
    /// <summary>
    /// Entry point for a raw scrip-master request. data is decoded by PUAB.A, and a decode failure
    /// goes to the final catch, so nothing is sent back.
    /// </summary>
    private void C(byte[] data)
    {
      try
      {
        ScripMasterReq request = PUAB.A(data);
        MJY.A(OJY.A(), JMY.A(HIY.A(23139), IOAB.A(request)));
        // The incoming request is reported under the same three checks used for replies, but
        // through RPAB.A instead of HOAB.A.
        bool flag = APITracker.Reference != null;
        if (flag)
        {
          flag = (XLY.A() != null);
          if (flag)
          {
            flag = XLY.A().IsGeneral;
            if (flag)
            {
              flag = XLY.A().IsSimple;
              if (flag)
              {
                RPAB.A(APITracker.Reference, IOAB.A(request));
              }
              else
              {
                RPAB.A(APITracker.Reference, NJY.A(request));
              }
            }
          }
        }
        // The name is read once for matching, but ZEAB.B(request) is called again for each call to
        // A.
        string scripMasterName = ZEAB.B(request);
        bool flag2;
        if (GFAB.A(scripMasterName, HIY.A(15646)))
        {
          // A market counts as available when its status is anything other than the enum's default
          // value; each branch reads its own status getter.
          flag2 = JEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            // A sends the reply itself; C continues after it returns, to log the request as
            // handled.
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.NCScripmaster);
          }
          else
          {
            // When the market is unavailable, OUAB.A is called with transcode 21 and its own text
            // for this market, and the early return skips the completion log and tracker call at
            // the end.
            OUAB.A(this, 21, HIY.A(23225));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15651)))
        {
          flag2 = IEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.BCScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23310));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15656)))
        {
          flag2 = HEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.NFScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23395));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15661)))
        {
          flag2 = GEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.MXScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23480));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15666)))
        {
          flag2 = FEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.NXScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23565));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(23220)))
        {
          // This name has its own status getter and MarketData.MFScripmaster dictionary.
          flag2 = EEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.MFScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23650));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15671)))
        {
          flag2 = DEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.NRScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23735));
            return;
          }
        }
        else if (GFAB.A(scripMasterName, HIY.A(15676)))
        {
          flag2 = CEBB.A() != default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
          if (flag2)
          {
            this.A(ZEAB.B(request), Pelralix.TradeTiger.Global.MarketData.RMScripmaster);
          }
          else
          {
            OUAB.A(this, 21, HIY.A(23820));
            return;
          }
        }
        else
        {
          // An unmatched name is logged but no reply is sent, unlike A, which still sends an empty
          // response.
          MJY.A(OJY.A(), PLY.A(HIY.A(23905), ZEAB.B(request), HIY.A(22919)));
        }
        // Reached after any branch that called A and after an unmatched name, not after an
        // unavailable market.
        MJY.A(OJY.A(), JMY.A(HIY.A(23972), IOAB.A(request)));
        bool flag3 = APITracker.Reference != null;
        if (flag3)
        {
          flag3 = (XLY.A() != null);
          if (flag3)
          {
            flag3 = XLY.A().IsGeneral;
            if (flag3)
            {
              flag3 = XLY.A().IsSimple;
              if (flag3)
              {
                HOAB.A(APITracker.Reference, IOAB.A(request));
              }
              else
              {
                HOAB.A(APITracker.Reference, NJY.A(request));
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Everything in C, including failures inside A that escape A's own catches, ends up in
        // this one log call.
        YLY.A(OJY.A(), ex);
      }
    }
    /// <summary>
    /// Sends one text message to the first listed connection; this method has no catch, so a send
    /// failure reaches the caller.
    /// </summary>
    public void SendGeneralMsg(short reqTranscode, string msg)
    {
      GeneralMessage message = KOAB.A();
      SJY.B(message, 99);
      // Any non-positive transcode is sent as -1; for example, 21 is sent as 21 but 0 or -5 become
      // -1.
      bool flag = reqTranscode > 0;
      if (flag)
      {
        DJZ.B(message, reqTranscode);
      }
      else
      {
        DJZ.B(message, -1);
      }
      JOAB.A(message, msg);
      SocketListener listener = this.ServerListener;
      KeyValuePair<int, StateObject> connection = this.ServerListener.ConnList.FirstOrDefault<KeyValuePair<int, StateObject>>();
      // Uses the same first-connection choice as A, so an empty ConnList gives the same default
      // pair here.
      OIAB.B(listener, PIAB.A(ref connection), WIY.A(message));
      MJY.A(OJY.A(), JMY.A(HIY.A(19276), EJZ.B(message)));
      // Unlike the other tracker calls, this one skips the IsSimple check and always reports in a
      // single form.
      bool flag2 = APITracker.Reference != null;
      if (flag2)
      {
        flag2 = (XLY.A() != null);
        if (flag2)
        {
          flag2 = XLY.A().IsGeneral;
          if (flag2)
          {
            // The transcode is read back from the message, so it is the stored value (-1 when
            // reqTranscode was not positive), and it is copied to a local because ASY.A takes it
            // by ref.
            short transcode = GJZ.B(message);
            HOAB.A(APITracker.Reference, AJY.A(HIY.A(24025), ASY.A(ref transcode), HIY.A(24088), EJZ.B(message)));
          }
        }
      }
    }
  }
}
