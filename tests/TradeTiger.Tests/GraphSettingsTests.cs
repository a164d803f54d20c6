using Pelralix.TradeTiger.GraphSettings;
using Xunit;

namespace TradeTiger.Tests
{
    public class GraphSettingsTests
    {
        // A chart alert goes out as its fifteen fields joined by '$'; a tone, once set, follows as "*tone".
        [Fact]
        public void AlertMessageJoinsItsFieldsAndAddsTheToneOnlyWhenSet()
        {
            var alert = new GroupAlertEntity { LoginId = "u1", AlertType = "P" };
            Assert.Equal("u1$P" + new string('$', 13), alert.ToString());

            alert.ToneKey = "beep";
            Assert.Equal("u1$P" + new string('$', 14) + "*beep", alert.ToString());

            alert.ToneKey = null;
            Assert.Equal("u1$P" + new string('$', 13), alert.ToString());
        }
    }
}
