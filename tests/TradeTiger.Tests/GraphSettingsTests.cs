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

namespace TradeTiger.Tests
{
    using System.IO;
    using Pelralix.TradeTiger.Global;

    public class ChartSettingsFileTests
    {
        private static void UseFolder(string folder)
        {
            TTPath.ChartBasePath = folder;
            TTPath.UserId = "u1";
        }

        // The settings window's save writes the program's chart settings to the user's file; reading them back makes
        // them the settings the charts use again.
        [Fact]
        public void SavedChartSettingsAreReadBackAndApplied()
        {
            UseFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            GlobalChartSettings.SetChartSettingValues(new ChartSettings { AdjustMktHours = true, TemplatePath = "t.sct", PreOpenMerge = true });
            GlobalChartSettings.SerializeGraphData();
            GlobalChartSettings.SetChartSettingValues(new ChartSettings());

            ChartSettings read = GlobalChartSettings.DeSerializeGraphData();

            Assert.True(read.AdjustMktHours);
            Assert.True(read.PreOpenMerge);
            Assert.Equal("t.sct", read.TemplatePath);
            Assert.Same(read, ChartSettings.Current);
        }

        // A file left at the charts' folder is read and moved to the user's folder; a damaged file gives the defaults.
        [Fact]
        public void AnOldSettingsFileMovesToTheUsersFolderAndADamagedOneGivesDefaults()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            UseFolder(folder);
            GlobalChartSettings.SetChartSettingValues(new ChartSettings { IsDividerLineEnable = true });
            GlobalChartSettings.SerializeGraphData();
            File.Move(TTPath.CurrentSettingFilesPath() + @"\GraphSettings.sc", TTPath.ChartBasePath + @"\GraphSettings.sc");

            Assert.True(GlobalChartSettings.DeSerializeGraphData().IsDividerLineEnable);
            Assert.False(File.Exists(TTPath.ChartBasePath + @"\GraphSettings.sc"));
            Assert.True(File.Exists(TTPath.CurrentSettingFilesPath() + @"\GraphSettings.sc"));

            File.WriteAllText(TTPath.CurrentSettingFilesPath() + @"\GraphSettings.sc", "not settings");
            Assert.False(GlobalChartSettings.DeSerializeGraphData().IsDividerLineEnable);
        }

        // The feed server's log-on loads the chart settings before any chart or settings window is opened: with no file
        // yet the defaults become the program's and the charts' settings, and are written for the next start.
        [Fact]
        public void TheFeedLogOnLoadsTheChartSettingsAndWritesDefaultsWhenNoFileIsThere()
        {
            UseFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            GlobalChartSettings.chartSettingValues = null;

            GlobalChartSettings.chartSettingValues = Pelralix.TradeTiger.Tools.CommonTasks.LoadCurrentChartSetting();
            Pelralix.TradeTiger.Tools.CommonTasks.SaveChartSettings();

            Assert.NotNull(GlobalChartSettings.chartSettingValues);
            Assert.Same(GlobalChartSettings.chartSettingValues, ChartSettings.Current);
            Assert.True(File.Exists(TTPath.CurrentSettingFilesPath() + @"\GraphSettings.sc"));
        }
    }
}
