using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using System.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Expects at least eleven fields. data[2] selects the message type, data[8] the action
        /// ("1" or "2"), data[9] the result and data[10] either the payload or the error text. A
        /// shorter array throws IndexOutOfRangeException, which the caller's catch logs.
        /// </summary>
        private void UpdateCoverOrderStatus(string[] data)
        {
            // Only message types 3027 and 3059 touch cover-order status. Anything else returns
            // before data[8] is read, so short arrays of other types are safe here.
            if (data[2] != "3027" && data[2] != "3059")
                return;

            // Action "1" marks the rule's task as SL placed and action "2" marks it as rolled
            // back. Any other action value is ignored without a message. ToUpper has no effect on
            // a digit, so the comparison is effectively exact.
            if (data[8].ToUpper() == "1")
            {
                if (data[9].ToUpper() == IgniteConst.SUCCESS)
                {
                    // The payload in data[10] is '$'-separated, and parts 1 to 4 are the lookup
                    // keys, so part 0 is skipped. For example "x$a$b$c$d" gives the keys a, b, c
                    // and d. Fewer than five parts throws IndexOutOfRangeException. The string is
                    // split four separate times.
                    Pelralix.TradeTiger.IgniteScanner.ConditionSet scanRule = IgniteHandler.GetCSbyTaskID(ApplicationData.FoMainWindow, data[10].Split('$')[1],
                        data[10].Split('$')[2], data[10].Split('$')[3], data[10].Split('$')[4]);
                    // A null result means no matching rule is loaded, and the status update is
                    // skipped without telling the user.
                    if (scanRule != null)
                    {
                        IgniteHandler.UpdateTaskStatus(Global.Constants.UIApps.TRADETIGER, scanRule, Pelralix.TradeTiger.IgniteScanner.ScannerConstant.SLPlacedStatus);
                    }
                }
                else
                {
                    // On failure data[10] holds the text to show rather than the '$' payload. The
                    // box is modal and runs on the UI thread, so the feed thread waiting in Invoke
                    // is held until the user closes it.
                    MessageBox.Show(data[10], string.Empty);
                }
            }
            else if (data[8].ToUpper() == "2")
            {
                if (data[9].ToUpper() == IgniteConst.SUCCESS)
                {
                    // This branch splits on Constants.DELIMITER and drops empty entries, unlike
                    // the '$' split used for action "1". Adjacent delimiters therefore do not
                    // shift sr[0] to sr[3], and a payload with fewer than four non-empty parts
                    // throws.
                    string[] sr = data[10].Split(Constants.DELIMITER.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // This uses the alert variant of the lookup, with the keys in the order given
                    // by the payload.
                    Pelralix.TradeTiger.IgniteScanner.ConditionSet scanRule = IgniteHandler.GetCSbyTaskIDAlert(ApplicationData.FoMainWindow, sr[0], sr[1], sr[2], sr[3]);
                    if (scanRule != null)
                    {
                        IgniteHandler.UpdateTaskStatus(Global.Constants.UIApps.TRADETIGER, scanRule, Pelralix.TradeTiger.IgniteScanner.ScannerConstant.RolledBackStatus);
                    }
                }
                else
                {
                    MessageBox.Show(data[10], string.Empty);
                }
            }
        }
    }
}
