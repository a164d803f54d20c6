using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using FOColumns = Pelralix.TradeTiger.OrderReport.FOColumns;
using Xunit;

namespace TradeTiger.Tests
{
    public class OrderReportTests
    {
        // An F&O bracket order row of the order report, 58 fields wide, with the fields the
        // report reads at their columns.
        private static object[] BracketOrderRow()
        {
            var row = new object[58];
            for (int i = 0; i < row.Length; i++)
                row[i] = string.Empty;
            row[1] = "ord-1001";
            row[5] = "1";
            row[7] = "market";
            row[10] = "opn";
            row[22] = "0";
            row[44] = "par-77";
            row[47] = "10250";
            row[48] = "9950";
            row[49] = "9900";
            row[51] = "active";
            row[57] = "n";
            return row;
        }

        [Fact]
        public void AnOrderReportRowIsReadFromItsColumns()
        {
            var columns = new FOColumns(BracketOrderRow());

            Assert.Equal("ord-1001", columns.orderId);
            Assert.Equal("par-77", columns.parentOrderId);
            Assert.Equal("1", columns.buySellType);
            Assert.Equal("10250", columns.upperPrice);
            Assert.Equal("9950", columns.lowerPrice);
            Assert.Equal("9900", columns.childSLPrice);
            // Status, price and flags are compared upper-case by the report; ids keep their case.
            Assert.Equal("MARKET", columns.orderPrice);
            Assert.Equal("OPN", columns.orderStatus);
            Assert.Equal("ACTIVE", columns.trackStatus);
            Assert.Equal("N", columns.isSLExecuted);
        }

        [Fact]
        public void ARowShorterThanTheReportLayoutIsRefused()
        {
            var row = new object[50];
            Array.Copy(BracketOrderRow(), row, row.Length);

            Assert.Throws<IndexOutOfRangeException>(() => new FOColumns(row));
        }

        [Fact]
        public void ARowWithAnEmptyReadColumnIsRefused()
        {
            var row = BracketOrderRow();
            row[10] = null;

            Assert.Throws<NullReferenceException>(() => new FOColumns(row));
        }

        [Fact]
        public void TheDefaultLayoutCommandRestoresThroughItsHandlerOnly()
        {
            var command = new DefaultLayout();
            Assert.Equal(ReportOptions.DefaultLayout, command.rptCommand);

            command.Execute();

            int restored = 0;
            command.OnDefaultLayout = () => restored++;
            command.Execute();
            Assert.Equal(1, restored);
        }

        [Fact]
        public void AReportCommandRunsItsActionWithoutAParameterAndItsDelegateWithOne()
        {
            int actions = 0;
            object passed = null;
            var plain = new RelayCommand(() => actions++, () => false);
            var withParameter = new RelayCommand(p => passed = p, null);

            // The can-execute function is not consulted: every report command can run.
            Assert.True(plain.CanExecute(null));
            plain.Execute(null);
            withParameter.Execute("row-3");

            Assert.Equal(1, actions);
            Assert.Equal("row-3", passed);
            Assert.Throws<ArgumentNullException>(() => new RelayCommand((Action)null, null));
        }

        [Fact]
        public void SavingAReportRunsItsSaveOffTheCallingThread()
        {
            int caller = System.Threading.Thread.CurrentThread.ManagedThreadId, saver = caller;
            var saved = new System.Threading.ManualResetEventSlim();
            var save = new SaveReport { OnSaveReport = () => { saver = System.Threading.Thread.CurrentThread.ManagedThreadId; saved.Set(); } };

            save.Execute();

            Assert.True(saved.Wait(5000));
            Assert.NotEqual(caller, saver);
            Assert.Equal(ReportOptions.SaveReport, save.rptCommand);
        }

        // The F&O order report's table as NFOrders forms it from a report page (PreRequest.PreRexponceFromServer): the
        // header's column names, keyed on ClOrdId (PreRequest.GridViewFormation), then two orders of two exchanges (their
        // codes, as the reply gives them), each closed by its "RE" token.
        private static System.Data.DataTable FnoOrderTable()
        {
            var orders = new NFOrders();
            orders.Init(ReportsName.NCFOOrderReport);
            orders.PreRexponceFromServer(new[] { "ExCode=NCT", "Message=L", "DataRecordCnt=2", "TotalRecordCnt=2", "", "", "", "", "",
                "13230", "ClOrdId", "Exchange", "OrderType", "REF", "1", "C100", "NX", "", "RE1", "2", "C101", "NF", "", "RE2" });
            return orders.dtNFOrderReport;
        }

