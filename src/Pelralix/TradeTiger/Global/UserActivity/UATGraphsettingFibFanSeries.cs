/*
 * Records the settings of a Fibonacci fan tool, with the constructor fixing the transaction code
 * to 11830. Its fields and its eleven-value pipe-terminated ToString match the arc series class
 * field for field.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingFibFanSeries : UATHeader
    {
        #region Fields

        /// <summary>
        /// These three identify the chart and the tool instance but are skipped by ToString.
        /// </summary>
        public string Exchange;
        public string ScripName;
        public string Name;

        public List<float> RetacementFibSeries;
        public bool ShowPercent;
        public bool ShowPrice;
        public bool Snap2Price;
        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;

        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;
        
        #endregion Fields

        #region Constructor

        public UATGraphsettingFibFanSeries()
            : base()
        {
            this.TranCode = 11830;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Each value is followed by a pipe, so a null ToolReplicationType leaves two adjacent
            // pipes and later values keep their positions. Lists are written through their
            // ToString.
            SB.Append(RetacementFibSeries).Append("|").Append(ShowPercent).Append("|")
               .Append(ShowPrice).Append("|").Append(Snap2Price).Append("|").Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
