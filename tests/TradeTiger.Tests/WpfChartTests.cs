using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.WpfChart.PatternFinder;
using Xunit;

namespace TradeTiger.Tests
{
    public class WpfChartTests
    {
        // A daily bar: date, open, high, low, close.
        private static GraphDataItem Bar(int date, float open, float high, float low, float close)
        {
            return new GraphDataItem(date, open, high, low, close, 100, 0m);
        }

        [Fact]
        public void PatternScanRecordsEachBearishEngulfWithItsTwoBars()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 10f, 11.2f, 9.8f, 11f),
                Bar(20240103, 11.5f, 12.8f, 11.4f, 12.5f),
                Bar(20240104, 13f, 13.4f, 10.6f, 11f),
                Bar(20240105, 11f, 11.5f, 10.5f, 11.2f)
            };
            BearishEngulf finder = new BearishEngulf(series);

            finder.Find();

            PatternList match = Assert.Single(finder.ResultPatternList);
            Assert.Equal("Bearish_Engulf", match.DisplayText);
            Assert.Equal(1, match.StartIndex);
            Assert.Equal(2, match.EndIndex);
            Assert.Equal(20240103, match.StartDate);
            Assert.Equal(20240104, match.EndDate);
            Assert.Equal(12.8f, match.StartPrice);
            Assert.Equal(13.4f, match.EndPrice);
        }

        [Fact]
        public void EngulfCheckNeedsThreeBarsInsideTheShownWindow()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240101, 15f, 15f, 14f, 14.5f),
                Bar(20240102, 14f, 14.2f, 12.8f, 13f),
                Bar(20240103, 12.5f, 12.6f, 11.9f, 12f),
                Bar(20240104, 11.5f, 13.1f, 11.4f, 13f)
            };

            Assert.True(Bullish.EngulfForTheDay(series, 3, 0));
            Assert.False(Bullish.EngulfForTheDay(series, 3, 1));
        }

        [Fact]
        public void AHammerNeedsALowerShadowOverTwiceTheBodyAndAlmostNoUpperShadow()
        {
            // Rising last bar: open 48, close 50, low 43 gives a shadow of 5 over twice the body (4).
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 52f, 53f, 51f, 51.5f),
                Bar(20240103, 51f, 51.5f, 49f, 49.5f),
                Bar(20240104, 48f, 50.5f, 43f, 50f)
            };
            BullishHammer finder = new BullishHammer(series);
            finder.Find();
            Assert.Equal(2, Assert.Single(finder.ResultPatternList).StartIndex);

            // The same bar with its high a full unit above the close is no hammer.
            series[2] = Bar(20240104, 48f, 51f, 43f, 50f);
            Assert.False(finder.HammerForTheDay(2));
        }

        [Fact]
        public void GapUpNeedsTheLowAboveThePreviousHigh()
        {
            List<GraphDataItem> gap = new List<GraphDataItem> { Bar(20240102, 10f, 11f, 9.5f, 10.8f), Bar(20240103, 11.2f, 12f, 11.1f, 11.9f) };
            List<GraphDataItem> touching = new List<GraphDataItem> { Bar(20240102, 10f, 11f, 9.5f, 10.8f), Bar(20240103, 11.2f, 12f, 11f, 11.9f) };

            Assert.True(Bullish.GapUp(gap, 1, 0));
            Assert.False(Bullish.GapUp(touching, 1, 0));
        }

        [Fact]
        public void GapUpScanFindsAGapBetweenTheFirstTwoBars()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 10f, 11f, 9.5f, 10.8f),
                Bar(20240103, 11.2f, 12f, 11.1f, 11.9f),
                Bar(20240104, 11.9f, 12.2f, 11.5f, 12.1f)
            };
            BullishGapUp finder = new BullishGapUp(series);

            finder.Find();

            Assert.True(Bullish.GapUp(series, 1, 0));
            Assert.Equal(1, Assert.Single(finder.ResultPatternList).EndIndex);
        }

        [Fact]
        public void ASecondScanOfTheSameBarsAddsNoMatchAgain()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 52f, 53f, 51f, 51.5f),
                Bar(20240103, 51f, 51.5f, 49f, 49.5f),
                Bar(20240104, 48f, 50.5f, 43f, 50f)
            };
            BullishHammer finder = new BullishHammer(series);
            finder.Find();
            finder.Find();
            Assert.Single(finder.ResultPatternList);
        }

        [Fact]
        public void BullishEngulfScanFindsARisingBarCoveringAFallingOne()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 15f, 15.2f, 13.8f, 14f),
                Bar(20240103, 13.8f, 14f, 12.9f, 13f),
                Bar(20240104, 12.8f, 14.5f, 12.7f, 14.2f)
            };
            BullishEngulf finder = new BullishEngulf(series);
            finder.Find();
            Assert.Equal(2, Assert.Single(finder.ResultPatternList).EndIndex);
        }

        [Fact]
        public void EveningDojiStarScanFindsAWhiteBarADojiAndABlackBar()
        {
            List<GraphDataItem> series = new List<GraphDataItem>
            {
                Bar(20240102, 9f, 9.6f, 8.9f, 9.5f),
                Bar(20240103, 10f, 14.2f, 9.8f, 14f),
                Bar(20240104, 15f, 15.5f, 14.8f, 15f),
                Bar(20240105, 14.5f, 14.6f, 11.8f, 12f)
            };
            BearishEveningDojiStar finder = new BearishEveningDojiStar(series);
            finder.Find();
            Assert.Equal(3, Assert.Single(finder.ResultPatternList).EndIndex);
        }

        // The symbols drawn on a WPF chart are saved under the chart's name and come back when a
        // chart of that name opens; a damaged file is dropped, and the chart opens with none.
        // The program's folder ends with a separator, as the symbol paths expect; the test host's
        // does not, so the steps run in a domain whose folder is given as the program has it.
        [Fact]
        public void TheSymbolsDrawnOnAChartAreSavedUnderItsNameAndComeBackWhenItOpens()
        {
            AppDomain domain = ProgramFolderDomain();
            try
            {
                domain.DoCallBack(SaveAndReopenSymbols);
                Assert.Equal(new object[] { "Buy", "Note" }, (object[])domain.GetData("reopened"));
                Assert.Equal(0, (int)domain.GetData("other"));
            }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void ADamagedSymbolFileIsDeletedAndTheChartOpensWithNoSymbols()
        {
            AppDomain domain = ProgramFolderDomain();
            try
            {
                domain.DoCallBack(ReopenDamagedSymbols);
                Assert.Equal(0, (int)domain.GetData("reopened"));
                Assert.False((bool)domain.GetData("fileLeft"));
            }
            finally { AppDomain.Unload(domain); }
        }

        private static AppDomain ProgramFolderDomain()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return AppDomain.CreateDomain("symbols", null, new AppDomainSetup { ApplicationBase = folder });
        }

        private static void SaveAndReopenSymbols()
        {
            string name = "SymbolsTest" + Guid.NewGuid().ToString("N");
            var symbols = new Pelralix.TradeTiger.WpfChart.SymbolCollection(name);
            symbols.DicSymbols["20240102"] = new List<object> { "Buy", "Note" };
            symbols.SerializeSymbols(name);

            var reopened = new Pelralix.TradeTiger.WpfChart.SymbolCollection(name);
            AppDomain.CurrentDomain.SetData("reopened", reopened.DicSymbols["20240102"].ToArray());
            AppDomain.CurrentDomain.SetData("other", new Pelralix.TradeTiger.WpfChart.SymbolCollection(name + "Other").DicSymbols.Count);
        }

        private static void ReopenDamagedSymbols()
        {
            string name = "SymbolsTest" + Guid.NewGuid().ToString("N");
            var symbols = new Pelralix.TradeTiger.WpfChart.SymbolCollection(name);
            symbols.DicSymbols["20240102"] = new List<object> { "Buy" };
            symbols.SerializeSymbols(name);
            string file = System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*" + name + "*", System.IO.SearchOption.AllDirectories)[0];
            System.IO.File.WriteAllText(file, "not a symbol file");

            AppDomain.CurrentDomain.SetData("reopened", new Pelralix.TradeTiger.WpfChart.SymbolCollection(name).DicSymbols.Count);
            AppDomain.CurrentDomain.SetData("fileLeft", System.IO.File.Exists(file));
        }
    }
}
