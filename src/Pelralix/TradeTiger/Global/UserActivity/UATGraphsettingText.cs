/*
 * Holds text-annotation settings as a UAT.UATHeader record whose constructor fixes TranCode.
 * ToString writes the font, tool-replication and setting-type values as eight columns, each ending
 * in the delimiter. TextValue is held on the object but not written, and neither are Exchange,
 * ScripName and Name.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;

    using System.Drawing.Drawing2D;
    using System.Drawing;

    [DataContract]
    public class UATGraphsettingText : UAT.UATHeader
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

        public string FontFamily;

        public float FontSize;
        
        public string TextValue;

        public FontStyle FontWeight; //bold italic ,regular, strikout,underline
       
        public bool IsToolReplicate;

        public List<string> IntervalsReplication;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public string SettingType;

        public UATGraphsettingText()
            : base()
        {
            this.TranCode = 10832;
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
            // FontFamily is a plain string here, written exactly as stored. FontSize follows in
            // the current culture's float format.
            sb.Append(this.FontFamily).Append(Constants.PipeDelimiter);
            sb.Append(this.FontSize).Append(Constants.PipeDelimiter);
            // FontStyle is a flags enum, so a combined value such as Bold with Italic is written
            // as "Bold, Italic", which puts a comma inside this column. A value with no flags set
            // is written as Regular.
            sb.Append(this.FontWeight).Append(Constants.PipeDelimiter);
           
            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);
            sb.Append(this.IntervalsReplication).Append(Constants.PipeDelimiter);

            // A null ToolReplicationType adds nothing but keeps its delimiter, so the column count
            // stays at eight.
            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter);

            sb.Append(SpecificIntervalsReplication).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);
            return sb.ToString();
        }
    }
}
