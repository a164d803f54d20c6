/*
 * Records the settings of a measure tool, with the constructor fixing the transaction code to
 * 11832. ToString writes eight fields, Snap2Price through SettingType, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingMeasureTool : UATHeader
    {
        #region Fields

        /// <summary>
        /// Exchange, ScripName and Name identify the tool for callers but are left out of ToString.
        /// </summary>
        public string Exchange;
        public string ScripName;
        public string Name;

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

        public UATGraphsettingMeasureTool()
            : base()
        {
            this.TranCode = 11832;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Snap2Price leads the string, so it sits one position ahead of the layout written by
            // the horizontal, vertical and rectangle classes. A null list or string writes nothing
            // but keeps its pipe.
            SB.Append(Snap2Price).Append("|").Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|").Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
