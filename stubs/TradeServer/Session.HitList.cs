// TradeServer: the stand-in's answer to a hit list sent by the Ignite hit list generator (IgniteHitListGenerate through
// TradeTigerClient.SendTradeRequest: the code TTIgniteHitListNew or TTIgniteHitListUpdate in TransactionCode, the request
// in Message). A new hit list is its record (IgniteHitList.ToString: its fields in declared order, separated by tabs),
// the dollar separator, then its detail rows (IgniteHitListDetail.ToString, tabs too), each followed by ":" and the
// detail separator (Constants.DSEX_FS, whose text is its name; the generator cuts two characters off the last one). A
// modified hit list comes after the modify key and the client, each followed by a dollar: its record, or its changed
// rows. The hit list gets the next hit list id of the server when it has none, its rows the next detail ids and their
// hit list's id; the reply has the layout GETExchange.IgniteReply reads a hit list in: nine header pairs under the
// request's code, the record marked inserted (update flag 1) with its fields joined by '|', the dollar separator, then
// the rows, each closed by the record delimiter "#!", then EOT.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Pelralix.TradeTiger.Ignite;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const string ModifyKey = "Select_To_Modify_This_HitList", DetailSeparator = "DSEX_FS";

        /// <summary>The fields of a detail row (IgniteHitListDetail's constructor and ToString): id, hit list id, zone ... update flag.</summary>
        private const int DetailFields = 12;

        private static int lastHitListId, lastDetailId;

        /// <summary>The places of a hit list's fields in its record: its settable properties in declared order.</summary>
        private static readonly List<string> HitListFields = typeof(IgniteHitList).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).OrderBy(p => p.MetadataToken).Select(p => p.Name).ToList();

        /// <summary>The hit list request of a text request, answered; false when it is none.</summary>
        private bool AnswerHitList(Dictionary<string, string> fields)
        {
            string code = Field(fields, "TransactionCode");
            if (code != Code(TradeRequestTranCode.TTIgniteHitListNew) && code != Code(TradeRequestTranCode.TTIgniteHitListUpdate))
            {
                return false;
            }
            string message = Field(fields, "Message");
            if (message.StartsWith(ModifyKey + "$"))
            {
                message = string.Join("$", message.Split('$').Skip(2));
            }
            int split = message.IndexOf('$');
            string record = split >= 0 ? message.Substring(0, split) : message, rows = split >= 0 ? message.Substring(split + 1) : string.Empty;
            if (split < 0 && record.Split('\t').Length == DetailFields)
            {
                rows = record;
                record = string.Empty;
            }
            string hitListId = null;
            if (record.Length > 0)
            {
                string[] hitList = record.Split('\t');
                int id = HitListFields.IndexOf("HitListID");
                if (hitList[id] == "0" || hitList[id].Length == 0)
                {
                    hitList[id] = Interlocked.Increment(ref lastHitListId).ToString();
                }
                hitList[HitListFields.IndexOf("UpdateFlag")] = "1";
                hitListId = hitList[id];
                record = string.Join("|", hitList);
            }
            List<string> records = new List<string> { record + "$" };
            foreach (string row in rows.Split(new[] { DetailSeparator }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                records.Add(string.Join("|", DetailRow(row, hitListId)) + "#!");
            }
            Send(IgniteReply(code, records));
            return true;
        }

        /// <summary>
        /// A detail row of the request: its fields up to the update flag (the separator's ':' and what is left of a cut
        /// separator dropped), with the next detail id when it has none and the hit list's id when the hit list is new.
        /// </summary>
        private static string[] DetailRow(string row, string hitListId)
        {
            string[] fields = row.Split('\t');
            string flag = fields[fields.Length - 1];
            fields[fields.Length - 1] = new string(flag.TakeWhile(char.IsDigit).ToArray());
            if (fields[0] == "0")
            {
                fields[0] = Interlocked.Increment(ref lastDetailId).ToString();
            }
            if (hitListId != null)
            {
                fields[1] = hitListId;
            }
            return fields;
        }
    }
}
