/*
 * Records the settings of a vertical line tool, with the constructor fixing the transaction code
 * to 10827. ToString writes seven fields, Style through SettingType, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingVerticalLine : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string Name;
        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;
        /// <summary>
        /// IntervalsReplication, like Exchange, ScripName and Name, is stored but not written by
        /// ToString.
        /// </summary>
        public List<string> IntervalsReplication;
        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;
        #endregion Fields

        #region Constructor

        public UATGraphsettingVerticalLine()
            : base()
        {
            this.TranCode = 10827;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Output uses the same seven-position layout as the horizontal line class, so the two
            // strings can only be told apart by the transaction code.
            SB.Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
