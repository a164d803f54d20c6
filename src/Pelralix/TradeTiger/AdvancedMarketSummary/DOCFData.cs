using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The saved state of one DOCF panel: its per-exchange settings and its result filters.
    /// Stored with BinaryFormatter, inside a DOCFTemplate or on its own.
    /// </summary>
    [Serializable]
    public class DOCFData
    {
        public ObservableCollection<DOCFSetting> oResult = new ObservableCollection<DOCFSetting>();

        public ResultFilterSettings oFilter = new ResultFilterSettings();

        public void SerializeObject(string fileName)
        {
            using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(stream, this);
            }
        }
    }
}
