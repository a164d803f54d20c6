namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.Serialization;

    /// <summary>
    /// The uat chart page.
    /// </summary>
    [DataContract]
    public class UATChartPage : UAT.UATHeader
    {
        /// <summary>
        /// The lst chart page.
        /// </summary>
        public List<ChartPage> lstChartPage;

        /// <summary>
        /// Initializes a new instance of the <see cref="UATChartPage"/> class.
        /// </summary>
        public UATChartPage()
            : base()
        {
            this.TranCode = 10857;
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
            
            // Each page's key and scrip name are appended in turn, each pipe-terminated; a
            // null list gives an empty string.
            if (this.lstChartPage != null)
            {
                foreach (ChartPage page in this.lstChartPage)
                {
                    sb.Append(page.PageKey).Append(Constants.PipeDelimiter).Append(page.ScripName).Append(Constants.PipeDelimiter);
                }
            }
           
            return sb.ToString();
        }
    }
}
