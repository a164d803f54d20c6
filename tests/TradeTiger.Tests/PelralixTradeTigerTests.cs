using Pelralix.TradeTiger;
using Xunit;

namespace TradeTiger.Tests
{
    public class PelralixTradeTigerTests
    {
        // The derivative contract list request: F&O exchanges ask for 60 third-level columns,
        // currency and commodity exchanges for 63; an unknown code leaves the request unset.
        [Fact]
        public void DerivativeScripMasterRequestChoosesColumnsByExchange()
        {
            var nseFo = new DFTDerivativeScripMasterRequest((short)exchangeCodes.NFO, 7);
            var ncdex = new DFTDerivativeScripMasterRequest((short)exchangeCodes.NCO, 7);
            var unknown = new DFTDerivativeScripMasterRequest(99, 7);

            Assert.Equal(60, nseFo.treq);
            Assert.Equal(2047, nseFo.req);
            Assert.Equal(7, nseFo.Version);
            Assert.Equal(63, ncdex.treq);
            Assert.Equal(0, unknown.treq);
            Assert.Equal(0, unknown.Version);
            Assert.Equal(11, unknown.digits);
        }
    }
}
