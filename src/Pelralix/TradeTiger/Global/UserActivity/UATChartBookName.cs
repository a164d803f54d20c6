namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using System.Runtime.Serialization;

    /// <summary>
    /// The uat chart book name.
    /// </summary>
    [DataContract]
    public class UATChartBookName : UAT.UATHeader
    {
        /// <summary>
        /// The chart book name.
        /// </summary>
        public string ChartBookName;

        /// <summary>
        /// Initializes a new instance of the <see cref="UATChartBookName"/> class.
        /// </summary>
        public UATChartBookName()
            : base()
        {
            this.TranCode = 10856;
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
            // The logged text is the name alone, with no delimiter, unlike the pipe-terminated
            // setting records; a null name gives an empty string.
            sb.Append(this.ChartBookName);            

            return sb.ToString();
        }
    }
}
