namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    /// <summary>
    /// Activity record for symbol-tool settings, tagged with transaction code 10831. Only the
    /// replication fields and SettingType are logged.
    /// </summary>
    [DataContract]
    public class UATGraphsettingSymbol : UAT.UATHeader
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

        public bool IsToolReplicate;

        public string ToolReplicationType;

        public List<string> SpecificIntervalsReplication;

        public string SettingType;

        public UATGraphsettingSymbol()
            : base()
        {
            this.TranCode = 10831;
        }

        /// <summary>
        /// The To_ string.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string ToString()
        {
            // The line holds four pipe-terminated columns: replicate flag, replication type,
            // specific intervals, and setting type.
            StringBuilder sb = new StringBuilder();            

            sb.Append(this.IsToolReplicate).Append(Constants.PipeDelimiter);

            sb.Append(this.ToolReplicationType).Append(Constants.PipeDelimiter);

            // The list's entries are joined with commas; a null list leaves an
            // empty column.
            sb.Append(SpecificIntervalsReplication == null ? null : string.Join(",", SpecificIntervalsReplication)).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);
            return sb.ToString();
        }
    }
}
