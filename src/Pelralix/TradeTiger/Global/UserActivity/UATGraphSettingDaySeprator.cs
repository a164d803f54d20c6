/*
 * Records a day-separator chart setting as a UAT.UATHeader with its own TranCode. ToString writes
 * five setting values, each followed by Constants.PipeDelimiter. Exchange, ScripName and Name are
 * not part of that output.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphSettingDaySeprator : UAT.UATHeader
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
        
        public bool IsDividerLineEnable;

        public string Style;

        public int Thickness;

        public decimal Opacity;

        public string SettingType;

        public UATGraphSettingDaySeprator()
            : base()
        {
            this.TranCode = 10842;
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

            sb.Append(this.IsDividerLineEnable).Append(Constants.PipeDelimiter);

            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            // Opacity is written before Thickness, the reverse of the order in which they are
            // declared, so whatever reads this string must follow the order of the appends. For
            // example, true, "Dotted", 0.5, 2 and "Line" give the columns True, Dotted, 0.5, 2 and
            // Line.
            sb.Append(this.Opacity).Append(Constants.PipeDelimiter);

            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();

        }
    }
}
