using Pelralix.TradeTiger.TS.MutualFund;
using Xunit;

namespace TradeTiger.Tests
{
    // The mutual fund report window fills its grids with the reply rows the trading server sends,
    // one "key=value|" row per order, SIP history entry or cash statement entry.
    public class MutualFundTests
    {
        [Fact]
        public void AnOrderReportRowIsReadFromItsFields()
        {
            var row = new OrderReportResponce("OrderId=MF1001|SchCode=HDFC01G|SchName=HDFC Top 100|TranType=P|Amount=5000|Units=12.5|RequestStatus=Pending|");

            Assert.True(row.IsOrderAvailable);
            Assert.Equal("MF1001", row.OrderId);
            // The scheme filter of the report lists each row's scheme code.
            Assert.Equal("HDFC01G", row.SchCode);
            Assert.Equal("Pending", row.RequestStatus);
            Assert.Equal(5000d, row.Amount);
            Assert.Equal(12.5, row.Units);
        }

        [Fact]
        public void ARepeatedFieldEndsTheRowAndTheRowIsNotAnOrder()
        {
            var row = new OrderReportResponce("OrderId=MF1001|SchCode=HDFC01G|OrderId=MF1002|RequestStatus=Pending|");

            Assert.False(row.IsOrderAvailable);
            // Fields before the repeat are kept; the first value stays.
            Assert.Equal("MF1001", row.OrderId);
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => row.RequestStatus);
        }

        [Fact]
        public void AHistoryRowWithoutFieldsHoldsNoOrder()
        {
            var row = new SIPOrderHistoryResponce("no records|");

            Assert.False(row.IsOrdersAvailable);
        }

        [Fact]
        public void ACashStatementRowKeepsTheLastValueOfARepeatedField()
        {
            var row = new CashStatementResponce("CustomerId=C77|Description=Redemption credit|Amount=250.75|Description=Purchase debit|");

            Assert.True(row.IsCashStatementAvailable);
            Assert.Equal("C77", row.customerId);
            Assert.Equal("Purchase debit", row.Description);
            Assert.Equal(250.75, row.Amount);
        }
            [Fact]
        public void ASipOrderGoesOutWithEveryFieldInItsSeededOrderThenASemicolon()
        {
            var order = new SIPOrder { Header = new Pelralix.TradeTiger.Global.OrderReportHeader(), CustomerID = "C1001", MutCode = "HDFC", SchCode = "HDFC01G", TranType = "P", SipFrequency = "M" };

            string text = order.ToString();

            Assert.StartsWith("CUSTOMERID=C1001|MUTCODE=HDFC|SCHCODE=HDFC01G|SCHTYPE=|FOLIONO=|TRANTYPE=P|ORDER_AMOUNT=|", text);
            Assert.Contains("|SIPTYPE=|SIPFREQUENCY=M|", text);
            Assert.EndsWith("|REASONCODE=|;", text);
            Assert.Equal(string.Empty, new SIPOrder { CustomerID = "C1001" }.ToString());
        }
    }
}
