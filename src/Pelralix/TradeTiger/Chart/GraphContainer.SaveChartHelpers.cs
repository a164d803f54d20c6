using System;
using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// Saves the chart's open-interest lines under their key, data type and study type in the program's
        /// chart settings store (App.DbAppData), as the chart's other saved settings are kept.
        /// </summary>
        public void SaveOIValues(string key, Constants.GraphDataType dataType, Constants.StudyType studyType, Dictionary<string, List<TotalOIData>> values)
        {
            App.DbAppData.Save(key, dataType, studyType, values);
        }

        /// <summary>
        /// Writes the drawing tools of the chart (its tool holder) into the chosen chart file with the
        /// program's configuration serializer.
        /// </summary>
        public void SaveChartDrawings(GraphContainer container, string fileName)
        {
            using (MemoryStream theStream = new MemoryStream())
            {
                Constants.CONFIGURATION_SERIALIZER.Serialize(theStream, new List<ITool>(container.oToolHolder));
                File.WriteAllBytes(fileName, theStream.ToArray());
            }
        }

        /// <summary>
        /// Records the chart's custom settings file (save or load) with the program's UAT logger, under the
        /// save/load chart transaction code 10809.
        /// </summary>
        public void HandleUATFile(GraphContainer container, bool isLoad)
        {
            Global.UAT.UATFile info = new Global.UAT.UATFile();
            info.TranCode = 10809;
            Global.UAT.UATLogger.Log(info);
        }

        private static partial class ChartHelper
        {
            /// <summary>
            /// The number of charts of the exchange already saved in the session's charts folder (the save
            /// dialog names each chart file by its exchange first); the date range does not narrow it.
            /// </summary>
            public static int GetGraphCounter(long startDate, long endDate, string exchange)
            {
                DirectoryInfo chartDi = new DirectoryInfo(FoldersPath.Reference.ChartsFolder);
                return chartDi.Exists ? chartDi.GetFiles(exchange + "*" + MiscConstants.SUPPORT_EXT).Length : 0;
            }
        }
    }
}
