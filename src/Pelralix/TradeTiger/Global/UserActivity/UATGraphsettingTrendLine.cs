/*
 * Records the settings of a trend line tool, with the constructor fixing the transaction code to
 * 10828. ToString writes nine fields, starting with the right and left extension flags and ending
 * with SettingType, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingTrendLine : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string Name;

        public bool IsRightExtesion;
        public bool IsLeftExtension;
        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;
        /// <summary>
        /// IntervalsReplication and IsTRApplyToAlreadyDrawn are held but not written by ToString;
        /// only SpecificIntervalsReplication appears there.
        /// </summary>
        public List<string> IntervalsReplication;
        public bool IsTRApplyToAlreadyDrawn;
        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;
        #endregion Fields

        #region Constructor

        public UATGraphsettingTrendLine()
            : base()
        {
            this.TranCode = 10828;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Example: right extension on, left off, Style Dash, Thickness 1.5 in a culture using
            // a dot, no replication, null type and list, ShowName true and SettingType "S" give
            // "True|False|Dash|1.5|False|||True|S|".
            SB.Append(IsRightExtesion).Append("|").Append(IsLeftExtension).Append("|")
                .Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }
}
