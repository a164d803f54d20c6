// TradeServer's answers to the MF scheme master request and the MF schemes' subscription of the feed link (part of the
// stand-in for the feed server): the
// scrip master request (code Master, 3002, after the second RequestSplit) of the exchange MF (its feed code after the fifth,
// as MFExchange.MasterRequest writes it) gets the file's MF lines, in one message of the feed's text layout as
// MFExchange.ParseScripMasterData reads it: field 8 the download's total, field 9 the count of this message (all of them),
// then two fields a scheme: its code and its record, the nine '$'-joined fields MFMaster reads (scheme name, fund house,
// type, scheme type, nature, issue date, close date, NFO flag, then the action 1, add). An MF line of the scrips file is
// MF|fund house$type$scheme type$nature$issue date$close date$NFO flag|scheme code|scheme name|NAV (paise).
// A subscription of MF schemes (code MultiFeedSubscribe, 3006, the exchange SCRIPS after the fifth RequestSplit, the watch's
// codes of the schemes, their fund house as the master gives it, joined by '|' after the third, as the MF watch subscribes the
// schemes added to it) gets a NAV tick of each MF line of those fund houses, in one packet: the feed's text layout with the
// exchange MF and the market feed code 7208, the fields at the places of Constants.MFTickStruct as MFTick.SetBytes reads
// them (scheme code, fund house as code and name, scheme name, the NAV in rupees and today's date; the others empty).
using System;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The MF scheme master message; null when the request is no scrip master request of MF.</summary>
        private string MutualFundMaster(string[] fields)
        {
            if (fields.Length <= 5 || fields[2] != Master.ToString() || fields[5].Replace("RequestEnd", string.Empty) != "MF")
            {
                return null;
            }
            Scrip[] schemes = server.Scrips.Where(scrip => scrip.Exchange == "MF").ToArray();
            object[] records = schemes.SelectMany(scheme => new object[] { scheme.Code, scheme.Name + "$" + scheme.Segment + "$1" }).ToArray();
            return FeedMessage("MF", Master, new object[] { schemes.Length, schemes.Length }.Concat(records).ToArray());
        }

        /// <summary>The NAV ticks of a subscription of MF schemes; null when the request is none or names no MF line.</summary>
        private string MutualFundNav(string[] fields)
        {
            if (fields.Length <= 5 || fields[2] != MultiFeedSubscribe.ToString() || fields[5].Replace("RequestEnd", string.Empty) != "SCRIPS")
            {
                return null;
            }
            string[] codes = fields[3].Split('|');
            string ticks = string.Concat(server.Scrips.Where(scrip => scrip.Exchange == "MF" && codes.Contains(scrip.Segment.Split('$')[0])).Select(NavTick));
            return ticks.Length > 0 ? ticks : null;
        }

        private static string NavTick(Scrip scheme)
        {
            string[] tick = new string[(int)Constants.MFTickStruct.NAVDate + 1];
            tick[(int)Constants.MFTickStruct.SchemeCode] = scheme.Code;
            tick[(int)Constants.MFTickStruct.MFCode] = tick[(int)Constants.MFTickStruct.MFName] = scheme.Segment.Split('$')[0];
            tick[(int)Constants.MFTickStruct.SchemeName] = scheme.Name;
            tick[(int)Constants.MFTickStruct.NAVRs] = Rupees(scheme.Price);
            tick[(int)Constants.MFTickStruct.NAVDate] = DateTime.Today.ToString("dd-MMM-yyyy");
            return FeedMessage("MF", MarketFeed, tick.Skip(8).ToArray<object>());
        }
    }
}
