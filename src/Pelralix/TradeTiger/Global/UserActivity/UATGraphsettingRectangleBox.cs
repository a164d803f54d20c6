/*
 * Records the settings of a rectangle box tool, with the constructor fixing the transaction code
 * to 11835. ToString writes seven fields, Style through SettingType, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingRectangleBox : UATHeader
    {
        #region Fields

        /// <summary>
        /// Exchange, ScripName and Name are stored but are not included in ToString.
        /// </summary>
        public string Exchange;
        public string ScripName;
        public string Name;
        public DashStyle Style;
        public float Thickness;
        public bool IsToolReplicate;

        public string ToolReplicationType;
        public List<string> SpecificIntervalsReplication;
        public bool ShowName;
        public string SettingType;
        #endregion Fields

        #region Constructor

        public UATGraphsettingRectangleBox()
            : base()
        {
            this.TranCode = 11835;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // The output has the same seven-position layout as the horizontal and vertical line
            // classes. Style writes its DashStyle name and Thickness uses the current culture.
            SB.Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }

}