        // The rows of an exchange's window: FnoReportsTests.ACommodityReportListsTheSessionsCommodityOrders.
        [Fact]
        public void TheAllAndMyDerivativesReportsAndATableWithoutExchangesShowEveryRow()
        {
            var table = FnoOrderTable();

            Assert.Equal(2, new NFOrderVM { Exchange = "AllDerivativesExchangeName" }.ExchangeRows(table).Count);
            Assert.Equal(2, new TurnOverVM { Exchange = "MyDerivatives" }.ExchangeRows(table).Count);
            table.Columns.Remove("Exchange");
            Assert.Equal(2, new NFOrderVM { Exchange = "NCDEX" }.ExchangeRows(table).Count);
        }

        // A derivative trade details page (DerTradeDetails, as RequestUtility hands it on): nine header fields, then the
        // column-name row and its trades, each row closed by the field that carries '\r'; the table is keyed on TradeNo.
        private static string[] TradeDetailsPage(int records, int total, params string[] tradeNos)
        {
            var page = new System.Collections.Generic.List<string> { "Recordcount=" + records, "TotalNumberOfRecord=" + total,
                "", "", "", "", "", "", "", "ScripName", "SegmentType", "TradePrice", "StrikePrice", "TradeNo", "Quantity\r" };
            foreach (string tradeNo in tradeNos)
                page.AddRange(new[] { "NIFTY", "RO", "1250000", "0", tradeNo, "500\r" });
            return page.ToArray();
        }

        [Fact]
        public void AResentTradeDetailsPageLetsTheNextReportFillTheTable()
        {
            var details = new DerTradeDetails();
            details.setMemberVariables(TradeDetailsPage(2, 3, "T1", "T2"));
            // The same page comes again, so the counts add up past the stated total.
            details.setMemberVariables(TradeDetailsPage(2, 3, "T1", "T2"));

            details.setMemberVariables(TradeDetailsPage(1, 1, "T9"));

            Assert.NotNull(details.dtNFTradeDetail.Rows.Find("T9"));
        }

        // An administrator's confirmation of an order already in the F&O order report (NFOrders' confirmation
        // step): the report holds a commodity order, whose prices the finished report showed in rupees (12345
        // paise -> 123.45), and a cash order that the confirmation then modifies.
        [Fact]
        public void AConfirmationUpdatesItsOrderAndLeavesTheOtherOrdersPrices()
        {
            Constants.User user = UserInfo.UserId;
            string login = UserInfo.LoginId;
            try
            {
                UserInfo.UserId = Constants.User.Administrator;
                UserInfo.LoginId = "ADM1";
                var orders = new NFOrders();
                orders.Init(ReportsName.NCFOOrderReport);
                orders.PreRexponceFromServer(new[] { "ExCode=NCT", "Message=L", "DataRecordCnt=2", "TotalRecordCnt=2", "", "", "", "", "",
                    "13230", "ClOrdId", "Exchange", "OrderType", "AvgTradePrice", "Price", "TriggerPrice", "REF",
                    "ADM1", "C100", "MX", AccessCode.EquitySubProductCode.COMMODITY_MIS_SUBPRODUCT_CODE, "12345", "12345", "0", "RE1",
                    "ADM1", "C101", "NF", "CASH", "0", "200", "0", "RE2" });

                orders.ProcessUpdateReportFromConfirmationRep(new[] { "", "", "", "", "", "", "", "", "", "", "", "",
                    "ADM1", "C101", "NF", "CASH", "0", "210", "0", "RE3" });

                System.Data.DataTable table = orders.dtNFOrderReport;
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("210", Convert.ToString(table.Rows.Find("C101")["Price"]));
                Assert.Equal(123.45m, Convert.ToDecimal(table.Rows.Find("C100")["Price"]));
            }
            finally
            {
                UserInfo.UserId = user;
                UserInfo.LoginId = login;
            }
        }
    }
}
