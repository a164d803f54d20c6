using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Xunit;

namespace TradeTiger.Tests
{
    public class MarketWatchTests
    {
        [Fact]
        public void ASavedHeatMapReopensWithItsWindowIndexSortAndScrips()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var scrips = new List<MarketWatchItem>
            {
                new MarketWatchItem { Exchange = "NC", ScripCode = "2885" },
                new MarketWatchItem { Exchange = "NC", ScripCode = "1594" }
            };
            try
            {
                WatchListMethod.SerializeObjects(new HeatMapTemplate("Nifty map", "HeatMap_2", "Cash", "NIFTY 50", "Custom", file, scrips, 30), file);

                HeatMapTemplate back = new HeatMapTemplate().Load(file);

                Assert.Equal("HeatMap_2", back.windowKey);
                Assert.Equal("Nifty map", back.GenerateLayout());
                Assert.Equal("Cash", back.exchange);
                Assert.Equal("NIFTY 50", back.Index);
                Assert.Equal("Custom", back.sortBy);
                Assert.Equal(30, back.gridLength);
                Assert.Equal(new[] { "2885", "1594" }, back.lstSerMKT.ConvertAll(s => s.ScripCode));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AHeatMapLayoutWhoseFileIsGoneFailsToLoad()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.Throws<FileNotFoundException>(() => new HeatMapTemplate().Load(file));
        }
    }
}
