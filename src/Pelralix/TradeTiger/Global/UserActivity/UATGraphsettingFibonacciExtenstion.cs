/*
 * Records the settings of a Fibonacci extension tool, with the constructor fixing the transaction
 * code to 10825. ToString writes eleven fields, from the series through SettingType, each followed
 * by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATGraphsettingFibonacciExtenstion : UATHeader
    {
        #region Fields

        /// <summary>
        /// Exchange, ScripName and Name are held but are not included in ToString.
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

        public UATGraphsettingFibonacciExtenstion()
            : base()
        {
            this.TranCode = 10825;
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Style writes its DashStyle name and Thickness uses current-culture formatting. The
            // lists write their own ToString result, and null strings write nothing before their
            // pipe.
            SB.Append(RetacementFibSeries).Append("|").Append(ShowPercent).Append("|")
               .Append(ShowPrice).Append("|").Append(Snap2Price).Append("|").Append(Style).Append("|").Append(Thickness).Append("|")
               .Append(IsToolReplicate).Append("|").Append(ToolReplicationType).Append("|")
               .Append(SpecificIntervalsReplication).Append("|").Append(ShowName).Append("|")
               .Append(SettingType).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
