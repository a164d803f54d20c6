namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>The entity the chart key's scrip trades on: its exchange.</summary>
        public string EntityName
        {
            get { return Exchange; }
        }
    }
}
