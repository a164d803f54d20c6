/*
 * Builds a fixed lookup from ReportOptions values to IExecute command objects and hands them out
 * through GetCommand. The static constructor fills the table once, and the runtime runs it before
 * the first GetCommand call; nothing in this class changes the table afterward. A lookup returns
 * the same instance every time for a given key, so any Data, RowData or other property a caller
 * sets on a command is still there for the next caller of that key.
 */
namespace Pelralix.TradeTiger.OrderReport
{
  using System.Collections.Generic;
  using Global;

  public static class ReportInvoker
  {
    /// <summary>
    /// Each Add creates its own instance, so keys mapped to the same class, such as BackToRMS and
    /// BackToRMSCash, still get separate objects.
    /// </summary>
    private static Dictionary<ReportOptions, IExecute> commandDic;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so listing an option twice makes this constructor
    /// fail and every later use of ReportInvoker throw TypeInitializationException.
    /// </summary>
    static ReportInvoker()
    {
      commandDic = new Dictionary<ReportOptions, IExecute>();
      commandDic.Add(ReportOptions.BackToDayCash, new BacktoDay());
      commandDic.Add(ReportOptions.BackToDayLimit, new BacktoDayLimit());
      commandDic.Add(ReportOptions.BacktoSmf, new BacktoSmf());
      commandDic.Add(ReportOptions.BackToRMS, new BacktoRMS());
      commandDic.Add(ReportOptions.BackToRMSCash, new BacktoRMS());
      commandDic.Add(ReportOptions.BackToRMSDiff, new BacktoRMS());
      commandDic.Add(ReportOptions.BackToDay, new BacktoRMS());
      commandDic.Add(ReportOptions.BackToCMSell, new Backtosquareoff());
      commandDic.Add(ReportOptions.BackToMarketSell, new Backtosquareoff());
      commandDic.Add(ReportOptions.BackToMarketBuy, new Backtosquareoff());
      commandDic.Add(ReportOptions.BackToRMSCommodity, new BacktoRMS());
      commandDic.Add(ReportOptions.BackToRMSCurrency, new BacktoRMS());
      commandDic.Add(ReportOptions.BacktoRD, new BacktoRD());
      commandDic.Add(ReportOptions.BacktoRDHeatMontory, new BacktoHeatMonitor());
      commandDic.Add(ReportOptions.BacktoBracketOrder, new BackToBO());
      commandDic.Add(ReportOptions.BacktoCoverOrder, new BackToCO());
      // Classes built with an option argument receive the same value as their key, so one class
      // can tell its variants apart, for example CancelOrders for CancelOrder, CancelAll and
      // CancelSelected.
      commandDic.Add(ReportOptions.ModifyOrder, new ModifyOrders(ReportOptions.ModifyOrder));
      commandDic.Add(ReportOptions.ModifyAll, new ModifyOrders(ReportOptions.ModifyAll));
      commandDic.Add(ReportOptions.CancelOrder, new CancelOrders(ReportOptions.CancelOrder));
      commandDic.Add(ReportOptions.CancelAll, new CancelOrders(ReportOptions.CancelAll));
      commandDic.Add(ReportOptions.CancelSelected, new CancelOrders(ReportOptions.CancelSelected));
      commandDic.Add(ReportOptions.SqOffSelected, new SquareOff(ReportOptions.SqOffSelected));
      commandDic.Add(ReportOptions.SqOffExCash, new SquareOff(ReportOptions.SqOffExCash));
      commandDic.Add(ReportOptions.SqOffExFAC, new SquareOff(ReportOptions.SqOffExFAC));
      commandDic.Add(ReportOptions.SqOffGroup, new SquareOff(ReportOptions.SqOffGroup));
      commandDic.Add(ReportOptions.SqOffPartial, new SquareOff(ReportOptions.SqOffPartial));
      commandDic.Add(ReportOptions.ConvertPosition, new ConvertPositions(ReportOptions.ConvertPosition));
      commandDic.Add(ReportOptions.ConvertAll, new ConvertPositions(ReportOptions.ConvertAll));
      commandDic.Add(ReportOptions.ConvertSelected, new ConvertPositions(ReportOptions.ConvertSelected));
      commandDic.Add(ReportOptions.ConvertPartial, new ConvertPositions(ReportOptions.ConvertPartial));
      commandDic.Add(ReportOptions.Withdrawl, new BacktoWithdrawl());
      // BackToLimit instances are stored under several keys here and below, but their rptCommand
      // still reports BackToLimitSpread.
      commandDic.Add(ReportOptions.BackToLimitSpread, new BackToLimit());
      commandDic.Add(ReportOptions.BackToLimitSell, new BackToLimit());
      commandDic.Add(ReportOptions.BackToLimitBuy, new BackToLimit());
      // TrailingSquareOff keeps its key as sqOffType, which CreateOrder uses to force BSE for
      // BackToPOSOL and NSE for BackToPOSOM.
      commandDic.Add(ReportOptions.BackToPOSOL, new TrailingSquareOff(ReportOptions.BackToPOSOL));
      commandDic.Add(ReportOptions.BackToPOSOM, new TrailingSquareOff(ReportOptions.BackToPOSOM));
      commandDic.Add(ReportOptions.BackToCashBuy, new BacktoCashBuy());
      commandDic.Add(ReportOptions.BackToPending, new BacktoBuy());
      commandDic.Add(ReportOptions.RepeatPosition, new RePeatPosition());
      commandDic.Add(ReportOptions.BackToFAC, new BacktoFAC());
      commandDic.Add(ReportOptions.ViewTokenPrice, new ReportsView());
      commandDic.Add(ReportOptions.BackToAlert, new BacktoAlert());
      commandDic.Add(ReportOptions.BackFundTransferVC, new BacktoFundTransfer());
      commandDic.Add(ReportOptions.BackToDPSR, new BackToLimit());
      commandDic.Add(ReportOptions.EODSummary, new BackToLimit());
      commandDic.Add(ReportOptions.VirtualCommodity, new BackToLimit());
      commandDic.Add(ReportOptions.ExportCSV, new ExportToCSV());
      commandDic.Add(ReportOptions.DirectIpo, new DirectIPO());
      commandDic.Add(ReportOptions.BackEncashment, new BacktoWalletUpdate());
      commandDic.Add(ReportOptions.ViewInformation, new ReportsView());
      commandDic.Add(ReportOptions.ViewNews, new ReportsView());
      commandDic.Add(ReportOptions.ViewOptionChain, new ReportsView());
      commandDic.Add(ReportOptions.ViewLog, new ReportsView());
    }

    /// <summary>
    /// Returns null for any option not added above, such as BackToRMSDerivative or BacktoCalc,
    /// which only ReportInvokerDeri maps, so callers must check the result before calling Execute.
    /// </summary>
    public static IExecute GetCommand(ReportOptions rptCommand)
    {
      return commandDic.ContainsKey(rptCommand) ? commandDic[rptCommand] : null;
    }
  }
}
