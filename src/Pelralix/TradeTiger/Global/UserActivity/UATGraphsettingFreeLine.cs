/*
 * Holds free-line drawing settings as a UAT.UATHeader record with a fixed TranCode. ToString
 * writes the extension, line-style, tool-replication and name-display values as nine columns, each
 * ending in the delimiter. IntervalsReplication and IsTRApplyToAlreadyDrawn are held on the object
 * but not written, and neither are Exchange, ScripName and Name.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingFreeLine : UAT.UATHeader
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

        public bool IsRightExtesion;

        public bool IsLeftExtension;

        public DashStyle Style;

        public float Thickness;

        public bool IsToolReplicate;

        public List<string> IntervalsReplication;

        public bool IsTRApplyToAlreadyDrawn;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public bool ShowName;

        public string SettingType;

        public UATGraphsettingFreeLine()
            : base()
        {
            this.TranCode = 10829;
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
            // No opacity column leads this string, unlike the zone settings, so the first column
            // is the right-extension flag, written as True or False.
            sb.Append(this.IsRightExtesion).Append(Constants.PipeDelimiter);

            sb.Append(this.IsLeftExtension).Append(Constants.PipeDelimiter);

            sb.Append(this.Style).Append(Constants.PipeDelimiter);
            // Style gives its DashStyle member name and Thickness uses the current culture's float
            // format. For example, Dash with 1.5 writes Dash and 1.5, each followed by the
            // delimiter.
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);

            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter); 

            sb.Append(SpecificIntervalsReplication).Append(Constants.PipeDelimiter);
         
            // ShowName is written after the replication columns, as the second-to-last column just
            // before SettingType.
            sb.Append(this.ShowName).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);
          

            return sb.ToString();
        }
    }
}
