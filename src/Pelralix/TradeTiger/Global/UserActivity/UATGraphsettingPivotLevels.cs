/*
 * Holds pivot-level display choices as a UAT.UATHeader record with a fixed TranCode. ToString
 * writes seven level flags followed by Style, Thickness and SettingType, giving ten columns that
 * each end in the delimiter. Exchange, ScripName and Name are not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;

    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingPivotLevels : UAT.UATHeader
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

        public bool IsResistance3;

        public bool IsResistance2;

        public bool IsResistance1;

        public bool IsPivotPoint;

        public bool IsSupport1;

        public bool IsSupport2;

        public bool IsSupport3;

        public string Style;

        public string Thickness;

        public string SettingType;

        public UATGraphsettingPivotLevels()
            : base()
        {
            this.TranCode = 10833;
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
            // The level flags are written from Resistance3 down through the pivot point to
            // Support3, each as True or False. With only the pivot point shown, the first seven
            // columns read False, False, False, True, False, False, False.
            sb.Append(this.IsResistance3).Append(Constants.PipeDelimiter);
            sb.Append(this.IsResistance2).Append(Constants.PipeDelimiter);

            sb.Append(this.IsResistance1).Append(Constants.PipeDelimiter);
            sb.Append(this.IsPivotPoint).Append(Constants.PipeDelimiter);

            sb.Append(this.IsSupport1).Append(Constants.PipeDelimiter);
            sb.Append(this.IsSupport2).Append(Constants.PipeDelimiter);
            sb.Append(this.IsSupport3).Append(Constants.PipeDelimiter);
            // Style and Thickness are strings here, not a DashStyle and a float as in the other
            // line settings. They are therefore written exactly as stored, and a null leaves an
            // empty column.
            sb.Append(this.Style).Append(Constants.PipeDelimiter);
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);
            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);
            return sb.ToString();
        }
    }
}
