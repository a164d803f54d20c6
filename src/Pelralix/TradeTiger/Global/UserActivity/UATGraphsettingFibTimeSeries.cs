/*
 * Records the settings of a Fibonacci time tool. ToString writes nine fields, RetacementFibSeries
 * through SettingType, each followed by a pipe; there are no ShowPrice or Snap2Price values to
 * write.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingFibTimeSeries : UATHeader
    {
        #region Fields

        /// <summary>
        /// Exchange, ScripName and Name are kept on the object but are not written by ToString.
        /// </summary>
        public string Exchange;
        public string ScripName;
        public string Name;

        /// <summary>
        /// The series holds ints here, whereas the other Fibonacci setting classes hold floats.
        /// </summary>
        public List<int> RetacementFibSeries;
        public bool ShowPercent;
        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;

        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Sets code 11833, TTUserTracking's GraphSettingFibTime.
        /// </summary>
        public UATGraphsettingFibTimeSeries()
            : base()
        {
            this.TranCode = 11833;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Example: a null series, ShowPercent true, Style Dot, Thickness 1, no replication,
            // null type and list, ShowName false and SettingType "S" give
            // "|True|Dot|1|False|||False|S|".
            SB.Append(RetacementFibSeries).Append("|").Append(ShowPercent).Append("|")
             .Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
