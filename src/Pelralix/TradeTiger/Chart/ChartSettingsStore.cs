using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart's saved settings (advanced options, delivery masters, open-interest lines): each record is
    /// written with the program's configuration serializer to a file of the session's charts folder named by
    /// its key, data type and study type.
    /// </summary>
    public class ChartSettingsStore
    {
        /// <summary>Saves the advanced options of one exchange id.</summary>
        public void SaveGraphData(string key, Constants.GraphDataType dataType, Constants.StudyType studyType, Dictionary<string, string> values)
        {
            this.Save(key, dataType, studyType, values);
        }

        /// <summary>Saves the delivery-percentage master list.</summary>
        public void SaveGraphSettingsMaster(string key, Constants.GraphDataType dataType, Constants.StudyType studyType, List<DeliveryPercentageGraphMaster> masters)
        {
            this.Save(key, dataType, studyType, masters);
        }

        /// <summary>
        /// The chart data kept for a key (the chart save's additional tick-and-bar series): the saved settings keep
        /// no bars, so the buffer for the key is empty.
        /// </summary>
        public Data.ChartBuffer GetGraphData(object sender, GraphKey key)
        {
            return new Data.ChartBuffer(key);
        }

        /// <summary>Writes one record to its file, replacing an earlier one of the same key.</summary>
        public void Save(string key, Constants.GraphDataType dataType, Constants.StudyType studyType, object value)
        {
            Directory.CreateDirectory(FoldersPath.Reference.ChartsFolder);
            using (Stream theStream = new FileStream(FoldersPath.Reference.ChartsFolder + key + "_" + dataType + "_" + studyType, FileMode.Create, FileAccess.Write))
            {
                Constants.CONFIGURATION_SERIALIZER.Serialize(theStream, value);
                theStream.Close();
            }
        }
    }
}
