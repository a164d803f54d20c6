using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;
using Xunit;

namespace TradeTiger.Tests
{
    public class SmartSearchTests
    {
        private static Dictionary<SS_Params, object> Hunt(ParamHunt hunt, params string[] words)
        {
            var input = new SmartSearchInput
            {
                Scrips = new List<Pelralix.TradeTiger.ScripDetail>(),
                Modules = new List<SearchModule> { new SearchModule { ModuleName = SS_Modules.GENERALSETTINGS } },
                Params = new Dictionary<SS_Params, object>()
            };
            var searchWords = words.Select((w, i) => new SearchWord { Word = w, WordNumber = i }).ToList();
            return hunt.SearchParams(null, searchWords, ref input).Params;
        }

        [Fact]
        public void TypedWordsGiveTheSettingsModuleItsScreen()
        {
            var settings = new SSSettings();

            Assert.Equal(SS_Setting.CHART, Hunt(settings, "Chart Settings")[SS_Params.UserSetting]);
            Assert.Equal(SS_Setting.GENERAL, Hunt(settings, "themes")[SS_Params.UserSetting]);
            Assert.Empty(Hunt(settings, "nothing here"));
        }

        [Fact]
        public void TheLastMatchingWordChoosesTheSetting()
        {
            Assert.Equal(SS_Setting.CHARTPIVOTLEVELS, Hunt(new SSSettings(), "theme", "chart pivots")[SS_Params.UserSetting]);
        }

        // The market watch settings phrase opens the market watch settings, however its letters are cased.
        [Fact]
        public void TheMarketWatchSettingsPhraseOpensTheMarketWatchSettings()
        {
            var settings = new SSSettings();

            Assert.True(settings.IsExixtsInModule(new List<SearchWord> { new SearchWord { Word = "mw settings" } }));
            Assert.Equal(SS_Setting.MARKETWATCH, Hunt(settings, "Mw settings")[SS_Params.UserSetting]);
            Assert.Equal(SS_Setting.MARKETWATCH, Hunt(settings, "mw-column filter")[SS_Params.UserSetting]);
        }

        [Fact]
        public void AFailingWordKeepsWhatWasFoundBeforeIt()
        {
            Assert.Equal(SS_Setting.GENERAL, Hunt(new SSSettings(), "theme", null, "chart settings")[SS_Params.UserSetting]);
        }

        [Fact]
        public void OneClickFilterKnowsItsConditionNames()
        {
            var filter = new SSOneClickFilter();

            Assert.True(filter.IsExixtsInModule(new List<SearchWord> { new SearchWord { Word = "show" }, new SearchWord { Word = " best20 " } }));
            Assert.False(filter.IsExixtsInModule(new List<SearchWord> { new SearchWord { Word = "best 20" } }));
        }

        [Fact]
        public void ModulesAcceptTheirParentGroupOnly()
        {
            Assert.True(SSUtility.IsValidModule(SS_Modules.SCRIP, SS_Modules.MARKETDEPTH));
            Assert.False(SSUtility.IsValidModule(SS_Modules.SCRIP, SS_Modules.CHART));
            Assert.False(SSUtility.IsValidModule(SS_Modules.INDICATOR, SS_Modules.INDICATOR));
            Assert.False(SSUtility.IsValidModule(SS_Modules.LAYOUT, SS_Modules.LAYOUT));
            Assert.True(SSUtility.IsDefaultModule(SS_Modules.MARKETDEPTH));
            Assert.False(SSUtility.IsDefaultModule(SS_Modules.NEWS));
        }

        [Fact]
        public void ReportFiltersTranslateTheTypedWords()
        {
            Assert.Equal("F", SSUtility.GetReportFilterParameter(SS_Params.OrderStatus, " Full Matched "));
            Assert.Equal("P", SSUtility.GetReportFilterParameter(SS_Params.OrderStatus, "whatever"));
            Assert.Equal("Custom", SSUtility.GetReportFilterParameter(SS_Params.OrderType, "Custom"));
            Assert.Equal("SPREAD", SSUtility.GetReportFilterParameter(SS_Params.OrderType, "Advance", Constants.SegmentType.Derivatives));
            Assert.Equal(string.Empty, SSUtility.GetReportFilterParameter(SS_Params.OrderType, "Custom", Constants.SegmentType.Derivatives));
            Assert.Equal("P", SSUtility.GetReportFilterParameter(SS_Params.OrderStatus, null));
        }

        [Fact]
        public void FlagsAreYesOrOneAndNothingElse()
        {
            Assert.True(SSUtility.GetBoolean(" Y "));
            Assert.True(SSUtility.GetBoolean("1"));
            Assert.False(SSUtility.GetBoolean("y"));
            Assert.False(SSUtility.GetBoolean(null));
        }

