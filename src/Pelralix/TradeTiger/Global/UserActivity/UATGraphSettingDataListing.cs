/*
 * Carries a user's data-listing chart setting as a UAT.UATHeader record whose constructor fixes
 * its TranCode. ToString turns the setting values into one string, writing each value followed by
 * Constants.PipeDelimiter. Exchange, ScripName and Name are held on the object but are not written
 * into that string.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;
    using System.Drawing;

    [DataContract]
    public class UATGraphSettingDataListing : UAT.UATHeader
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

        public Font FontFamily;

        public DataListingStyle DataListingStyle;

        public float Thickness;
        
        public string SettingType;

        public UATGraphSettingDataListing()
            : base()
        {
            this.TranCode = 10841;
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

            // Append(object) writes the Font's own ToString text. A null font adds nothing but
            // still writes its delimiter, so the first column is then empty.
            sb.Append(this.FontFamily).Append(Constants.PipeDelimiter);
            sb.Append(this.DataListingStyle).Append(Constants.PipeDelimiter);
            sb.Append(this.Thickness).Append(Constants.PipeDelimiter);

            sb.Append(this.SettingType).Append(Constants.PipeDelimiter);

            return sb.ToString();
            
        }
    }
}
