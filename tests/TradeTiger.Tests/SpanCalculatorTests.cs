using Pelralix.TradeTiger.SpanCalculator;
using Xunit;

namespace TradeTiger.Tests
{
    // The span calculator sends its positions as one record each (string.Join of the positions).
    public class SpanCalculatorTests
    {
        // A position's record names exchange, segment, scrip code, security and side, each closed by '|'.
        [Fact]
        public void APositionGoesOutAsItsKeyFieldsBetweenSeparators()
        {
            var position = new SpanCalcProp("NSEFO", "NIFTY", "OPTIDX", "NIFTY 25JAN 21500 CE", "35001", "B", "75", "120.5", "25JAN2024", 21500f, 75, "CE");
            Assert.Equal("NSEFO|OPTIDX|35001|NIFTY 25JAN 21500 CE|B|", position.ToString());
        }
    }
}
