// TradeServer's answer to the MF scheme master request of the feed link (part of the stand-in for the feed server): the
// scrip master request (code Master, 3002, after the second RequestSplit) of the exchange MF (its feed code after the fifth,
// as MFExchange.MasterRequest writes it) gets the file's MF lines, in one message of the feed's text layout as
// MFExchange.ParseScripMasterData reads it: field 8 the download's total, field 9 the count of this message (all of them),
// then two fields a scheme: its code and its record, the nine '$'-joined fields MFMaster reads (scheme name, fund house,
// type, scheme type, nature, issue date, close date, NFO flag, then the action 1, add). An MF line of the scrips file is
// MF|fund house$type$scheme type$nature$issue date$close date$NFO flag|scheme code|scheme name|NAV (paise).
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The MF scheme master message; null when the request is no scrip master request of MF.</summary>
        private string MutualFundMaster(string[] fields)
        {
            if (fields.Length <= 5 || fields[2] != "3002" || fields[5].Replace("RequestEnd", string.Empty) != "MF")
            {
                return null;
            }
            Scrip[] schemes = server.Scrips.Where(scrip => scrip.Exchange == "MF").ToArray();
            object[] records = schemes.SelectMany(scheme => new object[] { scheme.Code, scheme.Name + "$" + scheme.Segment + "$1" }).ToArray();
            return FeedMessage("MF", 3002, new object[] { schemes.Length, schemes.Length }.Concat(records).ToArray());
        }
    }
}
