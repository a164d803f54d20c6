/*
 * Holds tick-average-line display settings as a UAT.UATHeader record with a fixed TranCode.
 * ToString writes the visibility, label, value, the three RdTick flags, line-style and
 * setting-type values as nine columns, each ending in the delimiter. Exchange, ScripName and Name
 * are not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingTickAvgLine : UAT.UATHeader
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

        public bool IsShowPreviousCloseLine;

        public bool ShowLabel;

        public bool ShowValue;

        public bool RdTickLeft;

        public bool RdTickCenter;

        public bool RdTickRight;

        public DashStyle Style;

        public float Thickness;

        public string SettingType;

        public UATGraphsettingTickAvgLine()
            : base()
        {
            this.TranCode = 10835;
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
            // The first flag has the same name, IsShowPreviousCloseLine, as in the previous-close
            // record. The nine columns follow that record's order, with the RdTick flags in place
            // of the RdPrev flags.
            sb.Append(this.IsShowPreviousCloseLine).Append(Constants.PipeDelimiter);

            sb.Append(this.ShowLabel).Append(Constants.PipeDelimiter);

            sb.Append(this.ShowValue).Append(Constants.PipeDelimiter);

            // RdTickLeft, RdTickCenter and RdTickRight are each written on their own as True or
            // False, in left, center, right order.
            sb.Append(this.RdTickLeft).Append(Constants.PipeDelimiter);

            sb.Append(this.RdTickCenter).Append(Constants.PipeDelimiter);

            sb.Append(this.RdTickRight).Append(Constants.PipeDelimiter);

            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            // Thickness uses the current culture's float format, so 1.5 can appear as 1,5.
            // SettingType closes the string with a final delimiter.
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);
            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
