/*
 * Holds an entry-line chart setting as a UAT.UATHeader record with a fixed TranCode. ToString
 * joins Style, Thickness, EntryType and SettingType, each ending in the delimiter. Exchange,
 * ScripName and Name are not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphSettingEntry : UAT.UATHeader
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

        public DashStyle Style;

        public float Thickness;
         
        public string EntryType;//:Stop/Limit

        public string SettingType;

        public UATGraphSettingEntry()
            : base()
        {
            this.TranCode = 10838;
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

            // Style is a DashStyle enum, so its member name (for example Dash) is written rather
            // than its number. Thickness is then written in the current culture's float format, so
            // 1.5 can appear as 1,5 under a culture that uses a decimal comma.
            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.EntryType).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
