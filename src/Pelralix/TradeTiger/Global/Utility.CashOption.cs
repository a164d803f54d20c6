using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The report pop-ups of the cash report window's options (CashReportWindow.ProcessReportOption):
    /// each option's command object, the type that its case of the option
    /// switch reads, and the showing of it.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The pop-up command of the option: the type its case of ProcessReportOption casts to; null
        /// for an option that has no pop-up there.
        /// </summary>
        public static object GetPopUpForm(ReportOptions option)
        {
            switch (option)
            {
                case ReportOptions.modify:
                case ReportOptions.changelimit:
                case ReportOptions.changetriggerprice:
                case ReportOptions.changetrltrigger:
                    return new LoadWindow();
                case ReportOptions.HeatMap:
                    return new HeatMap();
                case ReportOptions.ChartBook:
                    return new ChartBook();
                case ReportOptions.AddToMarketWatch:
                    return new AddtoMarketWatch();
                case ReportOptions.details:
                    return new RptOrderDetails();
                case ReportOptions.TradeDetails:
                    return new RptTradeDetails();
                case ReportOptions.Trailinghistory:
                    return new RptTRLDetails();
                case ReportOptions.Save:
                    return new SaveReport();
                case ReportOptions.SquareOffTrailSL:
                case ReportOptions.trailingCnc:
                case ReportOptions.squareoff:
                case ReportOptions.squareoff_Normal:
                case ReportOptions.squareoff_Cnc:
                    return new TrailingSquareOff(option);
                case ReportOptions.squareoffselected:
                case ReportOptions.squareoffselected_Mis:
                case ReportOptions.exitorder:
                case ReportOptions.squareoffall:
                case ReportOptions.squareoff_Mis:
                    return new SquareOffAll(option);
                case ReportOptions.sqatmarket:
                    return new SqOffAtMarket();
                case ReportOptions.OrderRightClickAddPosition:
                case ReportOptions.DematJournalRightAddPosition:
                    return new AddPosition(option);
                case ReportOptions.changetoinvestment:
                    return new BigToInvest();
                case ReportOptions.dptomargin:
                    return new DPtoMargin();
                case ReportOptions.margintodp:
                    return new MargintoDP();
                case ReportOptions.DefaultLayout:
                    return new DefaultLayout();
                case ReportOptions.MarketDepth:
                    return new global::Pelralix.TradeTiger.OrderReport.MarketDepth();
                case ReportOptions.PriceAlert:
                    return new AddPriceAlert();
            }
            return null;
        }

        /// <summary>Shows the prepared pop-up: its command runs.</summary>
        public static void ShowPopUpWindow(object popUp)
        {
            IExecute command = popUp as IExecute;
            if (command != null)
            {
                command.Execute();
            }
        }
    }
}
