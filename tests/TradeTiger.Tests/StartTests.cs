using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Login;
using Xunit;

namespace TradeTiger.Tests
{
    public class StartTests
    {
        // App reads its switches and the verbose line count from the registry at start.
        [Fact]
        public void StartSettingsAreReadFromTheRegistryAsAppReadsThem()
        {
            RegDB.KeyPath = @"Software\Pelralix\TradeTigerTests" + Guid.NewGuid().ToString("N");
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegDB.KeyPath))
                {
                    key.SetValue("IsTradeLogWriteinFiles", "1");
                    key.SetValue("IsSnapColorDisabled", "0");
                    key.SetValue("VerboseLogLineCount", "40");
                }
                bool writeTradeLog = false, snapColorDisabled = true;
                int verboseLineCount = 25;
                Assert.True(RegDB.getRegInt3(RegDB.getRegString("IsTradeLogWriteinFiles"), ref writeTradeLog));
                Assert.True(RegDB.getRegInt3(RegDB.getRegString("IsSnapColorDisabled"), ref snapColorDisabled));
                Assert.True(RegDB.getRegInt2(RegDB.getRegString("VerboseLogLineCount"), ref verboseLineCount));
                Assert.True(writeTradeLog);
                Assert.False(snapColorDisabled);
                Assert.Equal(40, verboseLineCount);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(RegDB.KeyPath, false);
            }
        }

        // A setting that is missing or no number leaves the default in place.
        [Fact]
        public void MissingOrBadSettingKeepsTheDefault()
        {
            RegDB.KeyPath = @"Software\Pelralix\TradeTigerTests" + Guid.NewGuid().ToString("N");
            bool serverDateTime = true;
            int lineCount = 25;
            Assert.Null(RegDB.getRegString("IsServerDateTime"));
            Assert.False(RegDB.getRegInt3(RegDB.getRegString("IsServerDateTime"), ref serverDateTime));
            Assert.False(RegDB.getRegInt2("many", ref lineCount));
            Assert.True(serverDateTime);
            Assert.Equal(25, lineCount);
        }

        // The sign-in request as the log-in window builds it: the header first, then the fields set; the client code is the user's own.
        [Fact]
        public void SignInRequestCarriesTheHeaderThenTheFieldsSet()
        {
            var request = new LoginRequestNew
            {
                SessionManager = new OrderReportHeader { PasswordChangeFlag = ((int)Constants.TradeRequestTranCode.LoginNew).ToString() },
                UserID = "U123",
                LoginPassword = "secret",
                LocalIPAddress = ""
            };
            request.ClientCode = request.DefaultClientCode;

            Assert.Equal("PasswordChangeFlag=1015|UserID=U123|LoginPassword=secret|ClientCode=U123", request.ToString());
            Assert.Equal("UserID=U123", new LoginRequestNew { UserID = "U123" }.ToString());
        }

        // Each line goes to every log file opened; buffered lines reach the files when the log stops.
        [Fact]
        public void LogLinesReachEveryFileWhenTheLogStops()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ttlog" + Guid.NewGuid().ToString("N"));
            string startup = Path.Combine(folder, "Startup.log"), main = Path.Combine(folder, "Main.log");
            try
            {
                Pelralix.TradeTiger.Logger.Logger.AddFileStream(startup, 256);
                Pelralix.TradeTiger.Logger.Logger.AddFileStream(main, 256);
                Pelralix.TradeTiger.Logger.Logger.WriteToLogWarning("feed slow");
                Assert.False(File.Exists(main));
                Pelralix.TradeTiger.Logger.Logger.StopFileStream();
                Assert.Contains("Warning: feed slow", File.ReadAllText(startup));
                Assert.Contains("Warning: feed slow", File.ReadAllText(main));
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
