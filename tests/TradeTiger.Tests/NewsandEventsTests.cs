using Pelralix.TradeTiger.NewsandEventsNew;
using Xunit;

namespace TradeTiger.Tests
{
    public class NewsandEventsTests
    {
        // A news request is the header, then its five fields in their fixed order joined by \x0001,
        // then the end marker; fields left unset go out empty so every field keeps its place.
        [Fact]
        public void NewsRequestsSendTheHeaderAndTheFieldsInTheirFixedOrder()
        {
            var request = new NewEvents { Scripcode = "500325", Header = "NEWS", Exchcode = "NC", Version = "7" };
            string header = new HeaderRequest().ToString();

            Assert.Equal(header + "NC\x0001\x0001NEWS\x00017\x0001500325" + CConstants.EndDataDelimeter, request.ToString());
            Assert.Equal(header + "\x0001\x0001\x0001\x0001" + CConstants.EndDataDelimeter, new NewEvents().ToString());
        }
    }
}
