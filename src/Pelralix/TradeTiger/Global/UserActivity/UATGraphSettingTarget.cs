/*
 * Holds a target line's chart setting as a UAT.UATHeader record. Its TranCode differs from those
 * of the stop-loss and entry records, although it shares their Style, Thickness and SettingType
 * layout in ToString.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphSettingTarget : UAT.UATHeader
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

        public UATGraphSettingTarget()
            : base()
        {
            this.TranCode = 10839;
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

            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            // Thickness is a float written in the current culture's format. For example, Style
            // Dash, Thickness 2 and SettingType "S" give Dash, 2 and S, each followed by the
            // delimiter.
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
