/*
 * Holds a stop-loss line's chart setting as a UAT.UATHeader record with a fixed TranCode. ToString
 * writes Style, Thickness and SettingType as three columns, each ending in the delimiter.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphSettingStopLoss : UAT.UATHeader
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
        
        public string SettingType;

        public UATGraphSettingStopLoss()
            : base()
        {
            this.TranCode = 10840;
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

            // Style writes the DashStyle member name, such as Solid, and not its numeric value.
            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            // A null SettingType adds nothing, but its delimiter is still written, so the string
            // keeps three columns and the last one is empty.
            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
