/*
 * Records the user's mouse-pointer chart setting as a UAT.UATHeader with its own TranCode.
 * ToString writes only MouseType and SettingType, each followed by Constants.PipeDelimiter, so the
 * string always has two columns.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    [DataContract]
    public class UATGraphSetting_MousePointer : UAT.UATHeader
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

        public string MouseType;

        public string SettingType;

        public UATGraphSetting_MousePointer()
            : base()
        {
            this.TranCode = 10843;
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
            // Both fields are strings written exactly as stored. A null adds nothing but its
            // delimiter is still written, so an unset MouseType gives a string that begins with
            // the delimiter.
            sb.Append(this.MouseType).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();

        }
    }
}
