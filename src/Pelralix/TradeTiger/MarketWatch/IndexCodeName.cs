namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Model class Index code name
    /// </summary>
    public class IndexCodeName
   {
       /// <summary>
        /// Gets or sets Index code
       /// </summary>
       public string IndexCode { get; set; }

       /// <summary>
        /// Gets or sets Index name
       /// </summary>
       public  string IndexName { get; set; }
   }
}
