using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ScripDetails = FeedStructures.ScripDetails;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Feed link of the NSE derivatives segment (FeedServerExchanges.NFExchange). Its scrip master is parsed as NCExchange
    /// and RNExchange parse theirs (the feed's batches held until the one that completes the total, then listed at once,
    /// saved and reported) and kept in its own file as NCExchange keeps the cash one. The feed's other master layouts
    /// (ParseScripMasterDataNew, ParseScripMasterDataNewByte) are not read for it, as GEExchange reads none.
    /// </summary>
    public partial class NFExchange : FeedExchange
    {
        private int errorCount;
        private string serializeFilePath = Tools.FoldersPath.Reference.ApplicationPath + "\\SearchScripMasterFO";
        private Dictionary<string, DerScripMaster> Temp_DicScripMaster = new Dictionary<string, DerScripMaster>();

        public override void ThreadProcessReserved() { }

        /// <summary>
        /// A batch of the derivatives scrip master as the feed sends it: field 8 the download's total, field 9 this batch's
        /// count, then pairs of the contract code and its space-separated record (DerScripMaster's fields, then the
        /// action: 0 adds the contract, 3 removes it). The batch counts toward the total before it is parsed, so a record
        /// that fails still counts. Added contracts wait until the total is reached; then they are listed in
        /// DicScripMaster and, by their name (TradingSymbol), in ReverseScripMaster, as NCExchange lists its symbols; the
        /// master is saved and OnMasterCompleted raised.
        /// </summary>
        public override void ParseScripMasterData(string[] data)
        {
            try
            {
                int count = int.Parse(data[9]);
                int totalCount = int.Parse(data[8]);
                ScripMasterCompletedCount += count;
                for (int i = 10; i < 10 + count * 2; i += 2)
                {
                    try
                    {
                        string[] parameter = data[i + 1].Split(' ');
                        if (parameter[parameter.Length - 1] == "0")
                        {
                            lock (Temp_DicScripMaster)
                                Temp_DicScripMaster[data[i]] = new DerScripMaster(ExchangeName, data[i], parameter);
                        }
                        else if (parameter[parameter.Length - 1] == "3")
                        {
                            lock (DicScripMaster)
                                DicScripMaster.Remove(data[i]);
                        }
                        else
                            errorCount++;
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        RaiseOnLogger(ex.StackTrace + ex.Message);
                    }
                }
                if (totalCount != ScripMasterCompletedCount)
                {
                    RaiseOnMasterProgress((ScripMasterCompletedCount * 100 / Math.Max(totalCount, 1)).ToString());
                    return;
                }
                ScripMasterCompletedCount = 0;
                lock (DicScripMaster)
                {
                    foreach (KeyValuePair<string, DerScripMaster> item in Temp_DicScripMaster)
                    {
                        DicScripMaster[item.Key] = item.Value;
                        ReverseScripMaster[item.Value.TradingSymbol] = item.Key;
                    }
                }
                Temp_DicScripMaster.Clear();
                MasterDownloadStatus = Constants.ScripMasterStatus.Downloaded;
                SerializeScripMasterData(serializeFilePath);
                RaiseOnMasterCompleted('S', DicScripMaster.Count, errorCount.ToString());
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.StackTrace + ex.Message);
            }
        }

        /// <summary>Writes the scrip master, with the exchange and its version, to the file given.</summary>
        public override void SerializeScripMasterData(string fileName)
        {
            try
            {
                ScripMasterSerialize scripMasterSerialize = new ScripMasterSerialize(DicScripMaster);
                scripMasterSerialize.Exchange = ExchangeName;
                scripMasterSerialize.LocalVersion = Version;
                scripMasterSerialize.ServerVersion = Version;
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    new BinaryFormatter().Serialize(stream, scripMasterSerialize);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the saved scrip master back (the argument is not read: the file is the exchange's own) and lists it, its
        /// contracts given the exchange again (ScripMaster does not save it); null when there is no file or it does not
        /// read, and the caller has to download the master.
        /// </summary>
        public override ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                if (!File.Exists(serializeFilePath))
                    return null;
                using (FileStream stream = new FileStream(serializeFilePath, FileMode.Open, FileAccess.Read))
                {
                    ScripMasterSerialize scripMasterSerialize = (ScripMasterSerialize)new BinaryFormatter().Deserialize(stream);
                    DicScripMaster = (Dictionary<string, DerScripMaster>)scripMasterSerialize.DicMasterColleciton;
                    foreach (KeyValuePair<string, DerScripMaster> item in DicScripMaster)
                    {
                        item.Value.Exchange = ExchangeName;
                        ReverseScripMaster[item.Value.TradingSymbol] = item.Key;
                    }
                    return scripMasterSerialize;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(ex.ToString());
                return null;
            }
        }

        public override void ParseScripMasterDataNew(string[] data) { }

        public override void ParseScripMasterDataNewByte(ScripDetails scripDetail) { }
    }
}
