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
            
            // Appending the list writes its type name, not the page details; a null list gives an
            // empty string.
            sb.Append(this.lstChartPage);
           
            return sb.ToString();
        }
    }
}
