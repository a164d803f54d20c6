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

        [Fact]
        public void KeysWithCapitalsAreOnlyFoundAsTyped()
        {
            var settings = new SSSettings();
            var typed = new List<SearchWord> { new SearchWord { Word = "Mw settings" } };

            Assert.True(settings.IsExixtsInModule(typed));
            Assert.False(settings.IsExixtsInModule(new List<SearchWord> { new SearchWord { Word = "mw settings" } }));
            Assert.Empty(Hunt(settings, "Mw settings"));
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
    }
}
