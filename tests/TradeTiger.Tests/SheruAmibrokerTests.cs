using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.SheruAmibroker;
using Xunit;

namespace TradeTiger.Tests
{
    public class SheruAmibrokerTests
    {
        // The pair strategy line of the AmiBroker strategy log: every field between separators, the name before the scrips.
        [Fact]
        public void StrategyLineHoldsTheFieldsInOrderBetweenSeparators()
        {
            var details = new CAmiStrategyDetails { StgyId = 7, Token1 = 101, Token2 = 102, StgyName = "Pair", ScripName1 = "NIFTY", ScripName2 = "BANKNIFTY", OrderType = "L", isActive = true };

            string[] fields = details.ToString().Split(new[] { CAmiStrategyDetails.sep }, StringSplitOptions.None);

            Assert.Equal(new[] { "", "7", "101", "102", "Pair", "NIFTY", "BANKNIFTY", "L" }, fields.Take(8));
            Assert.Equal(29, fields.Length);
            Assert.Equal("True", fields[25]);
            Assert.Equal("", fields.Last());
        }
        // A signal AmiBroker sends for a strategy is kept in the strategy's history file and read back into its list.
        [Fact]
        public void ASignalIsKeptInItsStrategysHistoryAndReadBack()
        {
            var holder = CAmiStgyHolder.Reference;
            var signal = new SignalRequest { SignalID = 31, StgyMasterId = 907, CID = 12, BS = "B", Qty = 75, Price = 101.5m, TimeStampHis = "09:15:03", ExecutionType = "L", Timeframe = "1", ScripName = "NIFTY" };
            string file = Pelralix.TradeTiger.Tools.FoldersPath.Reference.SheruAmiStgyMasterFolderPath + "\\SignalHistory907.xml", read = file.Replace('\\', '/');
            holder.DeleteSignalsXMLRecord(0, 907, "new");
            holder.AddUpdateAmiSignalsInXML(signal);
            Assert.True(File.Exists(file));
            // The file name is written with '\\': under Mono the XML reader takes it as a URI with '/', the writer as one name.
            if (read != file) { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(read))); File.WriteAllText(read, File.ReadAllText(file)); }
            CAmiStgyHolder.dicStgyIDvSignalHistory[907] = new BindingList<SignalRequest>();
            try
            {
                holder.LoadAmiBrokerSignalsFromXML();
                SignalRequest kept = CAmiStgyHolder.dicStgyIDvSignalHistory[907].Single();
                Assert.Equal(new object[] { 31, 907L, 12, "B", 75, 101.5m, "09:15:03", "L", "1", "NIFTY" },
                    new object[] { kept.SignalID, kept.StgyMasterId, kept.CID, kept.BS, kept.Qty, kept.Price, kept.TimeStampHis, kept.ExecutionType, kept.Timeframe, kept.ScripName });
                // A new strategy run drops the whole history file.
                holder.DeleteSignalsXMLRecord(0, 907, "new");
                Assert.False(File.Exists(file));
            }
            finally
            {
                CAmiStgyHolder.dicStgyIDvSignalHistory.Remove(907);
                if (read != file) File.Delete(read);
            }
        }
    }
}
