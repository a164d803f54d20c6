/*
 * Holds previous-close-line display settings as a UAT.UATHeader record whose constructor fixes
 * TranCode. ToString writes the visibility, label, value, the three Rd flags, line-style and
 * setting-type values as nine columns, each ending in the delimiter. Exchange, ScripName and Name
 * are kept but not written.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphsettingPreviousCloseLine : UAT.UATHeader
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

        public bool RdPrevLeft;

        public bool RdPrevCenter;

        public bool RdPrevRight;

        public DashStyle Style;

        public float Thickness;
    
        public string SettingType;

        public UATGraphsettingPreviousCloseLine()
            : base()
        {
            this.TranCode = 10834;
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
            // IsShowPreviousCloseLine is the first column, and the ShowLabel and ShowValue flags
            // follow it, each written as True or False.
            sb.Append(this.IsShowPreviousCloseLine).Append(Constants.PipeDelimiter);

            sb.Append(this.ShowLabel).Append(Constants.PipeDelimiter);

            sb.Append(this.ShowValue).Append(Constants.PipeDelimiter);
            // RdPrevLeft, RdPrevCenter and RdPrevRight are written as three separate flag columns
            // in left, center, right order. Each is written on its own, so all three columns
            // appear whatever their values.
            sb.Append(this.RdPrevLeft).Append(Constants.PipeDelimiter);

            sb.Append(this.RdPrevCenter).Append(Constants.PipeDelimiter);

            sb.Append(this.RdPrevRight).Append(Constants.PipeDelimiter);

            // Style gives the DashStyle member name and Thickness the current culture's float
            // text. Both come before SettingType, which is the last column.
            sb.Append(this.Style).Append(Constants.PipeDelimiter);

            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);
            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
        }
    }
}