        [Fact]
        public void KeywordsMatchIgnoringCaseAndSpacesAndNullsNever()
        {
            var comparer = new SeacrhComparer();
            var keyword = new SearchKeyWord { Keyword = "Buy ", AliasName = "b", Params = new List<CommandDetails> { new CommandDetails() } };

            Assert.True(comparer.Equals(keyword, new SearchKeyWord { Keyword = " BUY" }));
            Assert.Equal(comparer.GetHashCode(keyword), comparer.GetHashCode(new SearchKeyWord { Keyword = "buy" }));
            Assert.False(comparer.Equals(null, null));
            Assert.Equal(3, keyword.ToString().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None).Length - 1);
        }
    

        private static CashScripMaster Cash(string symbol, string code, string company)
        {
            return new CashScripMaster { Symbol = symbol, ScripCode = code, ScripName = symbol, CompanyName = company };
        }

        private static SmartSearchInput Typed(string text)
        {
            return new SmartSearchInput { RawText = text, Scrips = new List<Pelralix.TradeTiger.ScripDetail>(), Modules = new List<SearchModule>() };
        }

        // Runs the typed text through the search window's market region with a small scrip master, then empties it again.
        private static List<SS_ScripModel> Search(string text, bool isMore, params CashScripMaster[] bse)
        {
            var nse = new[] { Cash("SSRELIANCE", "SS2885", "SSRELIANCE INDUSTRIES"), Cash("SSRELINFRA", "SS553", "SSRELIANCE INFRASTRUCTURE"),
                Cash("SSINFY", "SS1594", "SSINFOSYS"), Cash("SSRELAXO", "SS10447", "SSRELAXO FOOTWEARS"), Cash("SSRELIGARE", "SS2705", "SSRELIGARE ENTERPRISES"),
                Cash("SSRELCAP", "SS2866", "SSRELIANCE CAPITAL") };
            foreach (var scrip in nse) MarketData.NCScripmaster[scrip.ScripCode] = scrip;
            foreach (var scrip in bse) MarketData.BCScripmaster[scrip.ScripCode] = scrip;
            try
            {
                var module = (ScripSearchModule)new MarketSearchRegion("Scrip Locator").Modules[0];
                module.UpdateResult(Typed(text), isMore);
                return module.Result.Cast<SS_ScripModel>().ToList();
            }
            finally
            {
                foreach (var scrip in nse) MarketData.NCScripmaster.Remove(scrip.ScripCode);
                foreach (var scrip in bse) MarketData.BCScripmaster.Remove(scrip.ScripCode);
            }
        }

        // The job: a scrip typed in the search lists the scrips of the scrip master it names, its symbol first, then the
        // company names that begin with it; a scrip of both exchanges is one row with both codes.
        [Fact]
        public void ATypedScripFindsTheMatchingScripsOfTheScripMaster()
        {
            var rows = Search("ssreliance", false, Cash("SSRELIANCE", "SS500325", "SSRELIANCE INDUSTRIES"));

            Assert.Equal(new[] { "SSRELIANCE", "SSRELINFRA", "SSRELCAP" }, rows.Select(r => r.ScripName));
            Assert.Equal("SS2885", rows[0].NCScripCode);
            Assert.Equal("SS500325", rows[0].BCScripcode);
            Assert.Equal("SSRELIANCE CAPITAL", rows[2].CompanyName);
        }

        // Four rows unless more is asked for; a blank text lists nothing.
        [Fact]
        public void TheSearchListsFourScripsUnlessMoreIsAsked()
        {
            Assert.Equal(4, Search("SSREL", false).Count);
            Assert.Equal(5, Search("SSREL", true).Count);
            Assert.Empty(Search("  ", false));
        }

        // A text that no symbol or name holds whole finds the company names that begin with its first three letters and
        // hold the rest after them: "SSRR" finds SSRELIANCE INDUSTRIES (an R in INDUSTRIES), not SSRELIANCE CAPITAL, whose
        // only R stands in those first three letters.
        [Fact]
        public void TheLettersAfterTheFirstThreeAreSoughtAfterThemInTheName()
        {
            var names = Search("ssrr", true).Select(r => r.ScripName).ToList();

            Assert.Contains("SSRELIANCE", names);
            Assert.DoesNotContain("SSRELCAP", names);
        }

        // The window's buttons search the last text again with other columns; a module that never searched lists nothing.
        [Fact]
        public void PerformSearchRepeatsTheLastSearchWithTheColumnsAsked()
        {
            var module = new ScripSearchModule();
            SSUtility.PerformSearch(module, SS_ColumnType.ATM);
            Assert.Empty(module.Result);
            Assert.Equal(SS_ColumnType.ATM, module.VisibleColumns);
        }
}
}
