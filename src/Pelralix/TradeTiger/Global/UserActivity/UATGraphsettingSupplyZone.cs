/*
 * Holds supply-zone drawing settings as a UAT.UATHeader record with its own TranCode. ToString
 * writes the opacity, extension, snapping, line-style and tool-replication values as ten columns,
 * each ending in the delimiter. IntervalsReplication, IsTRApplyToAlreadyDrawn, Exchange, ScripName
 * and Name are held on the object but not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingSupplyZone : UAT.UATHeader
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

        public List<string> IntervalsReplication;

        public bool IsTRApplyToAlreadyDrawn;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public string SettingType;

        public UATGraphsettingSupplyZone()
            : base()
        {
            this.TranCode = 10837;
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
          
            // opacity is the first column, written in the current culture's float format, so 0.25
            // can read 0,25 under a culture that uses a decimal comma.
            sb.Append(this.opacity).Append(Constants.PipeDelimiter);

            sb.Append(this.IsRightExtesion).Append(Constants.PipeDelimiter);

            sb.Append(this.IsLeftExtension).Append(Constants.PipeDelimiter);

            // Snap2Price is followed by the Style name and the Thickness float. This column order
            // matches the demand-zone record's ToString, so both records produce the same
            // ten-column layout.
            sb.Append(this.Snap2Price).Append(Constants.PipeDelimiter);
            sb.Append(this.Style).Append(Constants.PipeDelimiter);
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);

            // A null ToolReplicationType writes only its delimiter, so it leaves an empty eighth
            // column.
            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter);

            sb.Append(SpecificIntervalsReplication).Append(Constants.PipeDelimiter);

            // SettingType is the last column, and the string ends with its delimiter.
            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
