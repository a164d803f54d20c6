/*
 * Second option-to-command table, built the same way as ReportInvoker but with its own instances
 * and a different set of keys and classes. Keys present in both, such as BackToLimitSpread,
 * resolve to different objects depending on which invoker is asked, so state set through one is
 * not seen through the other.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System.Collections.Generic;
    using Global;

    public static class ReportInvokerDeri
    {
        private static Dictionary<ReportOptions, IExecute> commandDic;

        /// <summary>
        /// Every constructor used here takes no arguments, so unlike ReportInvoker no command is
        /// given its key at construction; BacktoRMSDeri serves many options, including CancelOrder
        /// and SqOffSelected.
        /// </summary>
        static ReportInvokerDeri()
        {
            // As in ReportInvoker, a repeated key in these Add calls would make type
            // initialization fail.
            commandDic = new Dictionary<ReportOptions, IExecute>();
            commandDic.Add(ReportOptions.BackToDayCash, new BacktoDayDeri());
            commandDic.Add(ReportOptions.BackToDayLimit, new BacktoDayLimitDeri());
            commandDic.Add(ReportOptions.BackToRMS, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToRMSCash, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToRMSDiff, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToRMSDerivative, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToDay, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToCMSell, new Backtosquareoff());
            commandDic.Add(ReportOptions.BackToMarketSell, new Backtosquareoff());
            commandDic.Add(ReportOptions.BackToMarketBuy, new Backtosquareoff());
            commandDic.Add(ReportOptions.BackToRMSCommodity, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToRMSCurrency, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BacktoRD, new BacktoRD());
            // Here BacktoRDHeatMontory goes to BacktoRMSDeri, while ReportInvoker uses
            // BacktoHeatMonitor for it.
            commandDic.Add(ReportOptions.BacktoRDHeatMontory, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BacktoBracketOrder, new BackToBO());
            commandDic.Add(ReportOptions.BacktoCoverOrder, new BackToCO());
            commandDic.Add(ReportOptions.CancelOrder, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.SqOffSelected, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToRMSOption, new BacktoRMSDeri());
            commandDic.Add(ReportOptions.BackToLimitSpread, new BackToLimit());
            commandDic.Add(ReportOptions.BackToCashBuy, new BacktoCashBuy());
            commandDic.Add(ReportOptions.BackToPending, new BacktoBuy());
            commandDic.Add(ReportOptions.RepeatPosition, new RePeatPosition());
            commandDic.Add(ReportOptions.BackToFAC, new BacktoFAC());
            commandDic.Add(ReportOptions.VirtualCommodity, new BackToLimit());
            commandDic.Add(ReportOptions.ExportCSV, new ExportToCSV());
            commandDic.Add(ReportOptions.DirectIpo, new DirectIPO());
            commandDic.Add(ReportOptions.BackEncashment, new BacktoWalletUpdate());
            commandDic.Add(ReportOptions.BacktoCalc, new BacktoCalc());
            commandDic.Add(ReportOptions.BacktoSpread, new BacktoRMSDeri());
        }

        /// <summary>
        /// Returns null for options absent here, such as CancelAll, ModifyOrder or ViewLog, which
        /// only ReportInvoker maps.
        /// </summary>
        public static IExecute GetCommand(ReportOptions rptCommand)
        {
            return commandDic.ContainsKey(rptCommand) ? commandDic[rptCommand] : null;
        }
    }
}
