/*
 * Holds demand-zone drawing settings as a UAT.UATHeader record whose constructor fixes TranCode.
 * ToString writes the opacity, extension, price-snapping, line-style and tool-replication values
 * as ten columns, each ending in the delimiter. Exchange, ScripName and Name are kept on the
 * object but are not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingDemandZone : UAT.UATHeader
    {
        /// <summary>
        /// Exchange 
        /// </summary>
        public string Exchange;

        /// <summary>
        /// ScripName
        /// </summary>
        public string ScripName;

        public string Name;

        public float opacity;

        public bool IsRightExtesion;

        public bool IsLeftExtension;

        public bool Snap2Price;

        public DashStyle Style;

        public float Thickness;

        public bool IsToolReplicate;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public string SettingType;

        public UATGraphsettingDemandZone()
            : base()
        {
            this.TranCode = 10836;
        }

        /// <summary>
        /// The To_ string.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
           
            // opacity is a float written in the current culture's number format, so 0.25 can
            // appear as 0,25 under a culture that uses a decimal comma.
            sb.Append(this.opacity).Append(Constants.PipeDelimiter);

            // Booleans are written as True or False. IsRightExtesion comes before IsLeftExtension,
            // so the right-extension flag is the second column.
            sb.Append(this.IsRightExtesion).Append(Constants.PipeDelimiter);

            sb.Append(this.IsLeftExtension).Append(Constants.PipeDelimiter);

            sb.Append(this.Snap2Price).Append(Constants.PipeDelimiter);
            sb.Append(this.Style).Append(Constants.PipeDelimiter);
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);

            // ToolReplicationType is written exactly as stored. When it is null it leaves an empty
            // column between the replication flag and the intervals column.
            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter);

            sb.Append(SpecificIntervalsReplication).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
