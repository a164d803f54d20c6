/*
 * Holds pitchfork drawing settings as a UAT.UATHeader record whose constructor fixes TranCode.
 * ToString writes the line-extension, level, opacity, snapping, background, replication and
 * name-display values as ten columns, each ending in the delimiter. IntervalsReplication,
 * IsTRApplyToAlreadyDrawn, Exchange, ScripName and Name are held on the object but not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;

    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingPitchFork : UAT.UATHeader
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

        public bool ISPFLineExtended;

        public List<PFLevelData> LstPFLevelData;

        public float PFOpacity;

        public bool SnapToPrice;

        public bool IsSelectedPFLevelBackgroundVisible;
       
        public bool IsToolReplicate;

        public List<string> IntervalsReplication;

        public bool IsTRApplyToAlreadyDrawn;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public bool ShowName;

        public string SettingType;

        public UATGraphsettingPitchFork()
            : base()
        {
            this.TranCode = 10858;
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
            // ISPFLineExtended is the first column, written as True or False.
            sb.Append(this.ISPFLineExtended).Append(Constants.PipeDelimiter);
            sb.Append(this.LstPFLevelData).Append(Constants.PipeDelimiter);
            // PFOpacity is a float in the current culture's format, so 0.4 can appear as 0,4 where
            // the decimal separator is a comma.
            sb.Append(this.PFOpacity).Append(Constants.PipeDelimiter);
            sb.Append(this.SnapToPrice).Append(Constants.PipeDelimiter);
            // IsSelectedPFLevelBackgroundVisible is the fifth column, written after the
            // SnapToPrice flag.
            sb.Append(this.IsSelectedPFLevelBackgroundVisible).Append(Constants.PipeDelimiter);

            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);

            // A null ToolReplicationType adds nothing but keeps its delimiter, so the column count
            // stays at ten.
            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter);

            sb.Append(SpecificIntervalsReplication).Append(Constants.PipeDelimiter);

            // ShowName and then SettingType are the last two columns.
            sb.Append(this.ShowName).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);


            return sb.ToString();
        }
    }
}
