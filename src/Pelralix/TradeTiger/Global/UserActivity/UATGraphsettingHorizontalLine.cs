/*
 * Records the settings of a horizontal line tool, with the constructor fixing the transaction code
 * to 10826. ToString writes seven fields, Style through SettingType, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingHorizontalLine : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string Name;

        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;
        /// <summary>
        /// IsTRApplyToAlreadyDrawn is held but, like Exchange, ScripName and Name, it is not
        /// written by ToString.
        /// </summary>
        public bool IsTRApplyToAlreadyDrawn;
        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;

        #endregion Fields

        #region Constructor

        public UATGraphsettingHorizontalLine()
            : base()
        {
            this.TranCode = 10826;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Example: Style Solid, Thickness 2, IsToolReplicate false, a null type and list,
            // ShowName true and SettingType "S" give "Solid|2|False|||True|S|".
            SB.Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
